// Stands in for the highlighting system's per-object outline: holds the highlight it is asked for and draws nothing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public bool constant;
    public Color constantColor;
    public bool flashing;
    public Color flashingColor1;
    public Color flashingColor2;
    public float flashingFrequency;

    public void ConstantOnImmediate(Color color)
    {
        constant = true;
        constantColor = color;
    }

    public void ConstantOff()
    {
        constant = false;
    }

    public void FlashingOn(Color color1, Color color2, float freq)
    {
        flashing = true;
        flashingColor1 = color1;
        flashingColor2 = color2;
        flashingFrequency = freq;
    }

    public void FlashingOff()
    {
        flashing = false;
    }

    public void Off()
    {
        constant = false;
        flashing = false;
    }

    public void ReinitMaterials()
    {
    }
}
