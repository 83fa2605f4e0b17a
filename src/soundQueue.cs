using UnityEngine;

public class soundQueue : MonoBehaviour {
	public float[] timeQueue;
	// Use this for initialization
	void Start () {
	
	// One Play per entry; overlapping times restart the same source.
	for (int i = 0; i < timeQueue.Length; i++) {
			
	Invoke ("playSound", timeQueue[i]);
	}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void playSound () {
	
	GetComponent<AudioSource>().Play();
	
	}

}
