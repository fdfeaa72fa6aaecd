// A plain stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/
// call. Each change that Unity would show on screen is printed as a line instead (see Debug.Log).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects add themselves to Engine's list when made, components hang off their GameObject's
    /// list, and property setters go through Debug.Change, which prints only when the value
    /// differs.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Removes the object at the end of the frame, with its children unless they were detached.</summary>
        public static void DestroyObject(Object obj)
        {
            // The cast throws for a Component, so only whole GameObjects can be destroyed here;
            // Unity's DestroyObject also removes a single component.
            Engine.doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSet;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Hiding an object ends the coroutines of its scripts.</summary>
        public void SetActive(bool value)
        {
            if (value != activeSelf || !activeSet) Debug.Log(name + (value ? " shown" : " hidden"));
            activeSet |= !Engine.quiet;
            activeSelf = value;
            if (!value) Engine.routines.RemoveAll(r => r.owner.gameObject == this && r.routine != null);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>This object's own components first, then its children's, in order.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Unity's GetComponentsInChildren leaves out inactive children by default, but this
            // stub also includes hidden ones.
            var found = gameObject.components.OfType<T>().ToList();
            foreach (var child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Finds the method by name and runs it at once up to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Resume(new Engine.Routine(this, methodName, (System.Collections.IEnumerator)Engine.Call(this, methodName)));
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName && r.routine != null);
        }

        /// <summary>Calls the method by name after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine(this, methodName, null) { wait = time });
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var angles = rotation.eulerAngles;
            rotation = Quaternion.Euler(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.parent = null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Keeps the Euler angles it is made from, in degrees, and Rotate adds to them: exact for turns about
    /// one axis, which is all the scripts do.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Unlike Unity, the angles are never wrapped into 0 to 360, so repeated turns keep
        /// growing.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }

        public override string ToString()
        {
            return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        bool kinematic;

        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                Debug.Change(ref kinematic, value, gameObject.name + " isKinematic " + value);
            }
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Debug.Log(gameObject.name + " plays");
        }

        public void Stop()
        {
            Debug.Log(gameObject.name + " stops");
        }
    }

    public static class AudioListener
    {
        static float level = 1;

        public static float volume
        {
            get { return level; }
            set
            {
                Debug.Change(ref level, value, "volume " + value);
            }
        }
    }

    public static class Time
    {
        static float scale = 1;

        public static float timeScale
        {
            get { return scale; }
            set
            {
                Debug.Change(ref scale, value, "timeScale " + value);
            }
        }

        /// <summary>
        /// This is a fixed 0.02 s scaled by timeScale; in Unity, deltaTime is the measured length
        /// of the frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime * scale; } }
    }

    /// <summary>Kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Debug.Log("saved " + key + " = " + value);
            values[key] = value;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // This stub only prints the address, while Unity opens it.
            Debug.Log("open " + url);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Debug.Log("gizmo line " + from + " to " + to + " " + color);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Debug.Log("gizmo sphere " + center + " radius " + radius + " " + color);
        }
    }

    /// <summary>The screen of this stand-in: one line each, behind the real seconds played.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            if (!Engine.quiet) Console.WriteLine("[{0,7:F2}] {1}", Engine.frames * Engine.frameTime, message);
        }

        /// <summary>Sets the field, printing the line when the value changes.</summary>
        internal static void Change<T>(ref T field, T value, string line)
        {
            if (!Equals(field, value)) Log(line);
            field = value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        bool unlocked = true;

        public bool interactable
        {
            get { return unlocked; }
            set
            {
                Debug.Change(ref unlocked, value, gameObject.name + (value ? " unlocked" : " locked"));
            }
        }
    }

    public class Image : Component
    {
        Color tint = Color.white;

        public Color color
        {
            get { return tint; }
            set
            {
                Debug.Change(ref tint, value, gameObject.name + " coloured " + value);
            }
        }
    }

    public class Text : Component
    {
        string shown = "";

        public string text
        {
            get { return shown; }
            set
            {
                Debug.Change(ref shown, value, gameObject.name + " " + value);
            }
        }
    }
}
