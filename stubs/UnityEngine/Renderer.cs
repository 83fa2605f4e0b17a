// Stands in for the Unity engine's Renderer: holds its values, draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        private Material _sharedMaterial;
        private Material _material;

        public Material sharedMaterial
        {
            get { return _material ?? _sharedMaterial; }
            set { _sharedMaterial = value; _material = null; }
        }

        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material();
                }
                return _material;
            }
            set { _material = value; _sharedMaterial = value; }
        }
    }
}
