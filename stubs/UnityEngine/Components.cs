// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): the built-in components that the
// scripts use, and Physics.Raycast against box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 1,
        FreezeRotation = 2
    }

    /// <summary>
    /// Holds settings only: nothing here moves the body by gravity, forces or drag as Unity's
    /// physics does.
    /// </summary>
    public class Rigidbody : Component
    {
        public float drag;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    // An axis-aligned box at the position plus center; rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Size is not scaled by the transform here, unlike Unity, whose box grows with the
        /// object's scale.
        /// </summary>
        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
            return Enumerable.Range(0, 3).All(axis => min[axis] < otherMax[axis] && otherMin[axis] < max[axis]);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
    }

    // A perspective camera at its transform.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class CanvasGroup : Component
    {
        private float _alpha = 1;

        public float alpha
        {
            get => _alpha;
            set => _alpha = Math.Clamp(value, 0f, 1f);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1);

        // The nearest enabled box collider of an active object on a layer of the mask that the ray meets.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = new Ray(origin, direction).direction;
            foreach (BoxCollider box in Engine.Components<BoxCollider>().Where(b => b.enabled && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Vector3 min = box.Min, max = box.Max;
                // near starts at 0, so a ray that starts inside a box hits it at distance 0. Unity
                // does not detect a collider that the ray starts inside.
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    if (d[axis] == 0)
                    {
                        if (origin[axis] < min[axis] || origin[axis] > max[axis])
                            far = -1;
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / d[axis], t2 = (max[axis] - origin[axis]) / d[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    hitInfo = new RaycastHit { point = origin + d * near, distance = near, transform = box.transform };
                    maxDistance = near;
                }
            }
            return hitInfo.transform != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float _fillAmount = 1;

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.EventSystems
{
}
