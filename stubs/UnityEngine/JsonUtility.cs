// Stand-in for Unity's UnityEngine.JsonUtility (plain C# replacement, not Unity): serialized fields to JSON,
// with the values of the asset JSON form (vectors and colours as arrays, enums by name or number).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            var stream = new MemoryStream();
            var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var writer = new Utf8JsonWriter(stream, options))
            {
                if (IsPlain(obj.GetType()))
                {
                    writer.WriteStartObject();
                    writer.WriteEndObject();
                }
                else
                {
                    WriteFields(writer, obj, 0);
                }
            }
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        }

        static void WriteFields(Utf8JsonWriter writer, object obj, int depth)
        {
            writer.WriteStartObject();
            foreach (var field in Serialization.GetSerializedFields(obj.GetType()))
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType, depth + 1);
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            switch (value)
            {
                case null:
                    if (type == typeof(string))
                    {
                        writer.WriteStringValue("");
                    }
                    else
                    {
                        writer.WriteNullValue();
                    }
                    return;
                case string s:
                    writer.WriteStringValue(s);
                    return;
                case bool b:
                    writer.WriteBooleanValue(b);
                    return;
                case char c:
                    writer.WriteStringValue(c.ToString());
                    return;
                case Enum e:
                    writer.WriteNumberValue(Convert.ToInt64(e, CultureInfo.InvariantCulture));
                    return;
                case float f:
                    WriteNumber(writer, f);
                    return;
                case double d:
                    WriteNumber(writer, d);
                    return;
                case decimal m:
                    writer.WriteNumberValue(m);
                    return;
                case ulong u:
                    writer.WriteNumberValue(u);
                    return;
                case Object o:
                    writer.WriteStartObject();
                    writer.WriteNumber("instanceID", o.GetInstanceID());
                    writer.WriteEndObject();
                    return;
                // Vectors, quaternions and colours are written here as number arrays, while
                // Unity's JsonUtility writes them as objects with named fields such as x, y, z or
                // r, g, b, a.
                case Vector2 v2:
                    WriteNumbers(writer, v2.x, v2.y);
                    return;
                case Vector3 v3:
                    WriteNumbers(writer, v3.x, v3.y, v3.z);
                    return;
                case Quaternion q:
                    WriteNumbers(writer, q.x, q.y, q.z, q.w);
                    return;
                case Color col:
                    WriteNumbers(writer, col.r, col.g, col.b, col.a);
                    return;
                case Rect r:
                    WriteNumbers(writer, r.x, r.y, r.width, r.height);
                    return;
                case LayerMask mask:
                    writer.WriteNumberValue(mask.value);
                    return;
                case IList list:
                    writer.WriteStartArray();
                    Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                    foreach (object item in list)
                    {
                        WriteValue(writer, item, element, depth);
                    }
                    writer.WriteEndArray();
                    return;
            }
            if (value.GetType().IsPrimitive)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (depth > MaxDepth)
            {
                writer.WriteNullValue();
            }
            else
            {
                WriteFields(writer, value, depth);
            }
        }

        static void WriteNumber(Utf8JsonWriter writer, double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d))
            {
                writer.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                writer.WriteNumberValue(d);
            }
        }

        static void WriteNumber(Utf8JsonWriter writer, float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f))
            {
                writer.WriteStringValue(f.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                writer.WriteNumberValue(f);
            }
        }

        static void WriteNumbers(Utf8JsonWriter writer, params float[] values)
        {
            writer.WriteStartArray();
            foreach (float f in values)
            {
                WriteNumber(writer, f);
            }
            writer.WriteEndArray();
        }
    }
}
