/*
 * On Start, sizes the attached GUITexture so its height is scale times the screen height. It then
 * centers it on screen, shifted by position, which is multiplied by the same factor.
 */
using UnityEngine;

public class resizeGUI : MonoBehaviour {

	public float scale;
	public Vector2 position;
	public Vector2 size;
	
	void Start () {
			scale=((float)Screen.height/(float)GetComponent<GUITexture>().texture.height)*scale;
		position=position*scale;
		
		size = new Vector2(GetComponent<GUITexture>().texture.width * scale,GetComponent<GUITexture>().texture.height * scale);
		position=position+new Vector2(Screen.width / 2,Screen.height / 2)+new Vector2(-size.x / 2, -size.y / 2);
		GetComponent<GUITexture>().pixelInset = new Rect(position.x, position.y, size.x, size.y);
	}
	
	void Update () {
	
	}
}
