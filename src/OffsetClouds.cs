using UnityEngine;

public class OffsetClouds : MonoBehaviour {

	public float scrollSpeedX = 0.5F;
	public float scrollSpeedY = 0.15F;
	private Vector2 offset;

	float offsetX;
	float offsetY;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame

	void Update () {
		offset.x += Time.deltaTime * scrollSpeedX;
		offset.y += Time.deltaTime * scrollSpeedY;

		// Wrapping keeps the offset within -1..1 so precision does not degrade.
		offset.x = offset.x % 1;
		offset.y = offset.y % 1;
		// Writes to the shared material, so every renderer using it scrolls together.
		this.GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_Clouds", offset);
	}
}
