using UnityEngine;
using UnityEngine.UI;

public class DebugMode : MonoBehaviour
{
    public Text MouseSen;
    public GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the player's sensitivity every frame so the label follows slider changes.
        float MouseSensitivity = Player.GetComponent<PlayerController>().MouseSensitivity;
        MouseSen.text = MouseSensitivity.ToString();
    }
}
