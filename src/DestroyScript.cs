using UnityEngine;

public class DestroyScript : MonoBehaviour {

	// Use this for initialization
	public GameObject DestroyGameObj;
	void Start () {
	
	}
	
	/// <summary>
	/// Destroys the assigned DestroyGameObj, which may be a different object from this one.
	/// </summary>
	void Die () {
		Destroy (DestroyGameObj);
	}
	
}
