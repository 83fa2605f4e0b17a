/*
 * Hides Obj at Start and reactivates it after timeDelay seconds, using Invoke by method name.
 */
using UnityEngine;

public class ShowLater : MonoBehaviour
{
	public GameObject Obj;

	public float timeDelay = 2f;

	private void Start()
	{
		this.Obj.SetActive(false);
		base.Invoke("Show", this.timeDelay);
	}

	private void Show()
	{
		this.Obj.SetActive(true);
	}

	private void Update()
	{
	}
}
