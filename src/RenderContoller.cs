/*
 * Removes layer 24 from the camera's culling mask while CameraFly.view is true and adds it back
 * when it is false, with onceSwitch ensuring each change happens once. Builds not on Android also
 * get a HighlightingEffect.
 */
using UnityEngine;

public class RenderContoller : MonoBehaviour {

	bool onceSwitch;
	Camera curCamera;

	int additionalMask;

	// Use this for initialization
	void Start () {
		onceSwitch = false;

		curCamera = GetComponent<Camera>();
		additionalMask = 1 << 24;

		if(!UniverseSystemInfo.android) {
			if(gameObject.GetComponent<HighlightingEffect>() == null) {
				gameObject.AddComponent<HighlightingEffect>();
			}
		}
	}

	// Update is called once per frame

	void Update () {
		if(CameraFly.view) {
			if(!onceSwitch) {
				curCamera.cullingMask -= additionalMask;
				onceSwitch = true;
			}
		}
		else {
			if(onceSwitch) {
				curCamera.cullingMask += additionalMask;
				onceSwitch = false;
			}
		}
	}
}
