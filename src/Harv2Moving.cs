using UnityEngine;

public class Harv2Moving : MonoBehaviour {

	public GameObject center;
	public float speed = 0.025f;
	// Use this for initialization
	void Start () {
		if(center == null) {
			center = GameObject.Find("InteractiveObjects").GetComponentInChildren<MainShipController>().gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The axis is tilted slightly off vertical; speed 0.025 gives about 2.5 degrees per
		// second.
		transform.RotateAround(center.transform.position, (Vector3.up + new Vector3(0.15f, 0, 0)).normalized, speed * Time.deltaTime * 100);
	}
}
