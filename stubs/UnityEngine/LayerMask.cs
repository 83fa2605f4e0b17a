// Stands in for the Unity engine: LayerMask.
namespace UnityEngine
{
	public struct LayerMask
	{
		private int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int i)
		{
			return new LayerMask { mask = i };
		}
	}
}
