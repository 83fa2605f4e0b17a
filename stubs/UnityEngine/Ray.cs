// Stands in for the Unity engine: Ray.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, origin and direction are read-only.
	/// </summary>
	public struct Ray
	{
		private Vector3 originValue;
		private Vector3 directionValue;

		public Ray(Vector3 origin, Vector3 direction)
		{
			originValue = origin;
			directionValue = direction.normalized;
		}

		public Vector3 origin { get { return originValue; } }
		public Vector3 direction { get { return directionValue; } }

	}
}
