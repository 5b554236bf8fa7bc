// Stand-in for MiniJSON: Json.Serialize writes null, bools, strings, numbers, dictionaries and lists
// as JSON; any other object is written as its ToString() string.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            StringBuilder builder = new StringBuilder();
            WriteValue(builder, obj);
            return builder.ToString();
        }

        static void WriteValue(StringBuilder builder, object value)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is string)
            {
                WriteString(builder, (string)value);
            }
            else if (value is IDictionary)
            {
                IDictionary dict = (IDictionary)value;
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dict)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    WriteString(builder, entry.Key.ToString());
                    builder.Append(':');
                    WriteValue(builder, entry.Value);
                    first = false;
                }
                builder.Append('}');
            }
            else if (value is IList)
            {
                builder.Append('[');
                bool first = true;
                foreach (object item in (IList)value)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    WriteValue(builder, item);
                    first = false;
                }
                builder.Append(']');
            }
            else if (IsNumber(value))
            {
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                WriteString(builder, value.ToString());
            }
        }

        static bool IsNumber(object value)
        {
            if (value is float || value is double)
            {
                // NaN and infinities have no JSON form
                double d = Convert.ToDouble(value);
                // A non-finite value falls through to WriteValue's last branch and is written as a
                // quoted string, unlike MiniJSON, which writes it unquoted.
                return !double.IsNaN(d) && !double.IsInfinity(d);
            }
            return value is sbyte || value is byte || value is short || value is ushort || value is int
                || value is uint || value is long || value is ulong || value is decimal;
        }

        static void WriteString(StringBuilder builder, string s)
        {
            builder.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"':
                        builder.Append("\\\"");
                        break;
                    case '\\':
                        builder.Append("\\\\");
                        break;
                    case '\b':
                        builder.Append("\\b");
                        break;
                    case '\f':
                        builder.Append("\\f");
                        break;
                    case '\n':
                        builder.Append("\\n");
                        break;
                    case '\r':
                        builder.Append("\\r");
                        break;
                    case '\t':
                        builder.Append("\\t");
                        break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
