using UnityEngine;

/// <summary>
/// Destroys the parent after deathTime seconds, or only itself if it has none.
/// </summary>
public class dectroyParent : MonoBehaviour {
	public float deathTime = 3.0f;
	
	// Use this for initialization
	void Start () {
	
		Invoke("Death", deathTime);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Death() {
		if (transform.parent) {
			Destroy (transform.parent.gameObject);
		} else {
			Destroy (gameObject);
		}
		
	}
}
