/*
 * A fireball removes itself 0.3 seconds after it appears, and if it touches a collider tagged
 * Player, it deals one hit to the PlayerHealth on the object named Player.
 */
using UnityEngine;
using System.Collections;

public class FireBall : MonoBehaviour
{
    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyFireBallObject());
    }

    IEnumerator DestroyFireBallObject()
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            GameObject.Find("Player").GetComponent<PlayerHealth>().PlayerDamage();
        }
    }
}
