// Stand-in for the Unity engine, only what the game's scripts use: box colliders, rays against
// them, rigid bodies' velocity and the collision the host reports in the physics engine's place.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    /// <summary>
    /// An axis-aligned box of size about center, both scaled with the transform.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The velocity that force gives over one fixed step of 0.02 s.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            velocity = velocity + force * (0.02f / mass);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled box of an active object that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled)
                    continue;
                Vector3 c = box.transform.TransformPoint(box.center);
                Vector3 half = Vector3.Scale(box.transform.lossyScale, box.size) / 2;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
                float[] dir = { d.x, d.y, d.z };
                float[] h = { System.Math.Abs(half.x), System.Math.Abs(half.y), System.Math.Abs(half.z) };
                float enter = float.NegativeInfinity;
                float exit = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (System.Math.Abs(o[i]) > h[i])
                            exit = -1;
                        continue;
                    }
                    float t1 = (-h[i] - o[i]) / dir[i];
                    float t2 = (h[i] - o[i]) / dir[i];
                    if (System.Math.Min(t1, t2) > enter)
                    {
                        enter = System.Math.Min(t1, t2);
                        axis = i;
                    }
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                // A ray that starts inside a box does not hit it.
                if (axis < 0 || enter < 0 || enter > exit || enter > maxDistance || (found && enter >= hitInfo.distance))
                    continue;
                float[] n = { 0, 0, 0 };
                n[axis] = dir[axis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { collider = box, point = origin + d * enter, normal = new Vector3(n[0], n[1], n[2]), distance = enter };
                found = true;
            }
            return found;
        }
    }
}
