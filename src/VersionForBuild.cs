/*
 * On Start, shows UniverseSystemInfo.version in the attached GUIText component.
 */
using UnityEngine;


public class VersionForBuild : MonoBehaviour {
	void Start () {
		GetComponent<GUIText>().text = UniverseSystemInfo.version;
	}

}
