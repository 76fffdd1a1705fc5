// Stand-in for the Unity engine, its UI and TextMeshPro.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class ScriptableObject
    {
    }

    public class Texture2D
    {
    }

    public class TextAsset
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();

        public GameObject() => transform = AddComponent<Transform>();
        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Searches only this GameObject's own components, since the stub has no child objects;
        /// Unity's GetComponentInChildren also searches the children.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Light : Component
    {
        public float range, spotAngle;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => this * (1f / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        const float Deg = MathF.PI / 180f;
        Rotation value;
        Quaternion(Rotation value) => this.value = value;
        public static Quaternion identity => new Quaternion(Rotation.Identity);
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(Rotation.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
        public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.normalized.y) / Deg, MathF.Atan2(forward.x, forward.z) / Deg, 0f);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Rotation turned = rotation.value * new Rotation(point.x, point.y, point.z, 0f) * Rotation.Conjugate(rotation.value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0f, 0f, 1f), right = this * new Vector3(1f, 0f, 0f), up = this * new Vector3(0f, 1f, 0f);
                return new Vector3(Degrees(-MathF.Asin(Math.Clamp(forward.y, -1f, 1f))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
            }
        }

        static float Degrees(float radians) => (radians / Deg % 360f + 360f) % 360f;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static bool[] mouseButtons = new bool[3];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetMouseButton(int button) => mouseButtons[button];
        /// <summary>
        /// An unknown axis name gives 0 here, while Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting in this stub, while Unity's Quit also shuts the player down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        /// <summary>
        /// Always false in this stub, while Unity returns true when the pointer is over a UI
        /// object.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ValueControl<T> : MonoBehaviour where T : IEquatable<T>
    {
        T shown;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        public T value
        {
            get => shown;
            // Stores the value without clamping, unlike Unity's Slider, which clamps it to its
            // minimum and maximum.
            set
            {
                if (!value.Equals(shown))
                {
                    shown = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : ValueControl<float>
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TMP_Dropdown : ValueControl<int>
    {
        public List<OptionData> options = new List<OptionData>();

        /// <summary>
        /// Empty in this stub, while TextMeshPro's version redraws the caption for the current
        /// value.
        /// </summary>
        public void RefreshShownValue()
        {
        }

        public class OptionData
        {
            public OptionData(string text) => this.text = text;
            public string text;
        }
    }
}
