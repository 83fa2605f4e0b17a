using System;
using UnityEngine;

public class tempControllManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.AddComponent<Slot1Controller>();
		
		// Built by reflection; the cast throws unless SlotModel derives from
		// AbstractEconomicsObjectModel.
		AbstractEconomicsObjectModel mmm = (AbstractEconomicsObjectModel)Activator.CreateInstance(typeof(SlotModel));

		GetComponent<Slot1Controller>().Model = mmm;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
