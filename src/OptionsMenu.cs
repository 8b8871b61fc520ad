using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    public Slider MouseSensitivitySlider;
    public Text MouseInfo;
    public int MouseSen;

    // Start is called before the first frame update
    void Start()
    {
        MouseSen = 100;
    }

    // Update is called once per frame
    void Update()
    {
        // The value is truncated to int and shown before clamping, so the label can show values
        // the clamp then changes.
        MouseSen = (int)MouseSensitivitySlider.GetComponent<Slider>().value;
        MouseInfo.text = MouseSen.ToString();

        // Caps at 500; zero or negative falls back to 100.
        if(MouseSen > 500)
        {
            MouseSen = 500;
        }else if(MouseSen <= 0)
        {
            MouseSen = 100;
        }
    }
}
