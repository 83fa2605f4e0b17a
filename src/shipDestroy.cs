using UnityEngine;

public class shipDestroy : MonoBehaviour {
	
	public GameObject ship;
	public float timeDestroy = 5.0f;
	
	
	// Use this for initialization
	void Start () {
		// Hides the ship after timeDestroy seconds; the object itself stays.
		Invoke("dead",timeDestroy);	
	}
	
	void dead()
	{
		ship.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
