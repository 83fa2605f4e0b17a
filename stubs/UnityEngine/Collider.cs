// Stands in for the Unity engine: Collider (no geometry; it marks what a tap can hit).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; }
		public bool isTrigger { get; set; }

		public Collider()
		{
			enabled = true;
		}
	}
}
