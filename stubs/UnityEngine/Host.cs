// Stand-in for the Unity engine loop: the host side of the stand-in. It keeps the scene's objects,
// calls Awake, OnEnable, Start, Update, OnDisable and OnDestroy by name as Unity does, and runs
// frames with their Invokes and coroutines. RunFrame is the one call a host makes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Runs one frame of the given length: Start on behaviours that have not started, Update on
        /// each enabled one, the Invokes and coroutines that are due, then those waiting for the end
        /// of the frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;

            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Only Start and Update are sent. Unity also calls FixedUpdate and LateUpdate, and no
            // frame here ever calls them.
            foreach (Behaviour b in LiveBehaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                    Send(b, "Update");

            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (invoke.due <= Time.time && invokes.Remove(invoke) && invoke.owner)
                    Send(invoke.owner, invoke.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.endOfFrame && (c.resumeFrame <= Time.frameCount && c.resumeAt <= Time.time) && coroutines.Contains(c))
                    Step(c);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.endOfFrame && coroutines.Contains(c))
                    Step(c);
        }

        private static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour)
                            live.Add((Behaviour)c);
            return live;
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame waits one frame
            // here, including a nested IEnumerator or Coroutine. Unity instead waits for a yielded
            // coroutine to finish.
            object wait = c.routine.Current;
            c.endOfFrame = wait is WaitForEndOfFrame;
            c.resumeFrame = Time.frameCount + 1;
            c.resumeAt = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
        }

        /// <summary>
        /// Calls a message method by name, private or protected, the most derived one first.
        /// </summary>
        internal static void Send(object target, string method)
        {
            for (Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info == null)
                    continue;
                try
                {
                    info.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    // The exception leaves RunFrame and skips the rest of the frame. Unity logs an
                    // exception thrown by a message method and goes on with the other behaviours.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awake)
                return;
            b.awake = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed)
                Send(b, "OnEnable");
        }

        internal static void SetTreeActive(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null)
                    continue;
                if (!b.awake)
                    Wake(b);
                else if (b.enabled)
                    Send(b, active ? "OnEnable" : "OnDisable");
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    SetTreeActive(child, active);
            }
        }

        internal static void Retire(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awake)
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            invokes.RemoveAll(i => i.owner == c);
            coroutines.RemoveAll(co => co.owner == c);
        }

        /// <summary>
        /// As Unity's serialiser does, a null public or [SerializeField] array field becomes empty.
        /// </summary>
        internal static void FillArrays(object target)
        {
            // Only arrays are filled. Unity's serialiser also gives a null serialized List<T>
            // field an empty list.
            for (Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (serialized && field.FieldType.IsArray && field.GetValue(target) == null)
                        field.SetValue(target, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
        }

        /// <summary>
        /// Copies a GameObject tree into the scene, pointing references inside the tree at the copies,
        /// then wakes the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, copies);
            foreach (Object o in copies.Values)
                if (o is Component && ((Component)o).gameObject.activeInHierarchy)
                    Wake((Component)o);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, true);
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            Transform t = original.transform;
            if (t is RectTransform)
            {
                copy.AddComponent<RectTransform>();
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)t).sizeDelta;
            }
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            copy.transform.SetParent(parent, false);
            copies[t] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                copies[c] = cc;
            }
            for (int i = 0; i < t.childCount; i++)
                CopyTree(t.GetChild(i).gameObject, copy.transform, copies);
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            if (from is Behaviour)
                ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            // Every instance field is copied, private or not. Unity's Instantiate copies only
            // serialized fields and leaves the rest at the defaults of a new instance.
            for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object[])
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                            array.SetValue(Remap((Object)array.GetValue(i), copies), i);
                        value = array;
                    }
                    else if (value is Object)
                    {
                        value = Remap((Object)value, copies);
                    }
                    field.SetValue(to, value);
                }
            }
        }

        private static Object Remap(Object value, Dictionary<Object, Object> copies)
        {
            Object copy;
            return !ReferenceEquals(value, null) && copies.TryGetValue(value, out copy) ? copy : value;
        }
    }
}
