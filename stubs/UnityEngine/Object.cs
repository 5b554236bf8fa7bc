// Stand-in for the Unity engine: the base object with its name, end-of-frame destruction and Unity's null rules.
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            // The name is still returned after destruction, while Unity throws when the name of a
            // destroyed object is read.
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A destroyed object compares equal to null.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Queued; the object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                Engine.QueueDestroy(obj);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        readonly byte[] m_Bytes;

        public TextAsset(string text)
        {
            m_Text = text;
            m_Bytes = System.Text.Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] data)
        {
            m_Bytes = data;
            m_Text = System.Text.Encoding.UTF8.GetString(data);
            if (m_Text.Length > 0 && m_Text[0] == '\uFEFF')
                m_Text = m_Text.Substring(1);
        }

        public string text { get { return m_Text; } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
