using UnityEngine;

public class sinTest : MonoBehaviour {

// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs the object between -4 and 4 on Y at the world origin, one cycle about every 6.28
		// seconds.
		transform.position = new Vector3(0 , 4 * Mathf.Cos(Time.time + 0.001f) , 0 );
	}
}
