// Stands in for the Unity engine's Mesh: the missing model is a blank placeholder of one vertex at the origin.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[1];

        public int vertexCount
        {
            get { return vertices.Length; }
        }
    }
}
