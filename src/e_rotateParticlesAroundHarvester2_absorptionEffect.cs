using UnityEngine;

public class e_rotateParticlesAroundHarvester2_absorptionEffect : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
			Debug.Log(transform.rotation);


		// The local Z offset is 15 times the square of the rotation's Y quaternion component, so
		// it ranges from 0 to 15.
		transform.localPosition = new Vector3(0,
		                                      transform.localPosition.y,
		                                      transform.rotation.y * transform.rotation.y * 15f);
	
	}
}
