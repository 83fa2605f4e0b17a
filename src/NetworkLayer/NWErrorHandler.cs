/*
 * Logs a failed request's status as a Unity warning and does nothing else.
 */
using UnityEngine;

namespace NetworkLayer
{
	public static class NWErrorHandler
	{
		public static void HandleError(int status)
		{
			Debug.LogWarning("NW!!! REQUEST FAILED WITH STATUS: " + status);
		}
	}
}
