/*
 * Flashes the holder between two colours while the player carries the key. When the player touches
 * it with the key, it plays a sound, shows the placed key, hides the key HUD and loads the next
 * scene in build order 3 seconds later. The key card script sets PlayerPicked; Switched lets only
 * one colour cycle run at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class KeyHolder : MonoBehaviour
{
    public Color FirstColor;
    public Color SecondColor;
    public Color PlacedKeyColor;
    public GameObject Holder;
    public GameObject PlacedKey;
    public GameObject KeyHud;
    public bool Switched;
    public bool PlayerPicked;
    public bool KeyPlaced;
    public AudioSource GotKey;

    // Start is called before the first frame update
    void Start()
    {
        Switched = true;
        KeyPlaced = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Switched is cleared when a cycle starts and set again at its end, so one 3-second flash
        // runs at a time and the cycles repeat until the key is placed.
        if(Switched && PlayerPicked)
        {
            StartCoroutine(ChangeHolderColor());
            Switched = false;
        }

        if(KeyPlaced == true)
        {
            Holder.GetComponent<Renderer>().material.SetColor("_Color", PlacedKeyColor);
        }

    }

    IEnumerator ChangeHolderColor()
    {
        yield return new WaitForSeconds(2);
        Holder.GetComponent<Renderer>().material.SetColor("_Color", FirstColor);
        yield return new WaitForSeconds(1);
        Holder.GetComponent<Renderer>().material.SetColor("_Color", SecondColor);
        Switched = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (PlayerPicked == true && other.tag == "Player")
        {
            GotKey.Play();
            PlayerPicked = false;
            KeyPlaced = true;
            Holder.GetComponent<Renderer>().material.SetColor("_Color", PlacedKeyColor);
            PlacedKey.SetActive(true);
            KeyHud.SetActive(false);
            StartCoroutine(StartEndGame());
        }
    }
    IEnumerator StartEndGame()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
