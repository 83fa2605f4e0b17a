/*
 * Has only empty Unity callbacks, and the iPhone check in OnGUI does nothing.
 */
using UnityEngine;

public class VisitPlayer : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnGUI () {
		if(Application.platform== RuntimePlatform.IPhonePlayer){
		}
	}
	
}
