/*
 * Toggles pause with Escape, showing the pause UI and freezing time by setting the time scale to
 * 0, and undoes both on resume. The static GameIsPause decides which way Escape goes. The instance
 * GamePaused is what other scripts read to stop looking and shooting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPause = false;
    public GameObject PauseMenuUI;
    public bool GamePaused;

      // Update is called once per frame
      void Update()
      {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameIsPause)
            {
                GamePaused = false;
                Resume();
            }
            else
            {
                GamePaused = true;
                Pause();
            }
        }
      }

      public void Resume()
      {
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPause = false;
        GamePaused = false;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;
      }

      public void Pause()
      {
        PauseMenuUI.SetActive(true);
        // A time scale of 0 also halts WaitForSeconds timers, so coroutines elsewhere wait out the
        // pause.
        Time.timeScale = 0f;
        GameIsPause = true;
        Cursor.visible = true;
      }

      public void QuitGame()
      {
            Application.Quit();
      }

      public void GotoMainMenu()
      {
        // Time runs again and the pause is cleared, so the next level does not start frozen.
        Time.timeScale = 1f;
        GameIsPause = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
      }
}
