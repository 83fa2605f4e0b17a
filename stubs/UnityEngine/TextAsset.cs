// Stands in for the Unity engine: TextAsset, a text file the game ships.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }

		public string text
		{
			get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
		}
	}
}
