// Stand-in for the Unity engine: vectors, colours, key codes and the inspector's attributes.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public static Vector2 zero = new Vector2(0, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public static Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            // Equality here is exact on each coordinate, whereas Unity's Vector3 == treats vectors
            // a tiny distance apart as equal.
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return (x, y, z).GetHashCode();
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This Quaternion holds no values at all, while Unity's identity is the rotation with w
        /// equal to one.
        /// </summary>
        public static Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum FontStyle
    {
        Normal,
        Italic
    }

    public enum KeyCode
    {
        Backspace,
        Return,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        F
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : System.Attribute
    {
    }
}

namespace UnityEngine.Assertions
{
    // Named by DialogueDisplayer's usings; none of its members is called.
    public static class Assert
    {
    }
}
