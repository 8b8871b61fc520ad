using UnityEngine;

public class FrontGlass : MonoBehaviour
{
    [Range(0, 1)]
    public float metallic;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Writes the value every frame so Inspector changes show live. Using .material gives this
        // renderer its own material instance.
        GetComponent<Renderer>().material.SetFloat("_Metallic", metallic);
    }
}
