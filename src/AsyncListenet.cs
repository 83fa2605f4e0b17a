/*
 * Computes a rect on Awake, centered, one fifth of the screen in each dimension.
 */
using UnityEngine;

public class AsyncListenet : MonoBehaviour
{
		public AsyncListenet ()
		{
		}

		private Rect rect;

		private void Awake ()
		{
				rect=new Rect (Screen.width / 2 - Screen.width / 10, Screen.height / 2 - Screen.height / 10, Screen.width / 5, Screen.height / 5);
		}

}
