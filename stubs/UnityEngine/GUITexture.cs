// Stands in for the Unity engine's GUITexture: holds its values, draws nothing.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Rect pixelInset;
        public Texture texture = new Texture2D();
    }
}
