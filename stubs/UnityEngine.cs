// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Audio), which cannot run
// here: only the members that src/, example/ and tests/ call, doing what Unity does with them.
// What no screen shows here (a URL opened, a quit, a Debug.Log) is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the named method, private ones too, on each MonoBehaviour of this object, with the
        /// value when the method takes one; as Unity does, says so when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    continue;
                }
                received = true;
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last played, for the host to show.</summary>
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, so the values survive a restart as Unity's do.
    /// An int and a float of one name are two keys, and an absent key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] pair = line.Split('\t');
                        values[pair[0]] = pair[1];
                    }
                }
            }
            return values;
        }

        // The scripts set every value each frame: the file is written only when one changes.
        static void Set(string key, string value)
        {
            string old;
            if (Values().TryGetValue(key, out old) && old == value)
            {
                return;
            }
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static int GetInt(string key)
        {
            string value;
            return Values().TryGetValue("int " + key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set("int " + key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            string value;
            return Values().TryGetValue("float " + key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static void SetFloat(string key, float value)
        {
            Set("float " + key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey("int " + key) || Values().ContainsKey("float " + key);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>Set by LoadLevel; the host builds loadedLevel's scene after the frame, and clears it.</summary>
        public static bool isLoadingLevel;
        public static event Action quitting;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            isLoadingLevel = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public enum KeyCode
    {
        Q,
        X,
        Z
    }

    public static class Input
    {
        /// <summary>The key that the host holds down for the frame it runs next.</summary>
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Debug.Log " + message);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
