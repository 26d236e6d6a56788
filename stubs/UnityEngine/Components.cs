// Stand-in for the Unity engine (not the real engine): plain components that keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftFoot, RightFoot, LeftToes, RightToes, Head }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>(), velocities = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        public float speed = 1f;

        // A stable hash of the name (FNV-1a), so a name and its hash find the same parameter.
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => floats[id] = value;
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            velocities.TryGetValue(id, out float v);
            floats[id] = Mathf.SmoothDamp(GetFloat(id), value, ref v, dampTime, Mathf.Infinity, deltaTime);
            velocities[id] = v;
        }
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
        /// <summary>
        /// normalizedTime is ignored and the state changes at once; in Unity it sets where in the
        /// state playback starts.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => states[layer] = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = states.TryGetValue(layerIndex, out string s) ? s : null };
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;

        // The bone is the descendant named after it.
        public Transform GetBoneTransform(HumanBodyBones bone) => Find(transform, bone.ToString());
        static Transform Find(Transform t, string name)
        {
            if (t.name == name) return t;
            foreach (Transform child in t)
            {
                Transform found = Find(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
        internal virtual bool Contains(Vector3 point) => false;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Contains(Vector3 point)
        {
            Vector3 local = transform.InverseTransformPoint(point) - center;
            return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2 && Mathf.Abs(local.z) <= size.z / 2;
        }
    }

    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f, radius = 0.5f, height = 2f;
        public Vector3 center;
        // As in Unity, set by the last Move: whether it ended on the ground (y <= 0).
        public bool isGrounded { get; private set; }
        /// <summary>
        /// Here there are no collisions, slopes or stepOffset, and nothing is returned; Unity's
        /// Move stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; isGrounded = transform.position.y <= 0f; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineHost.LiveOf<Camera>()) if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Light : Behaviour { public float intensity = 1f; }
    public class AudioSource : Behaviour { public float pitch = 1f, volume = 1f; }
    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get => sharedMesh; set => sharedMesh = value; } }
    public class Sprite : Object { }
    public class Font : Object { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    // Keeps a UI element's alpha, fading it over time after CrossFadeAlpha.
    public class CanvasRenderer : Component
    {
        float from = 1f, to = 1f, start, duration;
        public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }
        public float GetAlpha() => duration <= 0 ? to : Mathf.Lerp(from, to, (Time.time - start) / duration);
        internal void Fade(float alpha, float seconds) { from = GetAlpha(); to = alpha; start = Time.time; duration = seconds; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and the result is always true; Unity casts through cam and returns
            // false when the point misses the rectangle's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        /// <summary>
        /// The agent never moves in this stub; Unity plans a path and moves the agent over the
        /// following frames.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}
