using UnityEngine;

public class buildingRef : MonoBehaviour {

	public GameObject BuildingObject;
	// Use this for initialization
	void Start () {
		// Falls back to this object when no building is assigned. Unity's bool check also treats a
		// destroyed object as unassigned.
		if(!BuildingObject){
			BuildingObject = gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
