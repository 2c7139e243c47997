// A stand-in for the Unity engine, its UI and TextMesh Pro: only the members these scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only checks for null; the engine's operator also gives false for an object that was
        /// destroyed.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null;
    }

    public class GameObject : Object
    {
        private readonly List<Component> m_Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas the engine gives a plain Transform
            // to an object created this way.
            transform = new RectTransform { gameObject = this };
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike the engine, this calls no Awake and adds no components named by
            // RequireComponent, whose argument the stub ignores; OnEnable still runs through the
            // enabled setter.
            var component = new T { gameObject = this };
            m_Components.Add(component);
            if (component is Behaviour behaviour)
                behaviour.enabled = true;
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool m_Enabled;

        /// <summary>
        /// As the engine does, a change calls the component's own OnEnable or OnDisable, with
        /// enabled already changed.
        /// </summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                GetType().GetMethod(value ? "OnEnable" : "OnDisable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, pivot, offsetMin, offsetMax;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public class Shader : Object
    {
        /// <summary>
        /// As the engine has only the shaders it was built with, returns one only when a .shader
        /// file shipped beside the program declares the name, else null.
        /// </summary>
        public static Shader Find(string name)
        {
            var declaration = new Regex($"^\\s*Shader\\s+\"{Regex.Escape(name)}\"", RegexOptions.Multiline);
            return Directory.EnumerateFiles(AppContext.BaseDirectory, "*.shader", SearchOption.AllDirectories)
                .Any(file => declaration.IsMatch(File.ReadAllText(file))) ? new Shader { name = name } : null;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; }
    }

    public static class Debug
    {
        public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    public class ExecuteAlways : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        /// <summary>
        /// This material has a null shader, while the engine's default UI material uses a built-in
        /// UI shader.
        /// </summary>
        private static readonly Material s_DefaultMaterial = new Material(null);
        private Material m_Material;

        public Color color = new Color(1, 1, 1, 1);

        public Material defaultMaterial => s_DefaultMaterial;

        /// <summary>
        /// As in the engine, gives the default UI material while none is assigned.
        /// </summary>
        public Material material
        {
            get => m_Material ? m_Material : defaultMaterial;
            set => m_Material = value;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Color color;
    }
}

// The scripts import these namespaces and use nothing of them: one empty placeholder each.
namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
    }
}
