/*
 * Fades a background quad in front of a camera during mode switches. Hide puts it at the camera
 * and fades it in from transparent. Show moves it to the other camera and fades it out. Update
 * changes alpha by 3 per second and snaps it to 1 or 0 near the ends.
 */
using UnityEngine;

/// <summary>
/// класс для вызова эффекта анимации фона в начале переходов между режимами.
/// </summary>
public class switchEffect : MonoBehaviour {

	public Transform MainCam;
	public Transform MapCam;
	Color mainColor;
	public bool effectOn;
	public bool effectOff;

	Vector3 lookAngle = new Vector3 (-90, 0, 0);

	void Start () {
		MainCam=Camera.main.transform;
		MapCam=GameObject.Find("Map3D").transform;
		mainColor = GetComponent<Renderer>().material.GetColor("_Color");
	}
	
	void Update () {
		if(effectOn)
		{
			
			mainColor.a+=3*Time.deltaTime;
			if(mainColor.a>=0.9f)
			{
				
				mainColor.a=1;
				effectOn=false;
			}
			GetComponent<Renderer>().material.SetColor("_Color",mainColor);
		}
		if(effectOff){
			mainColor.a-=3*Time.deltaTime;
			if(mainColor.a<=0.1f)
			{
				mainColor.a=0;
				effectOff=false;
			}
			GetComponent<Renderer>().material.SetColor("_Color",mainColor);
		}
	}

	public void Hide()
	{
		transform.localPosition = new Vector3 (0, 0, 2);
		transform.localEulerAngles = lookAngle;
		mainColor.a=0;
		effectOn=true;
	}
	public void Show()
	{
		// Alternates the parent: the map camera unless the quad is already under it, otherwise the
		// main camera.
		if(MapCam!=null&&transform.parent!=MapCam)
			transform.parent=MapCam;
		else
			transform.parent=MainCam;
		
		transform.localPosition = new Vector3 (0, 0, 2);
		transform.localEulerAngles = lookAngle;
		mainColor.a=1;
		effectOff=true;
	}
}
