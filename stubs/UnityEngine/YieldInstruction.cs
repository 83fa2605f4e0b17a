// Stands in for the Unity engine: YieldInstruction, the base of values a coroutine yields.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
