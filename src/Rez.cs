/*
 * Scales this GUITexture so its height fills the screen, keeping aspect ratio, and centres the
 * inset. Example: 512×256 on a 768-pixel screen gives scale 3 and inset (−768, −384, 1536, 768).
 */
using UnityEngine;

public class Rez : MonoBehaviour
{
	public void Start()
	{
		GUITexture component = base.GetComponent<GUITexture>();
		float num = (float)Screen.height / (float)component.texture.height;
		Rect pixelInset = new Rect((float)(-(float)component.texture.width) * num / 2f, (float)(-(float)component.texture.height) * num / 2f, (float)component.texture.width * num, (float)component.texture.height * num);
		component.pixelInset = pixelInset;
	}
}
