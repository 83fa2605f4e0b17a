using UnityEngine;

public class fadeContrl : MonoBehaviour 
{
	public runAwaySceneControl control;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//Вызывется эвентом напрямую из aийного аниматора
	void DarkTime()
	{
		control.StartAnimCam();
	}
}
