using UnityEngine;

public class Escort : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Spawns the fighters5 prefab from Resources as a child of this object and plays its
		// animation.
		GameObject escortFighterPref =
			Instantiate(Resources.Load("fighters5")) as GameObject;
		escortFighterPref.transform.parent = gameObject.transform;
		escortFighterPref.GetComponent<Animation>().Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
