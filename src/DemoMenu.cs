using UnityEngine;

/// <summary>
/// Holds two mothership references; no behaviour runs here.
/// </summary>
public class DemoMenu : MonoBehaviour {
	public GameObject Mothership;
	public GameObject MothershipClone;
	
	private bool change;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
