// Stand-in for Unity's engine (UnityEngine): Time, coroutines and the frame loop that calls the MonoBehaviour messages, written from the game's callers because Unity is not available.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        /// <summary>
        /// Fixed at 1/60 s in this stub, matching Frame's step; in Unity it is the measured
        /// duration of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public static class EngineLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider self, Collider other)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Type[] colliderArg = { typeof(Collider) };
        static readonly string[] triggerMessages = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" };

        // One Unity frame of 1/60 s.
        public static void Frame()
        {
            Time.frameCount++;
            Time.now += 1.0 / 60.0;

            foreach (var mb in Behaviours())
                if (Runs(mb)) Started(mb);
            // FixedUpdate runs exactly once per frame here; Unity calls it zero or more times per
            // frame to keep its fixed timestep.
            foreach (var mb in Behaviours())
                if (Runs(mb)) { Started(mb); Send(mb, "FixedUpdate"); }
            TriggerPass();
            foreach (var mb in Behaviours())
                if (Runs(mb)) { Started(mb); Send(mb, "Update"); }
            StepCoroutines();
            LeanTween.update();
        }

        // Destroys every GameObject and puts the clock back to 0.
        public static void Reset()
        {
            foreach (var go in new List<GameObject>(GameObject.All))
                Object.Destroy(go);
            coroutines.Clear();
            touching.Clear();
            Time.now = 0;
            Time.frameCount = 0;
        }

        // MonoBehaviours of the objects active now, in scene order (a snapshot).
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in new List<GameObject>(GameObject.All))
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            }
            return list;
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go is not null && !mb.go.destroyed && mb.go.activeInHierarchy;

        static void Started(MonoBehaviour mb)
        {
            Wake(mb);
            if (mb.started) return;
            mb.started = true;
            Send(mb, "Start");
        }

        /// <summary>
        /// Unity follows Awake with OnEnable and sends OnDisable on deactivation or when a script
        /// is disabled; this stub sends neither message.
        /// </summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        // Unity message by reflection: an instance method of any access level, declared on the type or a base.
        static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            if (methods.TryGetValue(key, out var found)) return found;
            Type[] args = name.StartsWith("OnTrigger", StringComparison.Ordinal) ? colliderArg : Type.EmptyTypes;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (found is not null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m is null) return;
            m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arg is null ? null : new[] { arg }, null);
        }

        static bool HandlesTriggers(MonoBehaviour mb)
        {
            foreach (var n in triggerMessages)
                if (Find(mb.GetType(), n) is not null) return true;
            return false;
        }

        static bool Usable(Collider c) => !c.destroyed && c.go is not null && !c.go.destroyed && c.go.activeInHierarchy;

        // Messages go to every MonoBehaviour of the object, enabled or not, as in Unity.
        static void SendAll(GameObject go, string name, Collider other)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, name, other);
        }

        static void TriggerPass()
        {
            var objects = new List<GameObject>();
            foreach (var go in GameObject.All)
                if (go.activeInHierarchy) objects.Add(go);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                bool listens = false;
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb && HandlesTriggers(mb)) { listens = true; break; }
                if (!listens) continue;
                foreach (var self in go.GetComponents<Collider>())
                {
                    foreach (var otherGo in objects)
                    {
                        if (ReferenceEquals(otherGo, go)) continue;
                        foreach (var other in otherGo.GetComponents<Collider>())
                        {
                            if (!Usable(self) || !Usable(other)) continue;
                            // Overlapping bounds alone make a contact here, for any pair of
                            // colliders; Unity raises trigger messages only when one collider is a
                            // trigger and one of the two has a Rigidbody.
                            if (!self.bounds.Intersects(other.bounds)) continue;
                            var pair = (self, other);
                            now.Add(pair);
                            SendAll(go, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", other);
                        }
                    }
                }
            }
            // Pairs that stopped overlapping; a destroyed or deactivated partner just drops out, as in Unity.
            foreach (var (self, other) in touching)
                if (!now.Contains((self, other)) && Usable(self) && Usable(other))
                    SendAll(self.go, "OnTriggerExit", other);
            touching = now;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || owner.go is null || !owner.go.activeInHierarchy) return null;
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines)
                if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                MonoBehaviour o = c.owner;
                if (o.destroyed || o.go is null || o.go.destroyed || !o.go.activeInHierarchy) c.done = true;
                else if (Time.frameCount >= c.resumeFrame && Time.now >= c.resumeTime - 1e-6) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Runs the routine up to its next yield: WaitForSeconds waits that long, anything else one frame.
        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.resumeFrame = Time.frameCount + 1;
            // Anything other than WaitForSeconds, a yielded Coroutine included, resumes next frame
            // here; in Unity a yielded Coroutine holds the caller until it finishes.
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }
    }
}
