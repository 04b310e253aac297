// Stand-in for the game engine's player loop. Host is not engine API: it is how the example and the
// tests play the engine's part (scenes, frames, touches, keys, UI clicks and physics contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending { public MonoBehaviour owner; public string method; public double due; }
        class Contact { public GameObject a, b; }

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Component> components = new List<Component>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Contact> contacts = new List<Contact>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int loading, nextOrder;
        internal static string pendingScene;
        internal static long frame;

        /// <summary>Live objects in creation order, prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => o.InScene); } }

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Forgets every object, kept ones too, and starts time, input and saved data anew.</summary>
        public static void Reset(string dataFolder)
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); contacts.Clear();
            pendingScene = null; frame = 0; loading = 0;
            Time.Reset();
            Input.Reset();
            Application.Reset(dataFolder);
            PlayerPrefs.Reset();
            LayerMask.Reset();
            EventSystems.EventSystem.current = null;
            RenderTexture.active = null;
        }

        /// <summary>Runs a whole frame.</summary>
        public static void Frame()
        {
            if (pendingScene != null) LoadNow();
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Runs(b)) Send(b, "Update");
            foreach (Pending p in invokes.FindAll(i => i.due <= Time.timeAsDouble))
            {
                if (invokes.Remove(p)) Call(p.owner, p.method, new object[0]);
            }
            foreach (Coroutine c in coroutines.FindAll(c => c.wait == 0 ? c.frame < frame : c.wait == 1 && c.until <= Time.timeAsDouble)) Step(c);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Runs(b)) Send(b, "LateUpdate");
            // Stay messages go out once per frame after LateUpdate, and FixedUpdate is never sent;
            // Unity reports contacts from its physics step at the fixed timestep instead.
            foreach (Contact c in contacts.ToArray()) Report(c.a, c.b, 0f, "Stay");
            foreach (Coroutine c in coroutines.FindAll(c => c.wait == 2)) Step(c);
            foreach (Component c in components.ToArray())
            {
                UI.Graphic g = c as UI.Graphic;
                if (g != null && g.dirty && !g.destroyed && g.gameObject.activeInHierarchy) g.Rebuild();
            }
            Input.EndFrame();
            frame++;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60f)); i++) Frame();
        }

        public static void Press(Vector2 screenPosition) { Input.held = true; Input.mousePosition = screenPosition; }
        public static void Release() { Input.held = false; }
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }
        public static bool PointerOverUI;
        public static bool QuitCalled { get { return Application.quit; } }

        /// <summary>Pointer-down then pointer-up to the object's handlers, then its button's click.</summary>
        public static void Click(GameObject go)
        {
            if (EventSystems.EventSystem.current != null) EventSystems.EventSystem.current.currentSelectedGameObject = go;
            foreach (EventSystems.IPointerDownHandler h in go.GetComponents<EventSystems.IPointerDownHandler>()) h.OnPointerDown(new EventSystems.PointerEventData());
            foreach (EventSystems.IPointerUpHandler h in go.GetComponents<EventSystems.IPointerUpHandler>()) h.OnPointerUp(new EventSystems.PointerEventData());
            UI.Button button = go.GetComponent<UI.Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
        }

        /// <summary>The physics reports the two touching; they keep touching until Leave.</summary>
        public static void Touch(GameObject a, GameObject b, float relativeSpeed = 5f)
        {
            if (contacts.Exists(c => (c.a == a && c.b == b) || (c.a == b && c.b == a))) return;
            if (Report(a, b, relativeSpeed, "Enter")) contacts.Add(new Contact { a = a, b = b });
        }

        public static void Leave(GameObject a, GameObject b)
        {
            Contact found = contacts.Find(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
            if (found == null) return;
            contacts.Remove(found);
            Report(a, b, 0f, "Exit");
        }

        static bool Report(GameObject a, GameObject b, float speed, string phase)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!Touchable(a, ca) || !Touchable(b, cb)) return false;
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                SendAll(a, "OnTrigger" + phase + "2D", cb);
                SendAll(b, "OnTrigger" + phase + "2D", ca);
            }
            else
            {
                Vector2 point = (a.transform.position + b.transform.position) / 2f;
                // The relative velocity lies along y with the given speed, and the contact point
                // is the midpoint of the two positions, unlike Unity, which takes both from the
                // physics solver.
                SendAll(a, "OnCollision" + phase + "2D", new Collision2D(b, cb, new Vector2(0, speed), point));
                SendAll(b, "OnCollision" + phase + "2D", new Collision2D(a, ca, new Vector2(0, -speed), point));
            }
            return true;
        }

        static bool Touchable(GameObject go, Collider2D c) { return go.InScene && go.activeInHierarchy && (c == null || c.enabled); }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, message, new[] { arg });
        }

        /// <summary>Out of the scene: no messages; the hierarchy is only cloned.</summary>
        public static void MarkPrefab(GameObject root) { root.prefab = true; }

        // ---- lifecycle -------------------------------------------------------------------------

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components) if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.owner.InScene && b.owner.activeInHierarchy; }

        internal static void Added(Component c)
        {
            c.order = nextOrder++;
            components.Add(c);
            if (loading == 0) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed || !c.owner.InScene || !c.owner.activeInHierarchy) return;
            c.awoken = true;
            Send(c, "Awake");
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (loading > 0) return;
            List<Component> list = new List<Component>();
            foreach (Component c in go.GetComponentsInChildren<Component>()) list.Add(c);
            list.Sort((x, y) => x.order.CompareTo(y.order));
            foreach (Component c in list) Wake(c);
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene && go.transform.parent == null && !go.keep) Destroy(go);
            }
            loading++;
            builders[name]();
            loading--;
            Time.timeSinceLevelLoad = 0f;
            foreach (Component c in components.ToArray()) Wake(c);
        }

        static void Send(Component c, string message) { Call(c, message, new object[0]); }

        /// <summary>Calls a message by name, private or public, on the type or a base type.</summary>
        static void Call(Component c, string message, object[] args)
        {
            MethodInfo m = Find(c.GetType(), message, args.Length);
            if (m == null) return;
            // The exception escapes and ends Frame, so later behaviours miss this message; Unity
            // instead logs an exception thrown from a message and goes on with the rest.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo Find(Type type, string message, int argCount)
        {
            string key = type.FullName + "." + message + "/" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == message && m.GetParameters().Length == argCount) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = Time.timeAsDouble + delay });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!coroutines.Contains(c)) return;
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            WaitForSeconds seconds = c.routine.Current as WaitForSeconds;
            // Any other yielded value, a nested Coroutine or IEnumerator included, waits one frame
            // only, unlike Unity, which waits for a yielded coroutine to finish.
            c.wait = seconds != null ? 1 : c.routine.Current is WaitForEndOfFrame ? 2 : 0;
            if (seconds != null) c.until = Time.timeAsDouble + seconds.seconds;
            c.frame = frame;
        }

        // ---- destroy and clone -----------------------------------------------------------------

        internal static void Destroy(Object o)
        {
            // Destruction is immediate and OnDestroy is sent at once, unlike Unity's
            // Object.Destroy, which takes effect at the end of the current frame.
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = o as Component;
                if (c != null) { c.owner.components.Remove(c); Gone(c); }
                o.destroyed = true;
                return;
            }
            go.transform.SetParent(null);
            List<GameObject> all = new List<GameObject>();
            Gather(go, all);
            foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
            foreach (GameObject g in all) foreach (Component c in g.components) Gone(c);
            contacts.RemoveAll(k => k.a.destroyed || k.b.destroyed);
        }

        static void Gather(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Gather(t.gameObject, all);
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            invokes.RemoveAll(i => i.owner == (object)c);
            coroutines.RemoveAll(k => k.owner == (object)c);
            if (c.awoken) Send(c, "OnDestroy");
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            loading++;
            GameObject copy = CloneObject(source, null, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            loading--;
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            AwakeHierarchy(copy);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            if (parent != null) { ct.SetParent(parent); }
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform)
            {
                ((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
                ((RectTransform)ct).anchoredPosition = ((RectTransform)st).anchoredPosition;
            }
            for (int i = 1; i < source.components.Count; i++) map[source.components[i]] = copy.AddComponent(source.components[i].GetType());
            foreach (Transform child in st.children) CloneObject(child.gameObject, ct, map);
            return copy;
        }

        /// <summary>Copies every field; references inside the original point to their copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too, whatever their attributes, unlike Unity's
                    // Instantiate, which copies only serialized fields and leaves the others as
                    // the new instance sets them up.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is UnityEvent) return ((UnityEvent)value).Rebind(map);
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as instances of serializable classes, end up shared by
            // the original and the copy, unlike Unity, which gives the copy its own instances.
            return value;
        }
    }
}
