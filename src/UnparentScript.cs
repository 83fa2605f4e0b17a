/*
 * Unparent moves curObj to the scene root and turns off the LensFlare on each direct child.
 * HideGolo deactivates goloArk.
 */
using UnityEngine;

public class UnparentScript : MonoBehaviour
{
	public Transform curObj;

	public GameObject goloArk;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Unparent()
	{
		this.curObj.parent = null;
		foreach (Transform transform in this.curObj)
		{
			// Each direct child of curObj needs a LensFlare component for this line to succeed.
			transform.GetComponent<LensFlare>().enabled = false;
		}
	}

	private void HideGolo()
	{
		this.goloArk.SetActive(false);
	}
}
