/*
 * Holds inspector-set Transform, TextMesh and GameObject references; declares no behaviour.
 */
using UnityEngine;

public class Hide : MonoBehaviour {
	public Transform canBuy;
	public TextMesh canBuyText;

	public GameObject requeredGO;
	public TextMesh requered;
	public TextMesh requeredLevel;
}
