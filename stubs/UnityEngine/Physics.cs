// Stand-in for the Unity engine's physics and camera, plain, for shooting: falling bodies, sphere and box colliders, triggers, rays and a pinhole camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        internal readonly HashSet<Collider> m_triggers = new HashSet<Collider>();
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        /// <summary>The point of this collider nearest to p_point.</summary>
        internal virtual Vector3 Closest(Vector3 p_point)
        {
            return transform.position + center;
        }

        /// <summary>Distance along the ray to this collider's surface, or -1.</summary>
        internal virtual float Hit(Ray p_ray)
        {
            return -1;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Hit(Ray p_ray)
        {
            Vector3 offset = p_ray.origin - (transform.position + center);
            float b = Vector3.Dot(offset, p_ray.direction);
            float c = Vector3.Dot(offset, offset) - radius * radius;
            float d = b * b - c;
            return d < 0 ? -1 : -b - (float)Math.Sqrt(d);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Closest(Vector3 p_point)
        {
            Vector3 low = transform.position + center - size / 2, high = transform.position + center + size / 2;
            return new Vector3(Math.Clamp(p_point.x, low.x, high.x), Math.Clamp(p_point.y, low.y, high.y), Math.Clamp(p_point.z, low.z, high.z));
        }

        internal override float Hit(Ray p_ray)
        {
            Vector3 low = transform.position + center - size / 2, high = transform.position + center + size / 2;
            float near = 0, far = float.MaxValue;
            float[] origin = { p_ray.origin.x, p_ray.origin.y, p_ray.origin.z };
            float[] direction = { p_ray.direction.x, p_ray.direction.y, p_ray.direction.z };
            float[] min = { low.x, low.y, low.z }, max = { high.x, high.y, high.z };
            for (int i = 0; i < 3; i++)
            {
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 p_origin, Vector3 p_direction)
        {
            origin = p_origin;
            direction = p_direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const float GRAVITY = -9.81f;
        private static readonly HashSet<string> s_ignoredLayers = new HashSet<string>();

        public static void IgnoreLayerCollision(int p_layer1, int p_layer2)
        {
            // The pair is only recorded. Step never reads these pairs, so bodies still touch
            // colliders on ignored layers, whereas Unity stops collisions between the two layers.
            s_ignoredLayers.Add(Math.Min(p_layer1, p_layer2) + "/" + Math.Max(p_layer1, p_layer2));
        }

        private static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject gameObject in Engine.ActiveObjects())
                colliders.AddRange(gameObject.GetComponents<Collider>());
            return colliders;
        }

        /// <summary>The nearest solid collider that the ray meets within p_distance.</summary>
        public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_distance)
        {
            p_hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider collider in Colliders())
            {
                float distance = collider.isTrigger ? -1 : collider.Hit(p_ray);
                if (distance >= 0 && distance <= p_distance && distance < p_hit.distance)
                    p_hit = new RaycastHit { point = p_ray.origin + p_ray.direction * distance, distance = distance, collider = collider };
            }
            return p_hit.collider != null;
        }

        /// <summary>
        /// One fixed step: bodies fall and move, a body overlapping a solid box is pushed out of it
        /// and stops, and entering or leaving a trigger is told to the body's scripts.
        /// </summary>
        internal static void Step(float p_step)
        {
            List<Collider> colliders = Colliders();
            foreach (Collider collider in colliders)
            {
                Rigidbody body = collider.rigidbody;
                SphereCollider sphere = collider as SphereCollider;
                if (body == null || sphere == null)
                    continue;
                if (!body.isKinematic)
                {
                    if (body.useGravity)
                        body.velocity.y += GRAVITY * p_step;
                    body.transform.position = body.transform.position + body.velocity * p_step;
                }
                foreach (Collider other in colliders)
                {
                    // Bodies only meet colliders that have no Rigidbody of their own, so two
                    // bodies pass through each other, unlike Unity, where they collide.
                    if (other == collider || other.rigidbody != null)
                        continue;
                    Vector3 centre = sphere.transform.position + sphere.center;
                    Vector3 offset = centre - other.Closest(centre);
                    bool overlaps = offset.magnitude <= sphere.radius;
                    if (other.isTrigger)
                    {
                        // Only the body's scripts hear of the trigger. Unity also sends
                        // OnTriggerEnter and OnTriggerExit to the trigger's own object.
                        if (overlaps && body.m_triggers.Add(other))
                            SendToScripts(body, "OnTriggerEnter", other);
                        else if (!overlaps && body.m_triggers.Remove(other))
                            SendToScripts(body, "OnTriggerExit", other);
                    }
                    else if (overlaps && !body.isKinematic)
                    {
                        body.transform.position = body.transform.position + PushOut(centre, sphere.radius, (BoxCollider)other, offset);
                        // Contact stops the body dead, with no bounce or slide. Unity resolves the
                        // contact instead and keeps the body's motion along the surface, less
                        // friction.
                        body.velocity = Vector3.zero;
                    }
                }
            }
        }

        private static Vector3 PushOut(Vector3 p_centre, float p_radius, BoxCollider p_box, Vector3 p_offset)
        {
            float distance = p_offset.magnitude;
            if (distance > 0)
                return p_offset / distance * (p_radius - distance);
            // The centre is inside the box: out through the nearest face.
            Vector3 inside = p_centre - (p_box.transform.position + p_box.center);
            float[] depth = { p_box.size.x / 2 - Math.Abs(inside.x), p_box.size.y / 2 - Math.Abs(inside.y), p_box.size.z / 2 - Math.Abs(inside.z) };
            int axis = depth[0] < depth[1] ? (depth[0] < depth[2] ? 0 : 2) : (depth[1] < depth[2] ? 1 : 2);
            float push = depth[axis] + p_radius;
            return axis == 0 ? new Vector3(Math.Sign(inside.x) * push, 0, 0)
                : axis == 1 ? new Vector3(0, inside.y < 0 ? -push : push, 0)
                : new Vector3(0, 0, Math.Sign(inside.z) * push);
        }

        private static void SendToScripts(Rigidbody p_body, string p_message, Collider p_other)
        {
            foreach (MonoBehaviour behaviour in p_body.GetComponents<MonoBehaviour>())
                if (behaviour.enabled)
                    Engine.Send(behaviour, p_message, p_other);
        }
    }

    /// <summary>A pinhole camera at its object's position looking along +z, 60 degrees high over the screen.</summary>
    public class Camera : Behaviour
    {
        private static float FocalLength
        {
            get { return Screen.height / 2f / (float)Math.Tan(Math.PI / 6); }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Engine.ActiveObjects())
                    if (gameObject.tag == "MainCamera" && gameObject.GetComponent<Camera>() != null)
                        return gameObject.GetComponent<Camera>();
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 p_point)
        {
            return new Ray(transform.position, new Vector3((p_point.x - Screen.width / 2f) / FocalLength, (p_point.y - Screen.height / 2f) / FocalLength, 1));
        }

        /// <summary>The screen point of a world point; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p_point)
        {
            Vector3 offset = p_point - transform.position;
            return new Vector3(Screen.width / 2f + FocalLength * offset.x / offset.z, Screen.height / 2f + FocalLength * offset.y / offset.z, offset.z);
        }
    }
}
