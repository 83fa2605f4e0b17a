/*
 * Component that holds an inspector-set array of cannon prefabs for other code to use.
 */
using UnityEngine;

public class CannonContainer : MonoBehaviour
{
    public GameObject[] CannonPref;
}
