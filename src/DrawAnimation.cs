/*
 * Lets the player toggle two drawers and two plants with the E key when standing close enough,
 * checking the distances every frame. Each object keeps a bool of its current state, and each
 * press flips it and sets the matching Animator parameters. The drawers use an Open and a Close
 * bool, the plants a single Move bool.
 */
using UnityEngine;

public class DrawAnimation : MonoBehaviour
{
    public GameObject LeftDraw, RightDraw;
    public GameObject LeftPlant, RightPlant;
    public Transform Player;

    public bool LeftDrawOpen;
    public bool RightDrawOpen;
    public bool LeftPlantMoved;
    public bool RightPlantMoved;

    // Start is called before the first frame update
    void Start()
    {
        // Each object starts closed or unmoved, whatever the Inspector held, so the first E press
        // always opens or moves it.
        LeftDrawOpen = false;
        RightDrawOpen = false;
        LeftPlantMoved = false;
        RightPlantMoved = false;
    }

    // Update is called once per frame
    void Update()
    {
        float DistanceFromLeftDraw = Vector3.Distance(Player.position, LeftDraw.transform.position);
        float DistanceFromRightDraw = Vector3.Distance(Player.position, RightDraw.transform.position);
        float DistanceFromLeftPlant = Vector3.Distance(Player.position, LeftPlant.transform.position);
        float DistanceFromRightPlant = Vector3.Distance(Player.position, RightPlant.transform.position);

        // The left objects respond within 3 units, the right ones only within 2; a single E press
        // near several objects toggles each of them in the same frame.
        if (DistanceFromLeftDraw < 3f)
        {
            LeftDrawAnimation();
        }

        if(DistanceFromRightDraw < 2f)
        {
            RightDrawAnimation();
        }

        if(DistanceFromLeftPlant < 3f)
        {
            LeftPlantAnimation();
        }

        if(DistanceFromRightPlant < 2f)
        {
            RightPlantAnimation();
        }
    }

    /// <summary>
    /// GetKeyDown is true only in the frame the key went down, so holding E toggles once, not every
    /// frame.
    /// </summary>
    public void LeftDrawAnimation()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!LeftDrawOpen)
            {
                // Close is cleared before Open is set, so the two bools are never both true; the
                // closing branch below does the reverse.
                LeftDraw.GetComponent<Animator>().SetBool("Close", false);
                LeftDraw.GetComponent<Animator>().SetBool("Open", true);
                LeftDrawOpen = true;
                
            }
            else
            {
                LeftDraw.GetComponent<Animator>().SetBool("Open", false);
                LeftDraw.GetComponent<Animator>().SetBool("Close", true);
                LeftDrawOpen = false;
                
            }
        }       
    }

    public void RightDrawAnimation()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!RightDrawOpen)
            {
                RightDraw.GetComponent<Animator>().SetBool("Close", false);
                RightDraw.GetComponent<Animator>().SetBool("Open", true);
                RightDrawOpen = true;
                
            }
            else
            {
                RightDraw.GetComponent<Animator>().SetBool("Open", false);
                RightDraw.GetComponent<Animator>().SetBool("Close", true);
                RightDrawOpen = false;
                
            }
        }
    }

    public void LeftPlantAnimation()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!LeftPlantMoved)
            {
                // The plant has only one bool: true plays the move, false sends it back.
                LeftPlant.GetComponent<Animator>().SetBool("Move", true);
                LeftPlantMoved = true;
            }
            else
            {
                LeftPlant.GetComponent<Animator>().SetBool("Move", false);
                LeftPlantMoved = false;
            }
        }
    }

    public void RightPlantAnimation()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!RightPlantMoved)
            {
                RightPlant.GetComponent<Animator>().SetBool("Move", true);
                RightPlantMoved = true;
            }
            else
            {
                RightPlant.GetComponent<Animator>().SetBool("Move", false);
                RightPlantMoved = false;
            }
        }
    }
}
