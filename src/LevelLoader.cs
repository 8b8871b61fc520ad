/*
 * Loads scene 1 in the background on start and shows its progress on the slider every frame until
 * the load finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        LoadLevel(1);
        
    }

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    IEnumerator LoadAsynchronously (int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // The loading phase reports progress from 0 to 0.9, so dividing by 0.9 and clamping
            // fills the bar at that point; 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress; 
            yield return null;
        }

        
    }
}
