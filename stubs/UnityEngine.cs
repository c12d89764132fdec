// Stand-in for the Unity engine (UnityEngine): a plain replacement that lets the game's scripts run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// In Unity a destroyed object also tests false. Here only a null reference does, so
        /// destroyed objects still test true.
        /// </summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null); }

        /// <summary>Copies the object with its children and components; references into the original point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity names the copy after the original with "(Clone)" appended. Here the name is
            // copied unchanged, so lookups by the original name also match copies.
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
                map[c.gameObject] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            }
            foreach (var pair in map)
            {
                for (Type t = pair.Key.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                    }
                }
                if (pair.Value is Component c)
                    c.state = 0;
            }
            GameObject copy = (GameObject)map[root];
            copy.transform.parent = null;
            GameObject.Activate(copy);
            return (T)map[original];
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string)
                return value;
            if (map.TryGetValue(value, out object copy))
                return copy;
            if (value is Events.UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(Map(item, map));
                return result;
            }
            return value;
        }

        /// <summary>Destroys a GameObject at once: it leaves its parent and OnDestroy runs on its started components.</summary>
        public static void Destroy(Object obj)
        {
            // Unity defers destruction to the end of the frame and also accepts components. Here
            // it is immediate, and any non-GameObject argument fails the cast.
            GameObject go = (GameObject)obj;
            go.transform.SetParent(null);
            foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
                if (c.state > 0)
                    c.Call("OnDestroy");
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Activate(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Activate(this);
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children.ToList())
                    list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        /// <summary>Awake, then Start, of each component that stands for the first time on an object active in the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            // In Unity, Start waits until just before the object's first frame update. Here it
            // runs at once, inside AddComponent, SetActive or Instantiate.
            MonoBehaviour[] list = go.GetComponentsInChildren<MonoBehaviour>(false);
            foreach (int step in new[] { 1, 2 })
                foreach (MonoBehaviour c in list)
                    if (c.state == step - 1 && c.gameObject.activeInHierarchy)
                    {
                        c.state = step;
                        c.Call(step == 1 ? "Awake" : "Start");
                    }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal int state;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Runs the most derived method of that name, as the engine finds it.</summary>
        internal void Call(string method)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine; this one returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
    }

    /// <summary>The frame loop: resumes each coroutine when the WWW that it waits on is done.</summary>
    public static class Engine
    {
        private static List<IEnumerator> waiting = new List<IEnumerator>();

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add(routine);
        }

        /// <summary>Runs frames until no coroutine waits.</summary>
        public static void RunFrames()
        {
            while (waiting.Count > 0)
            {
                Thread.Sleep(5);
                foreach (IEnumerator routine in waiting.ToList())
                    if (!(routine.Current is WWW www) || www.isDone)
                    {
                        waiting.Remove(routine);
                        Resume(routine);
                    }
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Font : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        private byte[] data;
        public Texture2D(int width, int height) { }
        /// <summary>
        /// Unity's LoadImage decodes PNG or JPG data, resizes the texture and returns false for bad
        /// data. This one only keeps the bytes and always returns true, and EncodeToPNG hands them
        /// back unchanged.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
        public byte[] EncodeToPNG() { return data; }
    }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? (string)v : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) ? (float)v : 0f; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity's Debug.Log writes to the Unity console and log; here it goes to standard error.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class WWWForm
    {
        internal MultipartFormDataContent content = new MultipartFormDataContent();
        public void AddField(string fieldName, string value) { content.Add(new StringContent(value ?? ""), fieldName); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { content.Add(new ByteArrayContent(contents), fieldName, fileName); }
    }

    /// <summary>An HTTP request through HttpClient: POST of a form, or GET with headers.</summary>
    public class WWW
    {
        private static readonly HttpClient http = new HttpClient();
        private Task task;
        public string text;
        public string error;

        public WWW(string url, WWWForm form)
        {
            Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = form.content });
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
                request.Content = new ByteArrayContent(postData);
            foreach (var h in headers)
                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Send(request);
        }

        public bool isDone { get { return task.IsCompleted; } }

        private void Send(HttpRequestMessage request)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await http.SendAsync(request);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        private Action calls;
        public void AddListener(Action call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private Action<T0> calls;
        public void AddListener(Action<T0> call) { calls += call; }
        public void Invoke(T0 arg) { calls?.Invoke(arg); }
    }
}
