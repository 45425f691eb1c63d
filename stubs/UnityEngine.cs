// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts
// and the host in example/ call. No renderer or physics engine; the host moves the stones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string menuName;
        public string fileName;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Object
    {
        public string name;

        // Takes a game object out of the running scene.
        public static void Destroy(Object obj)
        {
            SceneManager.objects.Remove(obj as GameObject);
        }

        // Copies a prefab, with its components and their values, into the running scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            foreach (Component component in original.GetComponents<Component>())
            {
                copy.Add(component.Copy());
            }
            SceneManager.objects.Add(copy);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The stand-in has no hierarchy: the object itself is where the engine looks first.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
    }

    public class ParticleSystem : Component
    {
        // Set by Play; the host clears it once it has shown the burst.
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    // An orthographic camera: orthographicSize is half the view's height in world units.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 480;
        public int pixelHeight = 800;

        public static Camera main => SceneManager.objects.Find(go => go.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (screen.x - pixelWidth / 2f) * unitsPerPixel,
                center.y + (screen.y - pixelHeight / 2f) * unitsPerPixel, center.z + screen.z);
        }
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // The touches of this frame, set by the host.
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Keeps ints in a plain file of "key=value" lines, so that a later run reads them.
    public static class PlayerPrefs
    {
        private static string file = "playerprefs.txt";
        private static Dictionary<string, int> values;

        // Setting the file reads it again on the next access.
        public static string savePath
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        // The file is read once; the scripts read and write the count every frame.
        private static Dictionary<string, int> Load()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] pair = line.Split('=');
                        values[pair[0]] = int.Parse(pair[1]);
                    }
                }
            }
            return values;
        }

        // A missing key reads 0.
        public static int GetInt(string key)
        {
            Load().TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            if (Load().TryGetValue(key, out int old) && old == value)
            {
                return;
            }
            values[key] = value;
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
