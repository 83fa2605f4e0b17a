/*
 * Sizes a GUITexture to the full screen width with a height of width times aspect, anchored to the
 * top or bottom edge relative to the screen centre.
 */
using UnityEngine;

public class GuiResizeForWidth : MonoBehaviour
{
    private Rect new_inset;

    public float aspect;
    public bool fromTop;
    // Use this for initialization
    void Awake () 
    {
        if (fromTop)
        {
            new_inset = new Rect(-Screen.width / 2, Screen.height / 2 - Screen.width * aspect + 1, Screen.width, Screen.width * aspect);
        }
        else
        {
            new_inset = new Rect(-Screen.width / 2, -Screen.height / 2 - 1, Screen.width, Screen.width * aspect);
        }
        GetComponent<GUITexture>().pixelInset = new_inset;
    }
}
