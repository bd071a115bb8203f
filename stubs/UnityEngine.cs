// Stand-in for the parts of Unity's API that src/ calls; play/ drives it in place of the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y;
        public static readonly Vector3 zero;
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step in this stub, unlike Unity, where deltaTime varies with each frame's
        /// length.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class LayerMask
    {
        static List<string> names = new();

        public static int GetMask(params string[] layers)
        {
            names.AddRange(layers.Except(names).ToList());
            return layers.Aggregate(0, (mask, layer) => mask | 1 << names.IndexOf(layer));
        }
    }

    public class Object
    {
        /// <summary>
        /// Only deactivates the object in this stub; Unity removes it at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.activeSelf = false;
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform = new();
        List<Component> components = new();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                // Finds only non-public methods, while Unity's SendMessage also calls public ones.
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector2(1f, 1f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Component
    {
        public int touching;
        /// <summary>
        /// Reads a mask set by hand, while Unity reports actual physics contacts.
        /// </summary>
        public bool IsTouchingLayers(int layerMask) => (touching & layerMask) != 0;
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();
        public float speed = 1f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue(object value)
    {
        public T Get<T>() => (T)value;
        public bool isPressed => value is float f && f >= 0.5f;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text;
    }
}
