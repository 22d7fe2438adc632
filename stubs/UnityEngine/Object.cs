// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours,
// with Unity's null rule for destroyed objects and its message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string itsName = "";
        internal bool isDestroyed;

        public virtual string name { get => itsName; set => itsName = value; }

        internal virtual bool IsDead => isDestroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDead;

        /// <summary>A destroyed object converts to false, as the game's `if (!obj)` expects.</summary>
        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => World.Destroy(obj, 0);
        public static void Destroy(Object obj, float delay) => World.Destroy(obj, delay);

        public static T Instantiate<T>(T original) where T : Object => (T)World.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)World.Instantiate(original, position, rotation);

        /// <summary>Active live game objects, or the components of that type on them.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var theObjects = World.LiveObjects().Where(o => o.activeInHierarchy);
            return type == typeof(GameObject)
                ? theObjects.Cast<Object>().ToArray()
                : theObjects.SelectMany(o => o.components).Where(type.IsInstanceOfType).Cast<Object>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool itsActive = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.Register(this);
        }

        public bool activeSelf => itsActive;
        public bool activeInHierarchy => itsActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (itsActive == value) return;
            itsActive = value;
            if (isPrefab || IsDead) return;
            // Turning an object off stops the coroutines of its hierarchy but sends no OnDisable
            // in this stub, unlike Unity, which calls OnDisable on the scripts it deactivates.
            if (value) World.Wake(this);
            else World.StopCoroutines(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake and OnEnable run at once on a live active object.</summary>
        public Component AddComponent(Type type)
        {
            var theComponent = (Component)Activator.CreateInstance(type);
            theComponent.gameObject = this;
            components.Add(theComponent);
            if (!isPrefab && !World.isLoading && activeInHierarchy) World.Wake(theComponent);
            return theComponent;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.removed && type.IsInstanceOfType(c));

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        /// <summary>Calls the method of that name, public or not, on every component.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            var theReceived = false;
            foreach (var theComponent in components.ToArray())
            {
                if (theComponent.removed) continue;
                var theMethod = World.FindMethod(theComponent.GetType(), methodName);
                if (theMethod == null) continue;
                theReceived = true;
                World.Call(theComponent, theMethod, value);
            }
            if (!theReceived && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine($"error: SendMessage {methodName} has no receiver! ({name})");
        }

        /// <summary>
        /// This stub compares the whole name only, so a slash-separated path finds nothing, unlike
        /// Unity, which follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => World.LiveObjects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for such a
        /// tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => World.LiveObjects().FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        internal bool removed;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool IsDead => removed || gameObject.IsDead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        /// <summary>Copies the stand-in component's own settings onto a copy made by Instantiate.</summary>
        internal virtual void CopySettings(Component source) { }

        /// <summary>What the stand-in component does itself when its object wakes.</summary>
        internal virtual void OnWake() { }
    }

    /// <summary>
    /// This stub has no enabled flag, unlike Unity's Behaviour, so scripts cannot be switched off
    /// one by one and the frame loop treats each script on an active object as enabled.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake;
        internal bool isStarted;

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
        public void StopAllCoroutines() => World.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int yieldFrame;
        internal double resumeTime;
        internal bool atEndOfFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public class Transform : Component
    {
        readonly List<Transform> itsChildren = new List<Transform>();
        Transform itsParent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>World position: the parent's position plus the local position.</summary>
        public Vector3 position
        {
            // This stub adds only the parent's position, unlike Unity, where the parent's rotation
            // and scale also act on the world position; the rotation field likewise ignores the
            // parent.
            get => itsParent is null ? localPosition : itsParent.position + localPosition;
            set => localPosition = itsParent is null ? value : value - itsParent.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => itsParent;
            set
            {
                var thePosition = position;
                itsParent?.itsChildren.Remove(this);
                itsParent = value;
                itsParent?.itsChildren.Add(this);
                position = thePosition;
            }
        }

        public int childCount => itsChildren.Count;
        internal IEnumerable<Transform> Children => itsChildren.ToArray();

        /// <summary>A child of that name, inactive ones too.</summary>
        public Transform Find(string name) => itsChildren.FirstOrDefault(c => c.name == name);

        public void DetachChildren()
        {
            foreach (var theChild in itsChildren.ToArray()) theChild.parent = null;
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 eulerAngles) => rotation = rotation * Quaternion.Euler(eulerAngles);
    }
}
