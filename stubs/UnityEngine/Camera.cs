// Stands in for the Unity engine's Camera: holds its settings and maps screen and world points through a plain pinhole view, draws nothing.
namespace UnityEngine
{
    /// <summary>
    /// Maps screen and world points through a perspective pinhole at the camera's position, sized
    /// by fieldOfView and the whole Screen; unlike Unity, orthographicSize never comes into it.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public RenderingPath renderingPath;

        public static Camera main
        {
            get
            {
                foreach (Object found in FindObjectsOfType(typeof(Camera)))
                {
                    Camera camera = (Camera)found;
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = ViewDirection(position);
            return transform.position + Rotate(transform.rotation, new Vector3(local.x * position.z, local.y * position.z, position.z));
        }

        /// <summary>
        /// The ray starts at the camera's position, where Unity starts it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 direction = Rotate(transform.rotation, ViewDirection(position));
            return new Ray(transform.position, direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Quaternion inverse = new Quaternion(-r.x, -r.y, -r.z, r.w);
            Vector3 local = Rotate(inverse, position - transform.position);
            float tanHalf = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            float x = (local.x / (local.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width;
            float y = (local.y / (local.z * tanHalf) + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, local.z);
        }

        private Vector3 ViewDirection(Vector3 screen)
        {
            float tanHalf = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            float x = (screen.x / Screen.width * 2f - 1f) * tanHalf * aspect;
            float y = (screen.y / Screen.height * 2f - 1f) * tanHalf;
            return new Vector3(x, y, 1f);
        }

        private static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }
}
