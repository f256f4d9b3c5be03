// Stand-in for the game engine's built-in components and services (UnityEngine): animator parameters without a
// state machine, sound that plays nothing, bodies that move by their velocity and fall to the ground at y 0,
// sphere colliders and rays, logging, prefs kept in memory, scene loads handed to the host. Only the members that
// the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps its parameters; a trigger stays set, as nothing consumes it.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> parameters = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        float Get(int id) => parameters.TryGetValue(id, out float value) ? value : 0f;

        public void SetTrigger(int id) => parameters[id] = 1f;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetBool(int id, bool value) => parameters[id] = value ? 1f : 0f;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => Get(id) != 0f;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(int id) => Get(id);
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(int id) => (int)Get(id);

        /// <summary>Moves the parameter toward value, reaching it over dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = Get(id);
            parameters[id] = dampTime <= 0f ? value : current + (value - current) * Math.Min(1f, deltaTime / dampTime);
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour { }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>One fixed step of its velocity, with gravity while above the ground at y 0 or rising; it
        /// stops falling at y 0, and an axis that the constraints freeze does not move.</summary>
        internal void Move()
        {
            Vector3 p = transform.position;
            if (p.y > 0f || velocity.y > 0f) velocity.y -= 9.81f * Time.deltaTime;
            Vector3 d = velocity * Time.deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0f;
            if (d.y < 0f && p.y + d.y <= 0f)
            {
                d.y = -p.y;
                velocity.y = 0f;
            }
            if (d.sqrMagnitude > 0f) transform.position = p + d;
        }
    }

    /// <summary>Each collider is a sphere of radius around its object.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 oc = origin - c.transform.position;
                float outside = oc.sqrMagnitude - c.radius * c.radius;
                if (outside <= 0f) continue;
                float b = Vector3.Dot(oc, d), disc = b * b - outside;
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > best) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { collider = c, transform = c.transform, distance = t };
            }
            return found;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message == null ? "Null" : message.ToString());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>The saved prefs, in the order they were first saved.</summary>
        public static readonly OrderedDictionary<string, int> values = new OrderedDictionary<string, int>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
    }

    public static class Application
    {
        /// <summary>Logs the request; the host builds that scene at the end of the frame.</summary>
        public static void LoadLevelAsync(string name)
        {
            Debug.Log("Loading scene " + name);
            Engine.pendingScene = name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement { }
