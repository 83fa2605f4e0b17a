using UnityEngine;

public class shipColorFix : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Edits the shared material, recoloring every renderer that uses it.
		GetComponent<Renderer>().sharedMaterial.SetColor ("_ColorIllum", Color.red);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
