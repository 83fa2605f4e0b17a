// Stands in for the Unity engine's MeshFilter: holds its mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh mesh
        {
            get
            {
                if (_mesh == null)
                {
                    _mesh = new Mesh();
                }
                return _mesh;
            }
            set { _mesh = value; }
        }
    }
}
