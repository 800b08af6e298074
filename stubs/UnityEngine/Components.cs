// Stand-in for the Unity engine: the built-in components (colliders, animator, audio, camera, sprite).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal int epoch;
        internal virtual Vector3 center { get { return transform.position; } }
        internal virtual Vector3 half { get { return Vector3.zero; } }
    }

    /// <summary>Its world box comes from the position and scale; rotation is ignored.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector3 center { get { return transform.position + Vector3.Scale(new Vector3(offset.x, offset.y), transform.lossyScale); } }
        internal override Vector3 half { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); } }
    }

    /// <summary>
    /// Records the last trigger and state. Clip events: after a trigger named in events, its method is sent to
    /// this object once its seconds have passed; the entry "" runs each time the object is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger, lastState;
        public Dictionary<string, (float seconds, string method)> events = new Dictionary<string, (float, string)>();
        string pending;
        float due;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            Schedule(name);
        }

        public void Play(string stateName, int layer, float normalizedTime) { lastState = stateName; }

        void Schedule(string name)
        {
            if (!events.TryGetValue(name, out var e)) return;
            pending = e.method;
            due = Time.time + e.seconds;
        }

        void OnEnable()
        {
            pending = null;
            Schedule("");
        }

        void Update()
        {
            if (pending == null || Time.time < due) return;
            string method = pending;
            pending = null;
            gameObject.SendMessage(method);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }

    /// <summary>A mark only: the scene adds the component itself.</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type requiredComponent) { }
    }
}
