using UnityEngine;
using System.Collections;

public class KeyCard : MonoBehaviour
{
    public AudioSource KeyAudio;
    public GameObject KeyHolder;
    public GameObject KeyHud;
    // Start is called before the first frame update
    void Start()
    {
        KeyHud.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the player's touch collects the card. Any other collider entering before that hides the
    /// key HUD.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Debug.Log("Player Detected");
            KeyAudio.Play();
            KeyHud.SetActive(true);
            // Arms the holder: its Update starts flashing and its trigger will accept the player.
            this.KeyHolder.GetComponent<KeyHolder>().PlayerPicked = true;
            StartCoroutine(DestroyKey());
        }
        else if (!this.KeyHolder.GetComponent<KeyHolder>().PlayerPicked)
        {
            KeyHud.SetActive(false);
        }
    }

    /// <summary>
    /// The card lingers one second after pickup before it is destroyed.
    /// </summary>
    IEnumerator DestroyKey()
    {
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);
    }

}
