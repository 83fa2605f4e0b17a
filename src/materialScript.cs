using UnityEngine;

public class materialScript : MonoBehaviour {

public Color MatColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
			// Reapplied every frame to this renderer's own material instance only.
			GetComponent<Renderer>().material.SetColor("_Color", MatColor);
	}
}
