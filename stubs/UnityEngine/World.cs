// Stand-in for the Unity engine: the part of the host that runs the frames. It loads a scene,
// runs each frame in Unity's order (physics, Start, Update, coroutines, LateUpdate, OnGUI, end
// of frame, destroys) and keeps what the last frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        static readonly List<GameObject> theObjects = new List<GameObject>();
        static readonly List<Coroutine> theCoroutines = new List<Coroutine>();
        static readonly List<(Object target, double time)> thePendingDestroys = new List<(Object, double)>();
        static readonly Queue<(GameObject target, string message)> theMouseEvents = new Queue<(GameObject, string)>();
        static readonly Dictionary<(Type, string), MethodInfo> theMethods = new Dictionary<(Type, string), MethodInfo>();

        internal static bool isLoading;

        /// <summary>True once Application.Quit has ended the run.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>Builds a scene: first destroys every object of the earlier one, then wakes the new ones.</summary>
        public static void Load(Action build)
        {
            // The earlier scene's objects are only marked destroyed and get no OnDisable or
            // OnDestroy in this stub, unlike Unity, which calls OnDestroy on the scripts of a
            // scene it unloads.
            foreach (var theObject in theObjects) theObject.isDestroyed = true;
            theObjects.Clear();
            theCoroutines.Clear();
            thePendingDestroys.Clear();
            theMouseEvents.Clear();
            Time.Reset();
            Input.Reset();
            Screen.width = 800;
            Screen.height = 600;
            AudioListener.volume = 1;
            PlayerPrefs.Forget();
            GUI.Reset();
            HasQuit = false;
            isLoading = true;
            try { build(); }
            finally { isLoading = false; }
            foreach (var theObject in LiveObjects().Where(o => o.transform.parent is null).ToArray()) Wake(theObject);
        }

        /// <summary>Marks an object and its children as a prefab: a template that runs nothing and is not found.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (var theObject in Hierarchy(root))
            {
                theObject.isPrefab = true;
                theObjects.Remove(theObject);
            }
            return root;
        }

        /// <summary>Ends the run: the saved settings are written.</summary>
        public static void End() => PlayerPrefs.Save();

        internal static void Register(GameObject gameObject) => theObjects.Add(gameObject);

        internal static IEnumerable<GameObject> LiveObjects() => theObjects.Where(o => !o.isDestroyed);

        static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform.Children.SelectMany(c => Hierarchy(c.gameObject)));

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        internal static bool SameHierarchy(GameObject a, GameObject b) => ReferenceEquals(Root(a), Root(b));

        /// <summary>Awake and OnEnable for the components of the active objects of this hierarchy.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (var theObject in Hierarchy(root).Where(o => o.activeInHierarchy && !o.isPrefab).ToArray())
                foreach (var theComponent in theObject.components.ToArray()) Wake(theComponent);
        }

        /// <summary>Awake (once) and OnEnable for a script; a stand-in component does its own part.</summary>
        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour theBehaviour)
            {
                if (!theBehaviour.isAwake)
                {
                    theBehaviour.isAwake = true;
                    Invoke(theBehaviour, "Awake");
                }
                Invoke(theBehaviour, "OnEnable");
            }
            else if (component is not Transform) component.OnWake();
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var theSource = original is Component c ? c.gameObject : (GameObject)original;
            var theMap = new Dictionary<Object, Object>();
            var theCopy = CopyHierarchy(theSource, theMap);
            foreach (var (theFrom, theTo) in theMap.Select(p => (p.Key, p.Value)).ToArray())
            {
                if (theFrom is MonoBehaviour) CopyFields(theFrom, theTo, theMap);
                else if (theFrom is Component theComponent && theFrom is not Transform) ((Component)theTo).CopySettings(theComponent);
            }
            if (position.HasValue) theCopy.transform.position = position.Value;
            if (rotation.HasValue) theCopy.transform.rotation = rotation.Value;
            Wake(theCopy);
            return original is Component ? theMap[original] : theCopy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, Transform parent = null)
        {
            var theCopy = new GameObject(source.name) { tag = source.tag };
            theCopy.transform.parent = parent;
            if (!source.activeSelf) theCopy.SetActive(false);
            theCopy.transform.localPosition = source.transform.localPosition;
            theCopy.transform.localScale = source.transform.localScale;
            theCopy.transform.rotation = source.transform.rotation;
            map[source] = theCopy;
            map[source.transform] = theCopy.transform;
            foreach (var theComponent in source.components.Where(c => c is not Transform && !c.removed))
            {
                var theNew = (Component)Activator.CreateInstance(theComponent.GetType());
                theNew.gameObject = theCopy;
                theCopy.components.Add(theNew);
                map[theComponent] = theNew;
            }
            foreach (var theChild in source.transform.Children)
                CopyHierarchy(theChild.gameObject, map, theCopy.transform);
            return theCopy;
        }

        /// <summary>Public fields, not [NonSerialized]; a reference into the copied hierarchy points to the copy.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            object Remap(object v) => v is Object o && map.TryGetValue(o, out var theMapped) ? theMapped : v;
            // Only public fields are copied, and other reference values, such as a List, end up
            // shared by the original and the copy. Unity, by contrast, also copies private fields
            // marked SerializeField and gives the copy its own serialized lists and classes.
            foreach (var theField in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if ((theField.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0) continue;
                var theValue = theField.GetValue(from);
                if (theValue is Array theArray && theArray.GetType().GetElementType().IsSubclassOf(typeof(Object)))
                {
                    var theNewArray = Array.CreateInstance(theArray.GetType().GetElementType(), theArray.Length);
                    for (var i = 0; i < theArray.Length; i++) theNewArray.SetValue(Remap(theArray.GetValue(i)), i);
                    theValue = theNewArray;
                }
                theField.SetValue(to, Remap(theValue));
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target) thePendingDestroys.Add((target, Time.exactTime + delay));
        }

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is Component theComponent)
            {
                // Only OnDestroy is sent, both here and for a whole object below, unlike Unity,
                // which first calls OnDisable on an enabled script that is being destroyed.
                if (theComponent is MonoBehaviour b && b.isAwake) Invoke(b, "OnDestroy");
                theComponent.removed = true;
                theComponent.gameObject.components.Remove(theComponent);
                return;
            }
            var theRoot = (GameObject)target;
            var theDoomed = Hierarchy(theRoot).ToArray();
            foreach (var theObject in theDoomed)
                foreach (var theBehaviour in theObject.components.OfType<MonoBehaviour>().ToArray())
                    if (theBehaviour.isAwake) Invoke(theBehaviour, "OnDestroy");
            foreach (var theObject in theDoomed) theObject.isDestroyed = true;
            theRoot.transform.parent = null;
            theObjects.RemoveAll(o => o.isDestroyed);
            theCoroutines.RemoveAll(c => c.owner.IsDead);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (theMethods.TryGetValue((type, name), out var theFound)) return theFound;
            for (var t = type; t != null && theFound == null; t = t.BaseType)
                theFound = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return theMethods[(type, name)] = theFound;
        }

        static void Invoke(Component component, string name, object argument = null)
        {
            var theMethod = FindMethod(component.GetType(), name);
            if (theMethod != null) Call(component, theMethod, argument);
        }

        /// <summary>Calls a script's method; one that returns IEnumerator runs as a coroutine. An exception is printed and the frame goes on.</summary>
        internal static void Call(Component component, MethodInfo method, object argument)
        {
            object theResult;
            try
            {
                theResult = method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"exception: {e.InnerException} in {component.GetType().Name}.{method.Name}");
                return;
            }
            if (theResult is IEnumerator theRoutine && component is MonoBehaviour theBehaviour) StartCoroutine(theBehaviour, theRoutine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var theCoroutine = new Coroutine(owner, routine);
            theCoroutines.Add(theCoroutine);
            Advance(theCoroutine);
            return theCoroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => theCoroutines.RemoveAll(c => c.owner == owner && (c.done = true));

        internal static void StopCoroutines(GameObject root)
        {
            var theStopped = Hierarchy(root).ToArray();
            theCoroutines.RemoveAll(c => theStopped.Contains(c.owner.gameObject) && (c.done = true));
        }

        /// <summary>Runs a coroutine up to its next yield and notes what it waits for.</summary>
        static void Advance(Coroutine coroutine)
        {
            while (!coroutine.done)
            {
                object theYielded;
                try
                {
                    if (!coroutine.stack.Peek().MoveNext())
                    {
                        coroutine.stack.Pop();
                        if (coroutine.stack.Count == 0) Finish(coroutine);
                        continue;
                    }
                    theYielded = coroutine.stack.Peek().Current;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"exception: {e} in coroutine of {coroutine.owner.GetType().Name}");
                    Finish(coroutine);
                    return;
                }
                if (theYielded is IEnumerator theInner)
                {
                    coroutine.stack.Push(theInner);
                    continue;
                }
                coroutine.yieldFrame = Time.frameCount;
                // Any other yielded value resumes on the next frame, a Coroutine included, unlike
                // Unity, where yielding a started Coroutine waits until that coroutine has
                // finished.
                coroutine.resumeTime = theYielded is WaitForSeconds w ? Time.exactTime + w.seconds : 0;
                coroutine.atEndOfFrame = theYielded is WaitForEndOfFrame;
                return;
            }
        }

        static void Finish(Coroutine coroutine)
        {
            coroutine.done = true;
            theCoroutines.Remove(coroutine);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var theCoroutine in theCoroutines.ToArray())
            {
                if (theCoroutine.done || theCoroutine.atEndOfFrame != endOfFrame || theCoroutine.owner.IsDead) continue;
                if (!endOfFrame && (theCoroutine.yieldFrame >= Time.frameCount || Time.exactTime < theCoroutine.resumeTime - 1e-6)) continue;
                Advance(theCoroutine);
            }
        }

        static IEnumerable<MonoBehaviour> Running() =>
            LiveObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void Each(string message)
        {
            foreach (var theBehaviour in Running())
                if (theBehaviour.isStarted && !theBehaviour.IsDead && theBehaviour.gameObject.activeInHierarchy)
                    Invoke(theBehaviour, message);
        }

        /// <summary>Queues a click on the first active object of that name that has a collider and runs its five frames.</summary>
        public static bool Click(string name)
        {
            var theTarget = LiveObjects().FirstOrDefault(o => o.activeInHierarchy && o.name == name && o.GetComponent<Collider>() != null);
            if (theTarget == null) return false;
            foreach (var theMessage in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton", "OnMouseExit" })
                theMouseEvents.Enqueue((theTarget, theMessage));
            for (var i = 0; i < 5 && !HasQuit; i++) Step();
            return true;
        }

        /// <summary>Runs the game for that many seconds of game time, or until it quits.</summary>
        public static void Run(float seconds)
        {
            var theFrames = (int)Math.Round(seconds * 60);
            for (var i = 0; i < theFrames && !HasQuit; i++) Step();
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step()
        {
            Time.NextFrame();
            // Physics runs once each frame and no FixedUpdate is sent, unlike Unity, which calls
            // FixedUpdate on scripts at its own fixed time step.
            Physics.Simulate(LiveObjects().Where(o => o.activeInHierarchy).ToArray());
            if (theMouseEvents.Count > 0)
            {
                var (theTarget, theMessage) = theMouseEvents.Dequeue();
                if (theTarget && theTarget.activeInHierarchy) theTarget.SendMessage(theMessage, null, SendMessageOptions.DontRequireReceiver);
            }
            foreach (var theBehaviour in Running().Where(b => b.isAwake && !b.isStarted))
            {
                if (theBehaviour.IsDead || !theBehaviour.gameObject.activeInHierarchy) continue;
                theBehaviour.isStarted = true;
                Invoke(theBehaviour, "Start");
            }
            Each("Update");
            ResumeCoroutines(false);
            Each("LateUpdate");
            GUI.BeginFrame();
            foreach (var theBehaviour in Running())
            {
                if (!theBehaviour.isStarted || theBehaviour.IsDead || !theBehaviour.gameObject.activeInHierarchy) continue;
                GUI.matrix = Matrix4x4.identity;
                Invoke(theBehaviour, "OnGUI");
            }
            GUI.EndFrame();
            ResumeCoroutines(true);
            foreach (var thePending in thePendingDestroys.Where(p => p.time <= Time.exactTime + 1e-6).ToArray())
            {
                thePendingDestroys.Remove(thePending);
                DestroyNow(thePending.target);
            }
        }
    }
}
