// Stands in for the Unity engine: AnimatorStateInfo.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}
}
