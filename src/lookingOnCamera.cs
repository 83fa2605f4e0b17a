using UnityEngine;

public class lookingOnCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Camera.main is null when no enabled camera is tagged MainCamera.
        if (Camera.main != null) {
            transform.LookAt(Camera.main.transform);
        }
	}

}
