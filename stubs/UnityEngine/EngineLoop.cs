// Stand-in for Unity's player loop: the frame loop that the host and the tests step, messages, coroutines and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own API. Step runs one frame: Start for new behaviours, Update, coroutines, the scene load,
    /// end of frame and the destroys. Reset drops everything without any message.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        internal static bool BuildingAsset;
        internal static int Suspended;

        private static readonly List<Coroutine> _routines = new List<Coroutine>();
        private static readonly List<(Object target, float time)> _pendingDestroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool _inEndOfFrame;

        /// <summary>
        /// Only Start and Update are sent here; unlike Unity, no FixedUpdate or LateUpdate message
        /// is ever called, and nothing is rendered between the Update pass and the end-of-frame
        /// pass.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            var behaviours = LiveBehaviours();
            foreach (var behaviour in behaviours.Where(b => !b._started))
            {
                if (IsRunning(behaviour) && !behaviour._started)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (IsRunning(behaviour) && behaviour._started)
                {
                    Send(behaviour, "Update");
                }
            }
            RunRoutines();
            SceneManager.Advance();
            _inEndOfFrame = true;
            RunRoutines();
            _inEndOfFrame = false;
            foreach (var pending in _pendingDestroys.Where(p => p.time <= Time.time + 1e-5f).ToList())
            {
                _pendingDestroys.Remove(pending);
                DestroyNow(pending.target);
            }
            Input.EndFrame();
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            foreach (var go in RootObjects())
            {
                DestroyNow(go);
            }
        }

        public static void Reset()
        {
            foreach (var go in SceneObjects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            SceneObjects.Clear();
            _routines.Clear();
            _pendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Localization.Reset();
            SceneManager.Reset();
        }

        internal static GameObject[] RootObjects() => SceneObjects.Where(go => go.transform.parent == null).ToArray();

        internal static void Broadcast(string message, object value)
        {
            foreach (var behaviour in LiveBehaviours())
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, message, value);
                }
            }
        }

        private static List<MonoBehaviour> LiveBehaviours() =>
            SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();

        private static bool IsRunning(MonoBehaviour behaviour) =>
            !behaviour._destroyed && behaviour._enabled && behaviour._awoken && behaviour.gameObject.activeInHierarchy;

        // Private methods and those of base classes too; an exception is logged, as Unity logs it.
        internal static void Send(MonoBehaviour target, string name, object value = null)
        {
            int arity = value == null ? 0 : 1;
            MethodInfo method = FindMethod(target.GetType(), name, arity) ?? (arity == 1 ? FindMethod(target.GetType(), name, 0) : null);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int arity)
        {
            if (!_methods.TryGetValue((type, name, arity), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
                }
                _methods[(type, name, arity)] = method;
            }
            return method;
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            RefreshEnabled(behaviour);
        }

        internal static void RefreshEnabled(MonoBehaviour behaviour)
        {
            bool shouldRun = !behaviour._destroyed && behaviour._awoken && behaviour._enabled && behaviour.gameObject.activeInHierarchy;
            if (shouldRun != behaviour._enableSent)
            {
                behaviour._enableSent = shouldRun;
                Send(behaviour, shouldRun ? "OnEnable" : "OnDisable");
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (Suspended > 0 || wasActive == isActive)
            {
                return;
            }
            foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (isActive && behaviour.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
                else if (!isActive)
                {
                    RefreshEnabled(behaviour);
                    StopCoroutines(behaviour, r => true);
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (!ReferenceEquals(target, null))
            {
                _pendingDestroys.Add((target, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object target)
        {
            // A Transform is skipped without a message here, where Unity refuses to destroy it and
            // logs an error.
            if (ReferenceEquals(target, null) || target._destroyed || target is Transform)
            {
                return;
            }
            if (target is GameObject go)
            {
                var behaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
                bool wasActive = go.activeInHierarchy;
                go._active = false;
                HierarchyChanged(go, wasActive);
                go._active = true;
                foreach (var behaviour in behaviours)
                {
                    DestroyComponent(behaviour);
                }
                foreach (var t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject._destroyed = true;
                    t.gameObject._components.ForEach(c => c._destroyed = true);
                    SceneObjects.Remove(t.gameObject);
                }
                go.transform.parent?._children.Remove(go.transform);
            }
            else if (target is Component component)
            {
                DestroyComponent(component);
                component.gameObject._components.Remove(component);
            }
            target._destroyed = true;
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour._destroyed)
            {
                behaviour._enabled = false;
                RefreshEnabled(behaviour);
                StopCoroutines(behaviour, r => true);
                if (behaviour._awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component._destroyed = true;
        }

        // Runs the routine at once up to its first yield, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { _owner = owner };
            coroutine._stack.Push(routine);
            _routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var routine in _routines.Where(r => r._owner == owner && match(r)).ToList())
            {
                routine._done = true;
                _routines.Remove(routine);
            }
        }

        private static void RunRoutines()
        {
            foreach (var routine in _routines.ToList())
            {
                if (!routine._done && IsReady(routine))
                {
                    Advance(routine);
                }
            }
            _routines.RemoveAll(r => r._done);
        }

        private static bool IsReady(Coroutine r)
        {
            switch (r._wait)
            {
                case YieldInstruction.Kind.EndOfFrame:
                    return _inEndOfFrame && Time.frameCount >= r._readyFrame;
                case YieldInstruction.Kind.Seconds:
                    return !_inEndOfFrame && Time.frameCount >= r._readyFrame && Time.time + 1e-5f >= r._readyTime;
                case YieldInstruction.Kind.Routine:
                    return !_inEndOfFrame && r._waitFor._done;
                case YieldInstruction.Kind.Async:
                    return !_inEndOfFrame && r._waitAsync.isDone;
                default:
                    return !_inEndOfFrame && Time.frameCount >= r._readyFrame;
            }
        }

        private static void Advance(Coroutine r)
        {
            while (!r._done)
            {
                IEnumerator top = r._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    r._stack.Clear();
                    r._stack.Push(top);
                }
                if (!more)
                {
                    r._stack.Pop();
                    r._done = r._stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                r._wait = YieldInstruction.Kind.NextFrame;
                r._readyFrame = Time.frameCount + 1;
                switch (current)
                {
                    case IEnumerator nested:
                        r._stack.Push(nested);
                        continue;
                    case Coroutine other when other._done:
                        continue;
                    case Coroutine other:
                        r._wait = YieldInstruction.Kind.Routine;
                        r._waitFor = other;
                        break;
                    case AsyncOperation operation when operation.isDone:
                        continue;
                    case AsyncOperation operation:
                        r._wait = YieldInstruction.Kind.Async;
                        r._waitAsync = operation;
                        break;
                    case WaitForEndOfFrame _:
                        r._wait = YieldInstruction.Kind.EndOfFrame;
                        r._readyFrame = _inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                        break;
                    case WaitForSeconds seconds:
                        r._wait = YieldInstruction.Kind.Seconds;
                        r._readyTime = Time.time + seconds._seconds;
                        break;
                }
                return;
            }
        }
    }

    public class YieldInstruction
    {
        internal enum Kind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Async
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        internal Kind _wait;
        internal int _readyFrame;
        internal float _readyTime;
        internal Coroutine _waitFor;
        internal AsyncOperation _waitAsync;
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Unlike Unity, which measures each frame itself and has scaled, unscaled and fixed
        /// clocks, time moves only by the deltaTime that each Step is given.
        /// </summary>
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = 0f;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Copies the whole hierarchy as Instantiate does: game scripts keep their serialized fields, the engine's own
    /// components all their state; references inside the copy point at the copies. Messages wait until it is done.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Any other object is copied shallowly by MemberwiseClone, so arrays, lists and
                // objects it refers to are shared with the original; Unity's copy rebuilds the
                // serialized data instead.
                return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            }
            var map = new Dictionary<Object, Object>();
            EngineLoop.Suspended++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType().Assembly == typeof(Object).Assembly, map);
                }
                if (parent != null)
                {
                    copy.transform.SetParent(parent, worldPositionStays);
                }
            }
            finally
            {
                EngineLoop.Suspended--;
            }
            EngineLoop.HierarchyChanged(copy, false);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuildingAsset = EngineLoop.BuildingAsset;
            EngineLoop.BuildingAsset = false;
            var copy = new GameObject(source.name) { _active = source._active };
            EngineLoop.BuildingAsset = wasBuildingAsset;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source._components.Where(c => !(c is Transform) && !c._destroyed))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in source.transform._children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal static void CopyFields(object source, object target, bool allFields, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                if (type == typeof(Behaviour))
                {
                    ((Behaviour)target)._enabled = ((Behaviour)source)._enabled;
                    break;
                }
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((allFields || IsSerialized(field)) && !typeof(Delegate).IsAssignableFrom(field.FieldType) &&
                        TryCloneValue(field.GetValue(source), map, out var value))
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        internal static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true));

        private static bool TryCloneValue(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            switch (value)
            {
                case null:
                case string _:
                case ValueType _:
                    return true;
                case Object obj:
                    result = map.TryGetValue(obj, out var mapped) ? mapped : obj;
                    return true;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        TryCloneValue(array.GetValue(i), map, out var element);
                        newArray.SetValue(element, i);
                    }
                    result = newArray;
                    return true;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                    {
                        TryCloneValue(item, map, out var element);
                        newList.Add(element);
                    }
                    result = newList;
                    return true;
                case IEnumerable _:
                case Delegate _:
                    return false;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute)))
            {
                return false;
            }
            result = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, result, false, map);
            return true;
        }
    }
}
