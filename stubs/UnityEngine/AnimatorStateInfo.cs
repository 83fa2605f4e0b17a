// Stands in for the Unity engine: AnimatorStateInfo.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; set; }
		public float length { get; set; }

		public bool IsName(string name)
		{
			return false;
		}
	}
}
