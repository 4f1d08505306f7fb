// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, ScriptableObject, StateMachineBehaviour and the attributes the scripts use.
// No engine runs here: UnityHost (Host.cs) drives the lifecycle and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's objects: a destroyed object compares equal to null, a GameObject holds
    /// components and a transform tree, and UnityHost sends the lifecycle messages as objects are
    /// added, activated, enabled or destroyed.
    /// </summary>
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and is false as a bool.
        public static implicit operator bool(Object obj) { return !IsNull(obj); }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        private static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>
        /// Destruction happens at once, with OnDisable and OnDestroy called inside this call. Unity
        /// defers destruction until after the current Update loop, so there the object stays usable
        /// for the rest of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                obj.DestroyNow();
        }

        /// <summary>
        /// Only a GameObject can be copied; any other Object throws an InvalidCastException here.
        /// Unity also copies a component, together with its GameObject, and a ScriptableObject.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return UnityHost.Clone((GameObject)original);
        }

        /// <summary>
        /// This marks the root of whatever object is given. Unity applies DontDestroyOnLoad only to
        /// root objects or their components and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
            while (t.parent != null)
                t = t.parent;
            t.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// Returns the first match in the order the scene objects were created. Unity does not
        /// specify which match it returns.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in UnityHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                Component c = go.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keepOnLoad;
        private bool active = true;

        public int layer;
        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            Attach(transform);
            if (inScene)
                UnityHost.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// Deactivating calls OnDisable; activating wakes components added meanwhile and calls OnEnable,
        /// on this object and the children it activates.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            // Deactivation leaves the object's coroutines running, since RunFrame steps them
            // regardless of their owner. Unity stops the coroutines of behaviours whose GameObject
            // is deactivated.
            if (inScene && wasActive != activeInHierarchy)
                UnityHost.SetTreeActive(this, value);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);

            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A GameObject has one transform: a UI component turns it into a RectTransform.
                if (!type.IsInstanceOfType(transform))
                {
                    Transform replacement = (Transform)Activator.CreateInstance(type);
                    transform.MoveTo(replacement);
                    components[0] = replacement;
                    replacement.gameObject = this;
                    transform = replacement;
                }
                return transform;
            }

            // As in Unity, an object holds one renderer: a second is refused with null.
            if (typeof(Renderer).IsAssignableFrom(type) && GetComponent(typeof(Renderer)) != null)
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + name + ": it already has a renderer");
                return null;
            }

            Component c = (Component)Activator.CreateInstance(type);
            UnityHost.FillArrays(c);
            Attach(c);
            if (inScene && activeInHierarchy)
                UnityHost.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Collect(transform, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found, bool includeInactive) where T : Component
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && c is T)
                    found.Add((T)c);
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), found, includeInactive);
        }

        internal override void DestroyNow()
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
                transform.GetChild(i).gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                if (!(c is Transform))
                    c.DestroyNow();
            transform.SetParent(null, false);
            transform.destroyed = true;
            UnityHost.objects.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            UnityHost.Retire(this);
            gameObject.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awake;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy)
                    UnityHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            UnityHost.invokes.Add(new UnityHost.PendingInvoke { owner = this, method = methodName, due = Time.time + time });
        }

        /// <summary>
        /// A coroutine starts here even on an inactive object. Unity refuses that with an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            UnityHost.coroutines.Add(coroutine);
            UnityHost.Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            UnityHost.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// Only the world position is kept. Unity also keeps the world rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        // Translation and scale; the rotation is kept but not applied.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + Vector3.Scale(localScale, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = (parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPosition;
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.parentTransform = parentTransform;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            foreach (Transform child in children)
            {
                child.parentTransform = other;
                other.children.Add(child);
            }
            children.Clear();
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>The size; the pivot is the centre.</summary>
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T instance = new T();
            UnityHost.FillArrays(instance);
            UnityHost.Send(instance, "Awake");
            UnityHost.Send(instance, "OnEnable");
            return instance;
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool endOfFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Holds one type only. Unity's RequireComponent also has constructors for two and three
        /// types, stored in m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
