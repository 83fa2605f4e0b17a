using UnityEngine;

public class texOffset : MonoBehaviour {
	
	
	public Material tex;
	float offset;
	
	// Use this for initialization
	void Start () {
		offset = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {	
		// Scrolls the texture down half a UV unit per second. The shared material asset changes,
		// so every user of it scrolls.
		offset-= Time.deltaTime/2.0f;
		 tex.SetTextureOffset("_MainTex", new Vector2(0,offset));	
	}
}
