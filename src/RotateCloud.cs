/*
 * Scrolls the shared material's texture offset each frame, so every renderer that uses that
 * material drifts.
 */
using UnityEngine;

public class RotateCloud : MonoBehaviour 
{
	public float angle;
	
	private void Start () 
	{
	
	}
	
	private void Update () 
	{
		angle += Time.deltaTime / 1250;
		GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(angle, angle/100);
	}
}
