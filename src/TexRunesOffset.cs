/*
 * Scrolls the renderer's main texture sideways by 0.002 per frame, so the speed depends on frame
 * rate.
 */
using UnityEngine;

public class TexRunesOffset : MonoBehaviour
{
	public float TextureOffset;

	private void Start()
	{
		this.TextureOffset = 0f;
	}

	private void Update()
	{
		// Wraps the offset back into [0, 1) once it reaches 1, so the value never grows without
		// bound.
		if (this.TextureOffset >= 1f)
		{
			this.TextureOffset %= 1f;
		}
		this.TextureOffset += 0.002f;
		base.gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(this.TextureOffset, 0f);
	}
}
