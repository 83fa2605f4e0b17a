// Stands in for the Unity engine: AsyncOperation, a yieldable operation that completes on its own.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
