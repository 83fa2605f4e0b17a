using UnityEngine;

public class explosionScriptForMovie : MonoBehaviour {
	
	public GameObject explosion;
	
	public float fireDelay = 3.0f;
	public float destroyDelay = 5.0f;
	
	
// Use this for initialization
	void Start () {
		// Shows the explosion after fireDelay seconds, then hides this renderer destroyDelay
		// seconds after that.
		Invoke("StartShow", fireDelay);	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void StartShow()
	{
		
		if (explosion)
		{
			explosion.SetActive(true);
			
		}
		
		Invoke ("RealyExplosion", destroyDelay);
	}
	
	void RealyExplosion()
	{
		GetComponent <Renderer> ().enabled = false ;
		
	}
	
		
	
}
