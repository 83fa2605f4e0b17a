using UnityEngine;

public class mirrorScript : MonoBehaviour {
	public Transform reflectionObj;//obiekt do odbicia
	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			if(reflectionObj!=null){
					// Each frame, copies child local positions onto the same-named children of
					// reflectionObj.
					for(int i=0;i<reflectionObj.transform.childCount;i++){
						reflectionObj.FindChild(transform.GetChild(i).name).localPosition=transform.GetChild(i).localPosition;
					}
			}
	
	}
}
