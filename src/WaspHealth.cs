/*
 * Each trigger contact with a collider tagged Bullet takes 20 health from a living wasp and plays
 * a damage animation. The hit that brings health to 0 marks it dead, stops its attacks and plays
 * its death.
 */
using UnityEngine;

public class WaspHealth : MonoBehaviour
{
    public float Health;
    public bool WaspDead;
    // Start is called before the first frame update
    void Start()
    {
        Health = 100;
        WaspDead = false;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    private void OnTriggerEnter(Collider other)
    {
        WaspController WaspControllerScript = GetComponent<WaspController>();
        WaspAttack WaspAttackScript = GetComponent<WaspAttack>();
        if(other.tag == "Bullet")
        {
            if(WaspDead == false)
            {
                // From 100, the fifth bullet reaches 0.
                Health -= 20;
                WaspControllerScript.WaspDamage();
                

            }
            
            if (Health <= 0 && WaspDead == false)
            {
                WaspAttackScript.canAttack = false;
                WaspDead = true;
                WaspControllerScript.WaspDeath();
                

            }
        }
    }
}
