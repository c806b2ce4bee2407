// Stand-in for Unity's cameras, physics and network ping (Camera, Collider, Physics, RaycastHit, Ping).
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>A sphere of the radius around its object.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider the ray passes through; one around the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (var collider in Engine.LiveComponents().OfType<Collider>())
            {
                Vector3 toCentre = collider.transform.position - origin;
                // Unlike Unity, which normalizes the direction, this stub uses it as given, so the
                // distance is only right for a unit-length direction, and it only tests colliders
                // as spheres.
                float along = Vector3.Dot(toCentre, direction), radius2 = collider.radius * collider.radius;
                float centre2 = Vector3.Dot(toCentre, toCentre), miss2 = centre2 - along * along;
                if (centre2 <= radius2 || along < 0 || miss2 > radius2)
                    continue;
                float distance = along - System.MathF.Sqrt(radius2 - miss2);
                if (hitInfo.collider == null || distance < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public class Ping
    {
        readonly Task<PingReply> reply;

        public Ping(string address) => reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address, 5000);

        public bool isDone => reply.IsCompletedSuccessfully && reply.Result.Status == IPStatus.Success;
    }
}
