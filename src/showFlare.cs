using UnityEngine;

public class showFlare : MonoBehaviour 
{
	public float time;
	// Use this for initialization
	void Awake () 
	{
		GetComponent<LensFlare>().enabled = false;
	}

	void Start () 
	{
		Invoke("Show", time);
	}
	
	private void Show()
	{
		GetComponent<LensFlare>().enabled = true;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
