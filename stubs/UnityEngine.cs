// Stand-in for the Unity engine, not the engine: only the members that src/ calls. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            foreach (var component in original.components)
                copy.Attach(component.Copy());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Log("Instantiate " + copy.name + " at " + position);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Log(name + (value ? " shown" : " hidden"));
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool destroyed;

        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // A copy with its own arrays, so two copies of a prefab never share one.
        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            for (var type = GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(copy) is Array array) field.SetValue(copy, array.Clone());
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Send(this, methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.Later(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Rotate(Vector3 eulers) => rotation.y += eulers.y;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true, isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Engine.step;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
    }

    // A box of the given size around its object's position.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size;
    }

    public class Collision
    {
        public Collider collider;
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
    }

    // Only a turn about the vertical axis, in degrees: all the rotation the scripts need.
    public struct Quaternion
    {
        public float y;

        public static Quaternion identity => new Quaternion();

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float s = (float)Math.Sin(q.y * Math.PI / 180), c = (float)Math.Cos(q.y * Math.PI / 180);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^([a-z0-9]|left|right|up|down|space|\[[0-9]\])$"))
                throw new ArgumentException("Input Key named: " + name + " is unknown");
            return held.Contains(name);
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Log("Quit");
            Engine.quit = true;
        }
    }

    // A blank placeholder: a clip with a name and no sound.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Engine.Log(name + " plays " + clip?.name);

        public void PlayOneShot(AudioClip clip) => Engine.Log(name + " plays once " + clip?.name);
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Engine.Log(name + " " + trigger);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;

        public string text
        {
            get => value;
            set { this.value = value; Engine.Log(name + " reads \"" + value + "\""); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
