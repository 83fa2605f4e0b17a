using UnityEngine;

public class SunToPlanet : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Faces the world origin once at start; later moves do not re-aim it.
        transform.LookAt(Vector3.zero);
	}
}
