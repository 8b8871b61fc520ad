using UnityEngine;

public class EndGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Frees and shows the cursor so the buttons can be clicked after gameplay locked it.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
