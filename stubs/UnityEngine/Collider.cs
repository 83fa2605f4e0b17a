// Stands in for the Unity engine: Collider (no geometry; it marks what a tap can hit).
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
