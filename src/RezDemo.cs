/*
 * Scales this GUITexture so its width is partOfScreen of the screen width, keeping aspect ratio.
 */
using UnityEngine;

public class RezDemo : MonoBehaviour
{
	public float partOfScreen = 0.3f;

	private void Start()
	{
		GUITexture component = base.GetComponent<GUITexture>();
		float num = this.partOfScreen * (float)Screen.width / (float)component.texture.width;
		// The scaled size is subtracted in full from half the screen, which uses integer division,
		// so the inset's far corner sits at the screen centre instead of being centred on it.
		Rect pixelInset = new Rect((float)(Screen.width / 2) - (float)component.texture.width * num, (float)(Screen.height / 2) - (float)component.texture.height * num, (float)component.texture.width * num, (float)component.texture.height * num);
		component.pixelInset = pixelInset;
	}
}
