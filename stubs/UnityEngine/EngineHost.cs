// Stand-in for the Unity player itself (no counterpart in the game's code): the host's side of the engine.
// It loads scenes that the host registered, runs simulated frames (time, fixed steps, Start/Update/LateUpdate,
// coroutines, end-of-frame destroys and level loads) and delivers key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame lasts exactly this long, while Unity's frame time varies with the device.
        /// </summary>
        public static float FrameDuration = 1f / 30f;
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<Object> s_pendingWake = new List<Object>();
        static int s_suspend;
        static bool s_inFrame;
        static string s_pendingLoad;

        public static IEnumerable<GameObject> AllGameObjects { get { return s_objects.ToArray(); } }

        public static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = build;
        }

        // The host's first load: at once.
        public static void LoadScene(string name)
        {
            if (!s_scenes.ContainsKey(name))
                throw new ArgumentException("No scene registered as '" + name + "'.");
            Load(name);
        }

        public static GameObject Find(string name)
        {
            return s_objects.Find(g => g.m_name == name);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameDuration - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            if (s_inFrame)
                throw new InvalidOperationException("Frame() called from inside a frame.");
            s_inFrame = true;
            try
            {
                Input.BeginFrame();
                Time.Advance(FrameDuration);
                while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6)
                {
                    Time.s_fixedTime += Time.fixedDeltaTime;
                    Time.s_fixedSteps++;
                    Broadcast("FixedUpdate");
                    Resume(true);
                }
                // Start runs only after this frame's fixed steps, and Broadcast skips behaviours
                // that have not started, so a new object gets no FixedUpdate in its first frame;
                // Unity calls Start before an object's first FixedUpdate.
                RunStarts();
                Broadcast("Update");
                Resume(false);
                Broadcast("LateUpdate");
            }
            finally
            {
                s_inFrame = false;
            }
            Object[] doomed = s_pendingDestroy.ToArray();
            s_pendingDestroy.Clear();
            foreach (Object o in doomed)
                DestroyNow(o);
            if (s_pendingLoad != null)
            {
                string scene = s_pendingLoad;
                s_pendingLoad = null;
                Load(scene);
            }
        }

        // Tests: destroys everything and forgets scenes, time, keys, pending loads and the stand-ins' state.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            s_objects.Clear();
            s_coroutines.Clear();
            s_scenes.Clear();
            s_pendingDestroy.Clear();
            s_pendingWake.Clear();
            s_suspend = 0;
            s_inFrame = false;
            s_pendingLoad = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Reset();
            Social.Reset();
            Localization.Reset();
        }

        internal static void RequestLoad(string name)
        {
            if (!s_scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_pendingLoad = name;
        }

        // The scene's roots go (unless kept by DontDestroyOnLoad), then the builder runs with Awake/OnEnable held
        // back until it returns, as a Unity scene load.
        static void Load(string name)
        {
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.transform.parent == null && !go.m_dontDestroy)
                    DestroyNow(go);
            s_suspend++;
            try
            {
                s_scenes[name]();
            }
            finally
            {
                s_suspend--;
            }
            FlushWake();
        }

        static IEnumerable<Behaviour> MonoBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in s_objects)
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour b)
                        list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Behaviour b in MonoBehaviours())
                    if (!b.m_started && b.m_onEnabled && !b.m_destroyed)
                    {
                        b.m_started = true;
                        b.Send("Start");
                        any = true;
                    }
            }
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in MonoBehaviours())
                if (b.m_started && b.m_onEnabled && !b.m_destroyed)
                    b.Send(message, args);
        }

        // The phone sends the app to the background (true) or brings it back (false).
        public static void Pause(bool paused)
        {
            // Sent only when the host calls this; Unity also sends OnApplicationPause(false) to
            // each object as it starts, after Awake.
            Broadcast("OnApplicationPause", paused);
        }

        // The app ends: Application.Quit, or the host's end of input.
        public static void Quit()
        {
            if (QuitRequested)
                return;
            QuitRequested = true;
            // Objects stay alive after this message; Unity goes on to disable and destroy every
            // object as the player shuts down.
            Broadcast("OnApplicationQuit");
        }

        static void Resume(bool fixedPhase)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.Ready(fixedPhase))
                    c.Step();
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines)
                if (c.m_owner == (object)owner)
                    c.m_done = true;
        }

        // Awake/OnEnable for a component or a whole (newly active) hierarchy; held back while a scene builds.
        internal static void Wake(Object o)
        {
            if (s_suspend > 0)
            {
                s_pendingWake.Add(o);
                return;
            }
            if (o is Behaviour b)
                b.Activate();
            else if (o is GameObject go)
                ActivateTree(go);
        }

        static void FlushWake()
        {
            if (s_suspend > 0)
                return;
            Object[] list = s_pendingWake.ToArray();
            s_pendingWake.Clear();
            foreach (Object o in list)
                Wake(o);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components.ToArray())
                if (c is Behaviour b)
                    b.Activate();
            foreach (Transform child in go.transform.m_children.ToArray())
                ActivateTree(child.gameObject);
        }

        // OnDisable for what was enabled; coroutines stop with their object.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb);
                if (c is Behaviour b && b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    b.Send("OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void Destroy(Object o)
        {
            if (s_inFrame)
            {
                if (!s_pendingDestroy.Contains(o))
                    s_pendingDestroy.Add(o);
            }
            else
                DestroyNow(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.m_destroyed)
                return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                if (go.transform.m_parent != null)
                    go.transform.m_parent.m_children.Remove(go.transform);
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb);
                if (c is Behaviour b && b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    b.Send("OnDisable");
                }
                if (c is Behaviour a && a.m_awoken)
                    a.Send("OnDestroy");
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else
                o.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb);
                if (c is Behaviour b && b.m_awoken)
                    b.Send("OnDestroy");
                c.m_destroyed = true;
            }
            go.m_destroyed = true;
            s_objects.Remove(go);
            foreach (Transform child in go.transform.m_children.ToArray())
                DestroyTree(child.gameObject);
        }

        // Object.Instantiate: the copy gets the original's components and their serialized fields (references into
        // the copied hierarchy point at the copies); Awake/OnEnable run once it is complete.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            s_suspend++;
            GameObject root;
            try
            {
                root = CloneTree(original, map);
                root.m_name = original.m_name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component src && !(src is Transform))
                        CopyFields(src, pair.Value, map);
            }
            finally
            {
                s_suspend--;
            }
            FlushWake();
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_name);
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_components)
                if (!(c is Transform))
                {
                    Component copy = go.AddComponent(c.GetType());
                    if (c is Behaviour b)
                        ((Behaviour)copy).m_enabled = b.m_enabled;
                    map[c] = copy;
                }
            foreach (Transform child in src.transform.m_children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Game scripts: public fields (Unity's serialization); the stand-ins' own classes: all their fields.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(EngineHost).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A private field marked [SerializeField] on a game script is skipped here,
                    // though Unity's Instantiate copies it.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(own || f.IsPublic))
                        continue;
                    object value;
                    if (Copy(f.GetValue(src), map, 0, out value))
                        f.SetValue(dst, value);
                }
            }
        }

        static bool Copy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
                return true;
            if (value is Object uo)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped))
                    copy = mapped;
                return true;
            }
            // A value reached at depth 8 or more is not copied, so its field keeps the new
            // component's value and its array slot stays null; Unity's serializer allows nesting
            // to depth 10.
            if (depth > 7)
                return false;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array a = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (Copy(array.GetValue(i), map, depth + 1, out object e))
                        a.SetValue(e, i);
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Copy(item, map, depth + 1, out object e) ? e : null);
                copy = list;
                return true;
            }
            // Only public fields of such an object are copied, and a null field of such a type
            // stays null; Unity also copies its [SerializeField] private fields and turns a null
            // field of a serializable class into a new instance.
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Copy(f.GetValue(value), map, depth + 1, out object e))
                        f.SetValue(o, e);
                copy = o;
                return true;
            }
            return false;
        }
    }
}
