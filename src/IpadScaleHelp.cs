/*
 * Logs each left click's offset from the screen centre, with y flipped so that up is negative.
 */
using UnityEngine;

public class IpadScaleHelp : MonoBehaviour
{
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // At 768 pixels high, multiply is 0.5, so a click 100 pixels right of centre logs x
            // 200.
            float multiply = (Screen.height / 1536.0f);
            int _x = (int)(((Input.mousePosition.x) - (Screen.width / 2)) / multiply);
            int _y = -(int)((Input.mousePosition.y - (Screen.height / 2)) / multiply);
            print("x " + _x + " y " + _y);
        }
	}
}
