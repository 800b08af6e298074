// Stand-in for the Unity engine: its frame loop (not Unity API). Step() runs one frame in Unity's order:
// Awake/OnEnable for objects first active, Start, Update, coroutines, triggers, then Destroy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int frame;
        static Dictionary<(Collider2D, Collider2D), (int, int)> touching = new Dictionary<(Collider2D, Collider2D), (int, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step()
        {
            frame++;
            // Every frame here lasts a fixed 1/60 s scaled by timeScale, so 60 Steps at timeScale
            // 1 add one second to Time.time; in Unity, deltaTime follows the real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.awake && b.gameObject.activeInHierarchy) Wake(b);
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray()) if (c.ready) c.Run();
            coroutines.RemoveAll(c => c.done);
            // Trigger enter and exit messages come after Update and coroutines here; in Unity, the
            // physics step that sends them runs before Update.
            Triggers();
            foreach (GameObject go in doomed.ToArray()) Remove(go);
            doomed.Clear();
        }

        /// <summary>Forgets every object and resets the clock, for a new scene.</summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
        }

        static void Wake(Behaviour b)
        {
            b.awake = true;
            Send(b, "Awake");
            if (b.enabled) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go, bool on)
        {
            if (!go.active) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!on && c is Collider2D collider) collider.epoch++;
                if (!(c is Behaviour b)) continue;
                if (on && !b.awake) Wake(b);
                else if (b.awake && b.enabled) Send(b, on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject, on);
        }

        static void Detach(Component c)
        {
            c.gameObject.components.Remove(c);
            if (c is Behaviour b) behaviours.Remove(b);
            coroutines.RemoveAll(r => r.owner == c);
        }

        static void Remove(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) Remove(t.gameObject);
            foreach (Component c in go.components.ToArray()) Detach(c);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Calls a message by name: the component's own type first, then its bases, public or not.</summary>
        internal static object Send(Component c, string name, object arg = null)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length > 0) args[0] = arg is string s && ps[0].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[0].ParameterType, CultureInfo.InvariantCulture) : arg;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// A contact lasts while both colliders stay enabled and active; one that was deactivated in between
        /// starts a new contact.
        /// </summary>
        static void Triggers()
        {
            var live = new List<Collider2D>();
            foreach (Behaviour b in behaviours) if (b is Collider2D c && c.enabled && c.gameObject.activeInHierarchy) live.Add(c);
            var now = new Dictionary<(Collider2D, Collider2D), (int, int)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (!Overlap(live[i], live[j])) continue;
                    var pair = live[i].id < live[j].id ? (live[i], live[j]) : (live[j], live[i]);
                    now[pair] = (pair.Item1.epoch, pair.Item2.epoch);
                }
            }
            foreach (var contact in touching)
            {
                if (now.TryGetValue(contact.Key, out var epochs) && epochs == contact.Value) continue;
                var (a, b) = contact.Key;
                if (a.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerExit2D", b);
                if (b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            foreach (var contact in now)
            {
                if (touching.TryGetValue(contact.Key, out var epochs) && epochs == contact.Value) continue;
                var (a, b) = contact.Key;
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 ca = a.center, cb = b.center, ha = a.half, hb = b.half;
            return Mathf.Abs(ca.x - cb.x) < ha.x + hb.x && Mathf.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        /// <summary>A deep copy of the hierarchy; fields that point into the original point into the copy.</summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(o);
                        if (v is Object r && map.TryGetValue(r, out Object mapped)) f.SetValue(o, mapped);
                        else if (v is Object[] array) f.SetValue(o, Remap(array, map));
                    }
                }
            }
            if (copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        static Array Remap(Object[] array, Dictionary<Object, Object> map)
        {
            var copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out Object mapped)) copy[i] = mapped;
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component k = (Component)c.Copy();
                if (k is Behaviour b) b.awake = b.started = false;
                map[c] = copy.Attach(k);
            }
            foreach (Transform t in original.transform.children) Clone(t.gameObject, copy.transform, map);
            return copy;
        }
    }
}
