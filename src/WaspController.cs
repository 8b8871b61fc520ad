/*
 * Moves the wasp toward the player with a NavMesh agent. Within 3 units it stops updating the
 * destination, faces the player and asks WaspAttack to throw fire. WaspHealth calls WaspDamage on
 * each hit and WaspDeath on death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class WaspController : MonoBehaviour
{
    public Camera cam;
    public NavMeshAgent agent;
    public GameObject Player;
    public Animator waspAnimator;

    float distance;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, Player.transform.position);
        if (distance < 3)
        {
            waspAnimator.SetTrigger("Idle");
            if (distance <= 3)
            {
                transform.LookAt(Player.transform);
                GetComponent<WaspAttack>().ThrowFire();
            }
        }
        else
        {
           waspAnimator.SetTrigger("Walk");
           agent.SetDestination(Player.transform.position);
        }
    }

    public void WaspDeath()
    {
        waspAnimator.SetTrigger("Die");

        // The check reads the Animator's current state, which the trigger set just above does not
        // change at once; the Animator is disabled 2 seconds later only if Die_1 is already
        // playing.
        if (waspAnimator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Die_1"))
        {
            print("Death to Wasp");
            StartCoroutine(StopAllAnimation());
        }
        agent.isStopped = true;
    }

    public void WaspDamage()
    {
        // Random.Range with ints excludes the upper bound, so index is 0 or 1 and each damage
        // animation has an even chance.
        int index = Random.Range(0, 2);
        if(index == 1)
        {
            waspAnimator.SetTrigger("Damage1");
        }
        else
        {
            waspAnimator.SetTrigger("Damage2");
        }
    }

    IEnumerator StopAllAnimation()
    {
        yield return new WaitForSeconds(2);
        waspAnimator.enabled = false;
    }
}
