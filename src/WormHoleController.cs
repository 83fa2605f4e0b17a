/*
 * Holds one WormHoleData on a scene object as a public field.
 */
using UnityEngine;

public class WormHoleController : MonoBehaviour
{
	public WormHoleData wormHoleData;
}
