// Stand-in for Unity's MonoBehaviour: messages found by name (Awake, Start, Update, OnDestroy,
// OnApplicationPause), Invoke, InvokeRepeating, CancelInvoke and coroutines, all on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) => Scene.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Scene.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Scene.CancelInvokes(this, methodName);

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Messages.Find(GetType(), methodName, 0)?.Invoke(this, null);
            return Scene.StartCoroutine(this, routine, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine, null);
        public void StopCoroutine(string methodName) => Scene.StopCoroutines(c => c.owner == this && c.methodName == methodName);
        public void StopCoroutine(Coroutine routine) => Scene.StopCoroutines(c => c == routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal object waitFor;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Here an operation is always done at once. In Unity, isDone stays false until the
        /// operation finishes.
        /// </summary>
        public virtual bool isDone => true;
    }

    /// <summary>Finds a message or a named method on a class or its base classes, at any access level.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>Runs a message; an exception is logged, as Unity does, and play goes on.</summary>
        public static object Send(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
