/*
 * Tracks the player's health and drives a post-processing vignette that thickens with damage and
 * fades with healing. PlayerDamage takes 5 per hit and raises the vignette. A collider tagged Cola
 * is destroyed and restores 40 health a second later. Once health is below zero, a further hit
 * starts a 10-second check that turns the vignette black and, only once, loads the scene two
 * places after this one in build order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class PlayerHealth : MonoBehaviour
{
    public PostProcessVolume PPV;
    private Vignette vignetteValue;
    public AudioSource HealthAudio;
    public float playerHealth;
    public float Smoothness;
    public float Intensity;
    private float MaxSmoothness = 1;
    private float MaxIntensity = 0.3f;
    public GameObject Cola;
    public bool PlayerDead;

    // Start is called before the first frame update
    void Start()
    {
        playerHealth = 100;
        Smoothness = 0f;
        Intensity = 0f;
        PlayerDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayerDamage()
    {
        // The test is >= 0, so a hit at 0 still subtracts: health goes 5, 0, -5 before a hit takes
        // the death branch.
        if(playerHealth >= 0)
        {
            playerHealth = playerHealth - 5;

            // Only Smoothness is written to the vignette; it rises 0.02 per hit until it passes
            // 0.3, then is held at 0.4.
            if(Smoothness <= MaxIntensity)
            {
                Smoothness = Smoothness + 0.02f;
            }
            else
            {
                Smoothness = 0.4f;
            }

            if (Intensity <= MaxIntensity)
            {
                Intensity = Intensity + 0.02f;
            }
            else
            {
                Intensity = MaxIntensity;
            }

            PPV.profile.TryGetSettings(out vignetteValue);
            vignetteValue.intensity.value = Smoothness;
        }
        else if(playerHealth <= 0)
        {
            StartCoroutine(PlayerDeathEffect());
        }
    }
     
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Cola")
        {
            Destroy(other.gameObject);
            HealthAudio.Play();
            StartCoroutine(GainColaHealth());
        }
    }

    IEnumerator GainColaHealth()
    {
        yield return new WaitForSeconds(1);
        if (playerHealth < 100)
        {
            playerHealth = playerHealth + 40;

            // Healing lowers both values by 0.2 and sets both to 0 if either goes below, then caps
            // health at 100; 70 health becomes 100, not 110.
            if(Smoothness > 0 || Intensity > 0)
            {
                Smoothness = Smoothness - 0.2f;
                Intensity = Intensity - 0.2f;
                if(Smoothness < 0 || Intensity < 0)
                {
                    Smoothness = 0;
                    Intensity = 0;
                }
            }
            

            if (playerHealth > 100)
            {
                playerHealth = 100;
            }

            PPV.profile.TryGetSettings(out vignetteValue);
            vignetteValue.intensity.value = Smoothness;
        }
        else
        {
            print("Health Full");
        }
    }

    IEnumerator PlayerDeathEffect()
    {
        yield return new WaitForSeconds(10);
        if(playerHealth <= 0)
        {
            vignetteValue.color.value = Color.black;
            if (PlayerDead == false)
            {
                Smoothness = MaxSmoothness;
                Intensity = 1.0f;
                vignetteValue.color.value = Color.black;
                PlayerDead = true;
                StartCoroutine(PlayerDeadScene());
            }
           
        }
        else
        {
            vignetteValue.color.value = Color.red;
        }
    }

    IEnumerator PlayerDeadScene()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
    }
}
