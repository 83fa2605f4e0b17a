/*
 * Plain data holder for a user id, OS and version, set together or left unset.
 */
using System.Runtime.CompilerServices;

namespace Assets.Scripts.Managers
{
	public class BalanserParam
	{
		public string userId;

		public string os;

		public string version;

		public BalanserParam(string p1, string p3, string p4)
		{
			userId = p1;
			os = p3;
			version = p4;
		}

		public BalanserParam()
		{
		}
	}
}
