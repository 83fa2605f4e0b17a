/*
 * At startup, moves star to a randomly chosen one of starPoints.
 */
using UnityEngine;

public class NebulaScript : MonoBehaviour {

	public Transform[] starPoints;
	public Transform star;

	void Start () {
		if(starPoints.Length > 0) {
			star.position = starPoints[Random.Range(0, starPoints.Length)].position;
		}
	}
}
