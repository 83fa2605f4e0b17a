using UnityEngine;

public class FlyToStar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Needs a collider on this object and a cameraFlyMap on the main camera.
	/// </summary>
	void OnMouseDown()
	{
			//тыканье в звезду - камера летит к ней
			Camera.main.GetComponent<cameraFlyMap>().FlyTo(gameObject);
	}
}
