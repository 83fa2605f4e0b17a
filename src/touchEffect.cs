using UnityEngine;
using pumpkin.display;



/// <summary>
/// The overlay fields are declared, but Start and Update do nothing.
/// </summary>
public class touchEffect : MonoBehaviour {

    private MovieClipOverlayCameraBehaviour fg;
    public pumpkin.display.Stage stage;
    private MovieClip touchEff;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
