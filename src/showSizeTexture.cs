using UnityEngine;

public class showSizeTexture : MonoBehaviour {
public string text; 
public int pixelY = 10;
	int width,height;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Read once per frame, truncated to whole pixels, because OnGUI may run several times.
		width = (int)GetComponent<GUITexture>().pixelInset.width;
		height = (int)GetComponent<GUITexture>().pixelInset.height;
	}
	
	void OnGUI () {
	
	    GUI.Label(new Rect(10, pixelY, 1000, 50), text + " " + width +" " + height);
	}
	
	
}
