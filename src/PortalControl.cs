using UnityEngine;

public class PortalControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.O)) {
			Open();
		}
		if(Input.GetKeyDown(KeyCode.C)) {
			Close();
		}
	}

	/// <summary>
	/// Both clip names must exist on the Animation component.
	/// </summary>
	public void Open () {
		GetComponent<Animation>().Play("open portal");
	}

	public void Close () {
		GetComponent<Animation>().Play("close portal");
	}
}
