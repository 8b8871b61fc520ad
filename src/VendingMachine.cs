/*
 * Within 3 units of the player, a key press makes the machine drop a drink: after 2 seconds a copy
 * of the drink appears at the drink position and is pushed along the machine's forward direction.
 */
using UnityEngine;
using System.Collections;


public class VendingMachine : MonoBehaviour
{
    public Transform Player;
    public GameObject Drink;
    public Transform drinkPosition;
    public bool isSpawned;

    // Start is called before the first frame update
    void Start()
    {
        isSpawned = false;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(Player.position, transform.position);

        if(distance < 3f)
        {
            // Each E press starts a drink, while holding PickUP starts one only when isSpawned is
            // clear; it stays set for the 4 seconds of SpawnDrink.
            if(Input.GetKeyDown(KeyCode.E))
            {
                StartCoroutine(SpawnDrink());

            }
            else if(Input.GetButton("PickUP") && !isSpawned)
            {
                StartCoroutine(SpawnDrink());
            }

        }
    }

    IEnumerator SpawnDrink()
    {
        isSpawned = true;
        yield return new WaitForSeconds(2);
        GameObject drink = Instantiate(Drink, drinkPosition.position, Quaternion.identity);
        drink.GetComponent<Rigidbody>().AddForce(transform.forward * 100);
        yield return new WaitForSeconds(2);
        isSpawned = false;
    }
}
