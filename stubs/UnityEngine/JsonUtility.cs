// Part of a stand-in for the Unity engine (not the real engine): JsonUtility, following Unity's serialization rules.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Only ToJson(object) and FromJsonOverwrite exist in this stub, whereas Unity's JsonUtility
    /// also offers FromJson&lt;T&gt;(string), FromJson(string, Type) and a ToJson(object, bool)
    /// overload that can pretty-print.
    /// </summary>
    public static class JsonUtility
    {
        const int MaxDepth = 10; // Unity's serialization depth limit (guards against cycles)
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly ConcurrentDictionary<Type, FieldInfo[]> FieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();

        // ---------- public API ----------

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var buffer = new ArrayBufferWriter<byte>();
            using (var writer = new Utf8JsonWriter(buffer, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(writer, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            ReadObject(Parse(json), objectToOverwrite, objectToOverwrite.GetType(), 0);
        }

        // ---------- which fields and types are serialized ----------

        static bool IsLeaf(Type t) =>
            t == typeof(string) || t.IsEnum || (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr));

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        // A [Serializable] user class/struct written as a nested object.
        static bool IsObjectType(Type t) =>
            !IsLeaf(t) && !t.IsArray && !t.IsAbstract && !t.IsGenericType && !t.IsPointer && !t.IsByRef && !t.IsByRefLike
            && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.", StringComparison.Ordinal);

        static bool IsElementType(Type t) => IsLeaf(t) || IsObjectType(t);

        static bool IsFieldType(Type t) =>
            IsElementType(t) || ((t.IsSZArray || IsList(t)) && IsElementType(ElementType(t)));

        // Fields that open a new nesting level (skipped once the depth limit is reached).
        static bool NeedsDepth(Type t) => IsObjectType(t) || ((t.IsArray || IsList(t)) && IsObjectType(ElementType(t)));

        // Serialized fields, base classes first; stops below UnityEngine.Object.
        static FieldInfo[] Fields(Type type) => FieldCache.GetOrAdd(type, t =>
        {
            var chain = new List<Type>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType) && c != typeof(Object); c = c.BaseType)
                chain.Insert(0, c);
            var result = new List<FieldInfo>();
            foreach (Type c in chain)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsFieldType(f.FieldType))
                        result.Add(f);
            return result.ToArray();
        });

        static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---------- writing ----------

        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(type))
            {
                if (depth >= MaxDepth && NeedsDepth(f.FieldType)) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) WriteReal(w, ((float)v).ToString("R", Inv));
            else if (t == typeof(double)) WriteReal(w, ((double)v).ToString("R", Inv));
            else if (v is char c) w.WriteNumberValue(c);
            else if (t.IsEnum) w.WriteRawValue(((IFormattable)Convert.ChangeType(v, Enum.GetUnderlyingType(t))).ToString(null, Inv));
            else if (t.IsPrimitive) w.WriteRawValue(((IFormattable)v).ToString(null, Inv));
            else if (t.IsArray || IsList(t))
            {
                Type e = ElementType(t);
                w.WriteStartArray();
                if (v != null) foreach (object item in (IList)v) WriteValue(w, item, e, depth);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Create(t), t, depth + 1); // a null object is written as a default instance
        }

        static void WriteReal(Utf8JsonWriter w, string s)
        {
            if (s == "NaN" || s.EndsWith("Infinity", StringComparison.Ordinal)) w.WriteStringValue(s);
            else w.WriteRawValue(s.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 ? s + ".0" : s);
        }

        // ---------- reading ----------

        static JsonObject Parse(string json)
        {
            try
            {
                JsonNode node = JsonNode.Parse(json, null,
                    new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
                return node as JsonObject ?? throw new ArgumentException("JSON must represent an object type.");
            }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        static void ReadObject(JsonObject json, object target, Type type, int depth)
        {
            foreach (FieldInfo f in Fields(type))
            {
                if (depth >= MaxDepth && NeedsDepth(f.FieldType)) continue;
                if (!json.TryGetPropertyValue(f.Name, out JsonNode node) || node == null) continue; // absent: keep as is
                if (TryRead(node, f.FieldType, f.GetValue(target), depth, out object value)) f.SetValue(target, value);
            }
        }

        static bool TryRead(JsonNode node, Type t, object existing, int depth, out object value)
        {
            value = existing;
            if (node is JsonObject o && IsObjectType(t))
            {
                value = existing ?? Create(t); // structs arrive as a boxed copy, which is stored back by the caller
                ReadObject(o, value, t, depth + 1);
                return true;
            }
            if (node is JsonArray a && (t.IsArray || IsList(t)))
            {
                Type e = ElementType(t);
                IList list = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < a.Count; i++)
                {
                    object fresh = IsObjectType(e) ? Create(e) : e == typeof(string) ? "" : e.IsValueType ? Activator.CreateInstance(e) : null;
                    TryRead(a[i], e, fresh, depth, out object item);
                    if (t.IsArray) list[i] = item; else list.Add(item);
                }
                value = list;
                return true;
            }
            return node is JsonValue v && IsLeaf(t) && TryReadLeaf(v, t, out value);
        }

        static bool TryReadLeaf(JsonValue v, Type t, out object value)
        {
            value = null;
            JsonValueKind kind = v.GetValueKind();
            string text = kind == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
            if (t == typeof(string)) { value = text; return true; }
            if (t == typeof(bool))
            {
                value = kind == JsonValueKind.True || (kind != JsonValueKind.False
                    && (bool.TryParse(text, out bool b) ? b : double.TryParse(text, NumberStyles.Float, Inv, out double n) && n != 0));
                return true;
            }
            if (t == typeof(float))
            {
                bool ok = float.TryParse(text, NumberStyles.Float, Inv, out float f);
                value = f;
                return ok;
            }
            if (t == typeof(double))
            {
                bool ok = double.TryParse(text, NumberStyles.Float, Inv, out double d);
                value = d;
                return ok;
            }
            // integer types, char and enums
            ulong bits;
            if (long.TryParse(text, NumberStyles.Integer, Inv, out long l)) bits = unchecked((ulong)l);
            else if (ulong.TryParse(text, NumberStyles.Integer, Inv, out ulong ul)) bits = ul;
            else if (double.TryParse(text, NumberStyles.Float, Inv, out double d)) bits = unchecked((ulong)(long)d);
            else if (t.IsEnum && Enum.TryParse(t, text, true, out object named)) { value = named; return true; }
            else if (t == typeof(char) && text.Length == 1) { value = text[0]; return true; }
            else return false;
            Type u = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
            object integer;
            switch (Type.GetTypeCode(u))
            {
                case TypeCode.SByte: integer = unchecked((sbyte)bits); break;
                case TypeCode.Byte: integer = unchecked((byte)bits); break;
                case TypeCode.Int16: integer = unchecked((short)bits); break;
                case TypeCode.UInt16: integer = unchecked((ushort)bits); break;
                case TypeCode.Char: integer = unchecked((char)bits); break;
                case TypeCode.Int32: integer = unchecked((int)bits); break;
                case TypeCode.UInt32: integer = unchecked((uint)bits); break;
                case TypeCode.Int64: integer = unchecked((long)bits); break;
                case TypeCode.UInt64: integer = bits; break;
                default: return false;
            }
            value = t.IsEnum ? Enum.ToObject(t, integer) : integer;
            return true;
        }
    }
}
