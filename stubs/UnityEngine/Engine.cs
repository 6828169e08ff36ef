// Stand-in for the Unity engine (not Unity itself): the player loop that runs the game's scripts, and
// the host calls with which the start and the tests do the engine's part (frames, drags, a clean scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Host-side player loop with no Unity counterpart: Run and Frame advance time by a fixed 0.02
    /// s times timeScale per frame, whereas Unity's deltaTime follows the real frame rate. Start,
    /// Update, Invoke, coroutines, 2D triggers and end-of-frame destroys are driven from shared
    /// static lists, and Clear resets these lists and the ad stubs between runs.
    /// </summary>
    public static class Engine
    {
        /// <summary>Seconds of one frame at a time scale of 1.</summary>
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static double time;
        static int frame;

        internal class Pending { public MonoBehaviour owner; public string method; public double due; public float rate; }
        internal class Routine { public IEnumerator it; public string name; public double wake; public int frame; public bool done; }

        /// <summary>Runs frames for the given seconds at a fixed step.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / step); i < n; i++) Frame();
        }

        /// <summary>One frame: pending Starts, Updates, due Invokes and coroutines, 2D triggers, then the destroys.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            Starts();
            foreach (var m in Running().Where(m => m.started).ToList())
                if (Runs(m)) Send(m, "Update");
            RunInvokes();
            foreach (var m in Live().ToList())
            {
                foreach (var r in m.routines.ToList())
                    if (!r.done && r.frame < frame && r.wake <= time + 1e-6) Step(r);
                m.routines.RemoveAll(r => r.done);
            }
            // Triggers are found after Update here, while Unity runs its physics step and
            // OnTrigger messages before Update.
            Physics();
            foreach (var o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
        }

        /// <summary>Empties the scene, the frames' queues and the time, so that a run starts clean.</summary>
        public static void Clear()
        {
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); touching.Clear();
            time = 0; frame = 0; Time.timeScale = 1; Time.deltaTime = 0; Input.mousePosition = default;
            KidozSDK.Kidoz.Reset(); CARevmobAdManager.Reset(); CAWrapper.Reset();
        }

        // Drags as Unity's event system delivers them: only to active, enabled components.
        public static void BeginDrag(GameObject target) => Dispatch<IBeginDragHandler>(target, h => h.OnBeginDrag(new PointerEventData()));

        /// <summary>Moves the pointer to a screen point, drags the target there and runs a frame.</summary>
        public static void Drag(GameObject target, Vector2 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Dispatch<IDragHandler>(target, h => h.OnDrag(new PointerEventData()));
            Frame();
        }

        public static void EndDrag(GameObject target) => Dispatch<IEndDragHandler>(target, h => h.OnEndDrag(new PointerEventData()));

        /// <summary>Input comes after the frame's pending Starts; an exception in a handler is printed, as in Unity.</summary>
        static void Dispatch<T>(GameObject target, Action<T> deliver)
        {
            Starts();
            if (!target.live) return;
            foreach (var c in target.components.ToList())
                if (c is T handler && (!(c is Behaviour b) || b.enabled_))
                    try { deliver(handler); } catch (Exception e) { Report(e); }
        }

        static void Starts()
        {
            foreach (var m in Running().Where(m => !m.started).ToList())
                if (Runs(m)) { m.started = true; Send(m, "Start"); }
        }

        static IEnumerable<MonoBehaviour> Live() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>());
        static IEnumerable<MonoBehaviour> Running() => Live().Where(Runs);
        static bool Runs(MonoBehaviour m) => m.gameObject.live && m.enabled_ && !m.destroyed;

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new Pending { owner = owner, method = method, due = time + delay, rate = rate });

        static void RunInvokes()
        {
            while (true)
            {
                var next = invokes.Where(p => p.due <= time + 1e-6).OrderBy(p => p.due).FirstOrDefault();
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                Call(next.owner, next.method);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
        {
            var r = new Routine { it = it, name = name };
            owner.routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { Report(e); r.done = true; return; }
            r.frame = frame;
            // Only WaitForSeconds delays a routine; any other yielded value, a nested IEnumerator
            // included, resumes it the next frame, whereas Unity waits for a nested routine to
            // finish.
            r.wake = r.it.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        static void Physics()
        {
            var boxes = objects.Where(o => o.live).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled_).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Touch(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }

        static void Touch((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        /// <summary>Every MonoBehaviour of the object hears it, disabled ones too, as in Unity.</summary>
        static void Tell(Collider2D self, Collider2D other, string message)
        {
            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.gameObject.live) Send(m, message, other);
        }

        // Activation: Awake on the first activation, OnEnable and OnDisable as the object turns on or off.
        internal static void Sync(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now == go.live) return;
            go.live = now;
            foreach (var c in go.components.ToList())
            {
                if (now) { Wake(c); continue; }
                if (c is Behaviour b && b.enabled_ && c.awoken) Send(c, "OnDisable");
                if (c is MonoBehaviour m) m.StopRoutines();
            }
            foreach (var child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled_ && c.gameObject.live) Send(c, "OnEnable");
        }

        /// <summary>
        /// No OnDisable or OnDestroy reaches a destroyed component here, unlike Unity, which sends
        /// OnDestroy to awoken behaviours and OnDisable to enabled ones.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in g.components.ToList()) Kill(c);
                g.transform.parent_?.children.Remove(g.transform);
                objects.Remove(g);
                g.live = false;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) { m.CancelInvoke(); m.StopRoutines(); }
            }
            o.destroyed = true;
        }

        // Scene data, as a Unity scene leaves a new component: empty arrays, and new events and [Serializable] objects.
        internal static void Prepare(Component c)
        {
            foreach (var f in Serialized(c.GetType()).Where(f => f.GetValue(c) == null))
            {
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && !t.IsAbstract && t != typeof(string) && !t.IsSubclassOf(typeof(Object)) && t.IsDefined(typeof(SerializableAttribute), false))
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(original, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                var from = (Component)pair.Key;
                var to = (Component)pair.Value;
                foreach (var f in Serialized(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                if (from is Behaviour b) ((Behaviour)to).enabled_ = b.enabled_;
            }
            copy.transform.parent_ = parent;
            parent?.children.Add(copy.transform);
            Sync(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active, live = false };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parent_ = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is UnityEvent e) return e.Copy(target => Remap(target, map));
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            // A [Serializable] class or list field is handed over as the same instance, so
            // original and copy share it, unlike Unity's Instantiate, which gives the copy its
            // own.
            return value;
        }

        // Messages by name, private ones too; an exception is printed and the frame goes on, as in Unity.
        internal static object Call(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                for (Type t = key.Item1; t != null && m == null; t = t.BaseType)
                    methods[key] = m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void Send(Component target, string message, params object[] args) => Call(target, message, args);

        static void Report(Exception e) => Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
    }
}
