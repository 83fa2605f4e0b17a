// Stands in for the Unity engine's ParticleSystemRenderer: holds its values, draws nothing.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
        public float cameraVelocityScale;
        public float velocityScale;
    }
}
