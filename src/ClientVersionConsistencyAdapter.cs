/*
 * Data holder pairing an update flag with an integer bundle version.
 */
using System.Runtime.CompilerServices;

public class ClientVersionConsistencyAdapter
{
	public bool updateVersion;

	public int bundleVersion;
}
