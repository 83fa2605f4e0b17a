/*
 * Each frame, turns this object about its vertical axis to face away from the object tagged
 * BattleMenu, keeping its own x and z angles.
 */
using UnityEngine;

public class RotateObjOnBattleCamera : MonoBehaviour
{
	private Transform mainCam;
	private Transform _myTransform;

	void Awake()
	{
		GameObject battleCam = GameObject.FindGameObjectWithTag("BattleMenu");
		if(battleCam != null)
			mainCam = battleCam.transform;
		else 
			Debug.LogError("Battle Cam Null");
		
		_myTransform = transform;
	}
	private Vector3 rot;
	void Update()
	{
		if(mainCam != null)
		{
			// position minus camera position points away from the camera, and only the resulting
			// yaw is applied.
			rot = Quaternion.LookRotation(_myTransform.position - mainCam.position).eulerAngles;
			_myTransform.eulerAngles = new Vector3(_myTransform.eulerAngles.x, rot.y, _myTransform.eulerAngles.z);
		}
	}

}
