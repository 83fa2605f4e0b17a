// Stands in for the Unity engine: NavMeshAgent, holding its destination and stopped state (no navigation).
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination { get; set; }
		public bool isStopped { get; set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public void Stop()
		{
			isStopped = true;
		}

		public void Resume()
		{
			isStopped = false;
		}
	}
}
