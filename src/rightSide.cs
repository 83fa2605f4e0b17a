/*
 * On Start, moves the object so its right edge, taken from its local x scale, meets the right edge
 * of the parent orthographic camera's view.
 */
using UnityEngine;

public class rightSide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 myPosition = transform.localPosition;
		float size = transform.parent.GetComponent<Camera>().orthographicSize;
		float ratio = (float)Screen.width / Screen.height;
		float wigth = ratio * size;
		myPosition.x = wigth-transform.localScale.x/2;
		transform.localPosition = myPosition;
	}
}
