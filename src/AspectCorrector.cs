/*
 * Sizes a GUITexture into a full-height bar whose width is the screen width beyond a 4:3 area,
 * placed on the left or right side according to left.
 */
using UnityEngine;

public class AspectCorrector : MonoBehaviour
{
    public bool left = false;
	// Use this for initialization
	void Start ()
    {
        Rect tRect;
        // Integer maths: at 1920x1080, 1080*4/3 is 1440, so the bar is 480 pixels wide.
        int _loss = Screen.width - Screen.height * 4 / 3;
	    if(left)
        {
            tRect = new Rect(-Screen.width / 2- _loss/2, -Screen.height / 2, _loss, Screen.height);
        }
        else
        {
            tRect = new Rect(Screen.width / 2 - _loss / 2, -Screen.height / 2, _loss, Screen.height);
        }

        GetComponent<GUITexture>().pixelInset = tRect;
	}
}
