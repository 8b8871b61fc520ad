using UnityEngine;
using System.Collections;

public class WaspAttack : MonoBehaviour
{
    public GameObject FireBall;
    public GameObject Mouth;
    public float FireBallForce;
    public Transform player;
    public bool canAttack;
    public AudioSource AttackAudio;
    // Start is called before the first frame update
    void Start()
    {
        canAttack = true;
    }

    // Update is called once per frame
    void Update()
    {
        TargetPlayer();
    }

    /// <summary>
    /// Only draws a debug line toward the player; it neither turns nor fires.
    /// </summary>
    public void TargetPlayer()
    {
        Vector3 target = player.transform.position - transform.position;
        Debug.DrawRay(transform.position, target, Color.yellow);
    }

    /// <summary>
    /// Launches one fireball along the mouth's forward, then holds further throws for 3 s.
    /// </summary>
    IEnumerator CallThrowFire()
    {
        canAttack = false;
        GameObject fireBall = Instantiate(FireBall, Mouth.transform.position, FireBall.transform.rotation);
        fireBall.GetComponent<Rigidbody>().AddForce(Mouth.transform.forward * FireBallForce);
        yield return new WaitForSeconds(3);
        // A wasp that died during the wait throws no more.
        canAttack = !GetComponent<WaspHealth>().WaspDead;
    }

    /// <summary>
    /// Runs every frame the player is in range; a fireball is launched once every 3 s. The scene
    /// needs an object named Canvas with a PauseMenu.
    /// </summary>
    public void ThrowFire()
    {
        bool isPaused = GameObject.Find("Canvas").GetComponent<PauseMenu>().GamePaused;
        if(canAttack && !isPaused)
        {
            AttackAudio.Play();
            StartCoroutine(CallThrowFire());
        }

    }
}
