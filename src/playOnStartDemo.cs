using UnityEngine;

public class playOnStartDemo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playNow () {
	
		// PlayOneShot lets repeated calls overlap instead of restarting the clip.
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		
	}
}
