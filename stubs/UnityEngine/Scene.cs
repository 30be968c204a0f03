// Stand-in for the Unity player's scene and frame: the live objects, Awake and Start, Update each
// frame, Invoke timers, coroutines and destruction, all on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        /// <summary>Runs after the behaviours each frame, with the scaled and unscaled step (tweens).</summary>
        internal static event Action<float, float> AfterUpdate;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        /// <summary>Every live object, parents before children, earlier siblings first.</summary>
        internal static IEnumerable<GameObject> AllInDrawOrder()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void Unlink(Transform t)
        {
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(t.gameObject);
        }

        internal static void OnReparented(GameObject go)
        {
            if (go.activeInHierarchy) AwakeTree(go);
            else StopCoroutinesIn(go);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Messages.Send(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (GameObject g in Tree(go).ToArray())
            {
                if (!g.activeInHierarchy) continue;
                // Only Awake is sent; Unity also sends OnEnable to each enabled behaviour right
                // after its Awake.
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed) Awake(mb);
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in Tree(go).ToArray())
            {
                foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                g.destroyed = true;
            }
            Unlink(go.transform);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                // Only OnDestroy is sent; Unity first sends OnDisable to an enabled behaviour that
                // is destroyed.
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                StopCoroutines(co => co.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.owner.components.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        /// <summary>Drops the owner's pending invokes of the method, or all of them when it is null.</summary>
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                // Unity logs this case as an error, not a warning.
                Debug.LogWarning("Coroutine couldn't be started on " + owner.name);
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.Where(c => which(c))) co.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            HashSet<GameObject> tree = new HashSet<GameObject>(Tree(go));
            StopCoroutines(c => tree.Contains(c.owner.gameObject));
        }

        /// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
        static void Resume(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
                co.waitFor = current;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                // Any other yielded value, null included, resumes on the next Step; Unity resumes
                // some instructions, such as WaitForEndOfFrame, later in the same frame.
                default: return true;
            }
        }

        /// <summary>One frame: Start, Update, due invokes, coroutines, then tweens.</summary>
        internal static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;

            RunPendingStarts();
            // Only Start and Update are sent; Unity also runs FixedUpdate and LateUpdate passes.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "Update");

            foreach (InvokeEntry entry in invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(entry)) continue;
                if (entry.repeat > 0) entry.at += entry.repeat;
                else invokes.Remove(entry);
                if (!entry.owner.destroyed) Messages.Send(entry.owner, entry.method);
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);

            AfterUpdate?.Invoke(Time.deltaTime, dt);
        }

        internal static void RunPendingStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Messages.Send(mb, "Start");
            }
        }
    }
}
