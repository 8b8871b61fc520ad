using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public CharacterController controller;
    public bool groundedPlayer;
    public float playerSpeed = 2.0f;
    public float jumpHeight = 1.0f;
    public float gravityValue = -9.81f;
    public float MouseY, MouseX;
    public float MouseSensitivity;
    public GameObject MouseSenObject;
    public float xRotation = 0f;
    public GameObject PauseMenuObject;
    public GameObject Key;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void PlayerMovement()
    {
        // Scaled by deltaTime, so speed is playerSpeed units per second. Translate works in local
        // space, so forward follows facing.
        Vector3 move = new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * playerSpeed, 0, Input.GetAxis("Vertical") * Time.deltaTime * playerSpeed);

        transform.Translate(move);
    }

    void MouseLook()
    {
        // Zero sensitivity would freeze the view, so it falls back to 100.
        if(MouseSensitivity == 0)
        {
            MouseSensitivity = 100;
        }

        MouseY = Input.GetAxis("Mouse Y") * MouseSensitivity * Time.deltaTime;
        MouseX = Input.GetAxis("Mouse X") * MouseSensitivity * Time.deltaTime;

        Debug.Log("Mouse " + MouseSensitivity);

        // While paused, the pitch is reset to 0, level.
        if (!PauseMenuObject.GetComponent<PauseMenu>().GamePaused)
        {
            xRotation = xRotation - MouseY;
        }
        else
        {
            xRotation = 0;
        }

        // Clamped to ±60 and set as the pitch itself; only the turn is added to the current
        // rotation.
        xRotation = Mathf.Clamp(xRotation, -60f, 60f);

        transform.localRotation = Quaternion.Euler(xRotation, transform.localEulerAngles.y + MouseX, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Pulled from the options menu every frame, so slider changes apply at once.
        MouseSensitivity = MouseSenObject.GetComponent<OptionsMenu>().MouseSen;
        PlayerMovement();
        MouseLook();
    }


}
