// Stands in for the Unity engine: MeshCollider.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
		public Mesh sharedMesh { get; set; }
	}
}
