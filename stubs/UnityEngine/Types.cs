// Stand-in for the Unity engine's value types, attributes and plain components (no rendering,
// no physics).
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity rotation has w set to 1, but this struct holds no components at all, so
        /// identity here is only its default value.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
        }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>AddComponent adds the required component first where the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>A private field that Instantiate copies like a public one.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>No clips run here: Play records the clip asked for.</summary>
    public class Animation : Component
    {
        public string lastPlayed;
        /// <summary>
        /// This stub always returns true, whereas Unity returns false when the object has no clip
        /// of that name.
        /// </summary>
        public bool Play(string animation) { lastPlayed = animation; return true; }
    }

    public class AudioSource : Component { }

    public class TextAsset : Object
    {
        public TextAsset(string name) { this.name = name; }
    }
}
