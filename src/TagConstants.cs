/*
 * Holds one static string constant whose value matches its name.
 */
using UnityEngine;

public class TagConstants
{
	public TagConstants ()
	{
	}
	public static readonly string kNetworkUI = "kNetworkUI";
}
