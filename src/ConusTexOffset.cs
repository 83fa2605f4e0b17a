using UnityEngine;

public class ConusTexOffset : MonoBehaviour {

	public float TextureOffset;
	// Use this for initialization
	void Start () {

		TextureOffset = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Wrapping keeps the offset in 0..1 so float precision does not degrade as it grows.
		if(TextureOffset >= 1) {
			TextureOffset = TextureOffset % 1;
		}
		TextureOffset += 0.5f * Time.deltaTime;
		// Only the X offset scrolls, at 0.5 per second; the Y offset is kept as is.
		gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(TextureOffset, gameObject.GetComponent<Renderer>().material.mainTextureOffset.y);
	}
}
