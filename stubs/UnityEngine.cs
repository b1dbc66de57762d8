// A plain stand-in for the Unity engine, which can't run here: only the members that src/ and example/
// call. Game time moves in Time.Run, with no real waiting; what a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            // Only adds to the new parent's list: the child stays listed under any earlier parent
            // and a null parent throws, while Unity moves the child and takes null as the scene
            // root.
            parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf { get; private set; }
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                activeSelf = value;
                Debug.Log(name + (value ? " shown" : " hidden"));
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // A new behaviour's Start is called by the engine once its scene is built.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Only Start is queued here, and it runs even on an inactive object; Unity also
                // calls Awake and OnEnable at once and holds Start until the object is active.
                Time.wait(0f, () => behaviour.call("Start"));
            }
            return component;
        }

        // Calls the method on each behaviour that has it with no parameter or with one that takes value.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, MonoBehaviour.methods);
                ParameterInfo[] parameters = method?.GetParameters();
                if (parameters != null && (parameters.Length == 0 || parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value)))
                {
                    method.Invoke(behaviour, parameters.Length == 0 ? null : new[] { value });
                    received = true;
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal object call(string methodName)
        {
            return GetType().GetMethod(methodName, methods)?.Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Time.wait(time, () => call(methodName));
        }

        public void StartCoroutine(string methodName)
        {
            step((IEnumerator)call(methodName));
        }

        static void step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes at the same game time, where
                // Unity waits for the next frame.
                Time.wait(routine.Current is WaitForSeconds wait ? wait.seconds : 0f, () => step(routine));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time;
        internal static List<(float at, Action run)> waiting = new List<(float at, Action run)>();

        internal static void wait(float seconds, Action run)
        {
            waiting.Add((time + seconds, run));
        }

        // Runs what waits in time order, loading a scene at the end of the step that asked for it,
        // until nothing waits or the given seconds have passed.
        public static void Run(float seconds = float.PositiveInfinity)
        {
            float end = time + seconds;
            Application.loadAsked();
            while (waiting.Count > 0)
            {
                var next = waiting.OrderBy(w => w.at).First();
                if (next.at > end)
                {
                    time = end;
                    break;
                }
                waiting.Remove(next);
                time = next.at;
                next.run();
                Application.loadAsked();
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!AudioListener.pause)
            {
                Debug.Log(clip.name + " played");
            }
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // The build's scenes, by build index: each builds its scene when it is loaded.
        public static Action[] scenes;
        public static int loadedLevel = -1;
        public static bool hasQuit;
        static int asked = -1;

        public static void LoadLevel(int index)
        {
            asked = index;
        }

        internal static void loadAsked()
        {
            if (asked >= 0)
            {
                loadedLevel = asked;
                asked = -1;
                Time.waiting.Clear();
                Debug.Log("scene " + loadedLevel + " loaded");
                scenes[loadedLevel]();
            }
        }

        public static void Quit()
        {
            hasQuit = true;
            Debug.Log("quit");
        }

        public static void OpenURL(string url)
        {
            Debug.Log("open " + url);
        }
    }

    // Values are kept in playerprefs.txt in the working folder, one key=value a line.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";

        static Dictionary<string, int> read()
        {
            var values = new Dictionary<string, int>();
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2 && int.TryParse(pair[1], out int value))
                {
                    values[pair[0].Trim()] = value;
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Each call rewrites the file at once, while Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var values = read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;
        public string text { get { return value; } set { this.value = value; Debug.Log(name + " text " + value); } }
    }

    public class Image : Component
    {
        Sprite value;
        public Sprite sprite { get { return value; } set { this.value = value; Debug.Log(name + " sprite " + value.name); } }
    }

    public class Button : Component
    {
        /// <summary>
        /// Starts false in this stub, while Unity's Button starts interactable.
        /// </summary>
        bool value;
        public bool interactable { get { return value; } set { this.value = value; Debug.Log(name + " interactable " + value); } }
    }
}

namespace UnityEngine.Advertisements
{
}
