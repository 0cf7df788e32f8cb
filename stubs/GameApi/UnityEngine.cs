// Stand-in for the game engine's scripting API (UnityEngine), which can't be had here:
// objects with instance ids, game objects with a transform and components, the camera,
// vectors and the game's time scale, only as far as the game mod uses them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }
    }

    public class Object
    {
        private static int lastId;
        private static readonly List<Object> live = new List<Object>();
        private readonly int id;

        public Object()
        {
            id = ++lastId;
            live.Add(this);
        }

        public int GetInstanceID() { return id; }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in live) if (o is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Vector3 up = new Vector3(0, 1, 0);
    }

    public class MonoBehaviour : Component
    {
    }

    public class Camera : Component
    {
        // The first camera in the scene is the main one: the stand-in scene has only the player's.
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }
}
