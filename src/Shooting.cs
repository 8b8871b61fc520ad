/*
 * Fires the player's gun while the game is not paused, locking the cursor each unpaused frame and
 * freeing it when paused. Each shot plays the gun sound and launches a bullet from the muzzle
 * along its forward direction with bulletForce.
 */
using UnityEngine;
using System.Collections;

public class Shooting : MonoBehaviour
{
    public Transform Muzzle;
    public GameObject Bullet;
    public float bulletForce;
    public bool isShooting;
    public AudioSource GunAudio;
    public GameObject PauseMenuObject;

    // Start is called before the first frame update
    void Start()
    {
        isShooting = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!PauseMenuObject.GetComponent<PauseMenu>().GamePaused)
        {
            Cursor.lockState = CursorLockMode.Locked;
            PlayerGunShoot();
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void PlayerGunShoot()
    {
        // A fresh left click fires at once regardless of isShooting; holding Fire1 fires again
        // only after the 0.5-second hold in playerShoot clears isShooting.
        if(Input.GetMouseButtonDown(0))
        {
            StartCoroutine(playerShoot());
        }else if(Input.GetAxis("Fire1") > 0 && !isShooting)
        {
            isShooting = true;
            StartCoroutine(playerShoot());
        }
    }

    IEnumerator playerShoot()
    {
        isShooting = true;
        GunAudio.Play();
        GameObject bullet = Instantiate(Bullet, Muzzle.position, Bullet.transform.rotation);
        bullet.GetComponent<Rigidbody>().AddForce(Muzzle.transform.forward * bulletForce);
        yield return new WaitForSeconds(0.5f);
        isShooting = false;
    }
}
