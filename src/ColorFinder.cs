using UnityEngine;

public class ColorFinder : MonoBehaviour {

	/// <summary>
	/// Plane assigned in the inspector.
	/// </summary>
	public GameObject colorPlane;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
