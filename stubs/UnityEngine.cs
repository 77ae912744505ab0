// Stand-in for the Unity engine, which is not here and is not rebuilt: only the members that the
// game's scripts, the example and the tests call. There are no scenes, no rendering and no frame
// loop; whoever plays the engine's part calls Awake, Start and Update through SendMessage and sets
// Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        /// <summary>
        /// Takes effect at once, so the object compares equal to null from the next statement on,
        /// whereas Unity destroys it only after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull == bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The new component's Awake is not called here, unlike Unity, where AddComponent runs
        /// Awake at once. Callers send Awake themselves.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method of that name, private or public, on every component of this object.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A component without the method is skipped silently, unlike Unity, which by
                // default logs an error when no component receives the message.
                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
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

    public class Transform : Component
    {
        /// <summary>
        /// A plain field, so setting a parent's position leaves its children where they were,
        /// unlike Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        List<Transform> children = new List<Transform>();

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        // Turns the position by angle degrees about the axis through point, and the rotation with it.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        Numerics.Quaternion value;

        public static Quaternion identity
        {
            get { return new Quaternion { value = Numerics.Quaternion.Identity }; }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Numerics.Vector3 unit = Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z));
            return new Quaternion { value = Numerics.Quaternion.CreateFromAxisAngle(unit, angle * MathF.PI / 180) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { value = a.value * b.value };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q.value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume;
    }

    public class Material : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Saved values, kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A settable field here, whereas in Unity deltaTime is read-only and set by the engine
        /// each frame.
        /// </summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The scenes are not in the project, so loading one only says which was asked for.
    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            Debug.Log("Load scene " + index);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Load scene " + sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
