/*
 * Sizes and places this object's GUITexture in Awake. Its height is a set share of the screen
 * height, its width follows the texture's aspect ratio, and one of four anchor rules fixes the
 * position. In centre-bottom mode it also moves the "RushLab" GUITexture to the same height, and
 * Start repeats that move.
 */
using UnityEngine;

public class PositionForGUI : MonoBehaviour
{
	public float positionX;

	public float positionY;

	public float partOfScreenByHeight = 0.16666667f;

	public bool fromRightBottomConner;

	public bool fromLeftBottomConner;

	public bool centerBottom;

	private void Awake()
	{
		// Width-to-height ratio of the texture, used to turn the pixel height into a width.
		float num = (float)base.GetComponent<GUITexture>().texture.width / (float)base.GetComponent<GUITexture>().texture.height;
		// Pixel height of the inset. Example: a 1080-pixel screen with the default 1/6 share gives
		// 180; a 256×128 texture then gets a width of 360.
		float num2 = (float)Screen.height * this.partOfScreenByHeight;
		// Default anchor: the inset's top edge sits at (1 − positionY) of the screen height, so
		// positionY counts down from the top.
		Rect pixelInset = new Rect((float)Screen.width * this.positionX, (float)Screen.height * (1f - this.positionY) - num2, num2 * num, num2);
		// Flags are applied in sequence, so when several are set the last one wins: centerBottom
		// over fromLeftBottomConner over fromRightBottomConner.
		if (this.fromRightBottomConner)
		{
			pixelInset = new Rect((float)Screen.width * (1f - this.positionX) - num2 * num, (float)Screen.height * this.positionY, num2 * num, num2);
		}
		if (this.fromLeftBottomConner)
		{
			pixelInset = new Rect((float)Screen.width * this.positionX, this.positionY * (float)Screen.height, num2 * num, num2);
		}
		if (this.centerBottom)
		{
			if (GameObject.Find("RushLab") != null && GameObject.Find("RushLab").GetComponent<GUITexture>() != null)
			{
				Rect pixelInset2 = GameObject.Find("RushLab").GetComponent<GUITexture>().pixelInset;
				GameObject.Find("RushLab").GetComponent<GUITexture>().pixelInset = new Rect(pixelInset2.xMin, this.positionY * (float)Screen.height + num2, pixelInset2.width, pixelInset2.height);
			}
			// Centres horizontally. On a 1920-wide screen with a 360-pixel width, x is (1920 −
			// 360) / 2 = 780; y sits one inset height above positionY of the screen.
			pixelInset = new Rect(((float)Screen.width - num2 * num) * 0.5f, this.positionY * (float)Screen.height + num2, num2 * num, num2);
		}
		base.GetComponent<GUITexture>().pixelInset = pixelInset;
	}

	/// <summary>
	/// Start runs after the Awake calls of objects loaded with the scene, so RushLab's new y is
	/// applied again even if its own inset was written during its Awake.
	/// </summary>
	private void Start()
	{
		if (this.centerBottom)
		{
			float num = (float)Screen.height * this.partOfScreenByHeight;
			if (GameObject.Find("RushLab") != null && GameObject.Find("RushLab").GetComponent<GUITexture>() != null)
			{
				Rect pixelInset = GameObject.Find("RushLab").GetComponent<GUITexture>().pixelInset;
				GameObject.Find("RushLab").GetComponent<GUITexture>().pixelInset = new Rect(pixelInset.xMin, this.positionY * (float)Screen.height + num, pixelInset.width, pixelInset.height);
			}
		}
	}
}
