/*
 * Stores a star's constellation coordinates and indices, and ToSystemSize passes its constellation
 * number, star number and local position to switchCameraForMap3D.toSystemSize.
 */
using UnityEngine;

public class SunIdenteficator : MonoBehaviour {

	public Vector2 sozvezdCoord = new Vector2(0f,0f);
	public int sozvezdNum;
	public int numOfStar = 0;
	public int positionOfStarInQuadrant;
	
	private switchCameraForMap3D Map3D;
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
 
	}
	
	internal void ToSystemSize()
	{
		// Looked up again on every call.
		Map3D = FindObjectOfType( typeof( switchCameraForMap3D ) ) as switchCameraForMap3D;
		Map3D.toSystemSize(sozvezdNum, numOfStar, this.gameObject.transform.localPosition);
	}
}
