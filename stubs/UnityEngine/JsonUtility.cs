// Stand-in for Unity's UnityEngine.JsonUtility, with Unity's rules: the fields written and read are the public and
// [SerializeField] instance fields (not static, const, readonly or [NonSerialized]) of primitive, string, enum (as int),
// [Serializable] class/struct, T[] and List<T> types; other fields are skipped. The JSON itself is done by LitJson.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null)
                return "";
            JsonWriter writer = new JsonWriter();
            WriteObject(writer, obj);
            return writer.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            JsonData data;
            try
            {
                data = JsonMapper.ToObject(json);
            }
            catch (Exception e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            // The target type is not checked, so a type deriving from Object is created with
            // Activator here, whereas Unity's FromJson throws an ArgumentException for
            // MonoBehaviour and ScriptableObject types.
            return (T)ReadObject(data, typeof(T), null);
        }

        // Base class fields first, as Unity writes them
        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                List<FieldInfo> own = new List<FieldInfo>();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                        continue;
                    if (!IsSerializableType(f.FieldType))
                        continue;
                    own.Add(f);
                }
                fields.InsertRange(0, own);
            }
            return fields;
        }

        private static bool IsCollection(Type type)
        {
            return type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        private static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        private static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum)
                return type != typeof(IntPtr) && type != typeof(UIntPtr);
            if (IsCollection(type))
            {
                Type element = ElementType(type);
                // Unity does not write nested collections
                return (type.IsArray ? type.GetArrayRank() == 1 : true) && !IsCollection(element) && IsSerializableType(element);
            }
            // Engine objects are references, not data; .NET's own types (DateTime, decimal, Dictionary...) are not written either
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericType || (type.Namespace != null && type.Namespace.StartsWith("System")))
                return false;
            return type.IsSerializable && (type.IsClass || type.IsValueType);
        }

        private static void WriteObject(JsonWriter writer, object obj)
        {
            writer.WriteObjectStart();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                writer.WritePropertyName(f.Name);
                WriteValue(writer, f.FieldType, f.GetValue(obj));
            }
            writer.WriteObjectEnd();
        }

        private static void WriteValue(JsonWriter writer, Type type, object value)
        {
            if (type == typeof(string))
                writer.Write((string)value ?? "");
            else if (type == typeof(bool))
                writer.Write((bool)value);
            else if (type.IsEnum)
                writer.Write(Convert.ToInt64(value));
            else if (type == typeof(float))
                writer.Write(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            else if (type == typeof(double))
                writer.Write((double)value);
            else if (type == typeof(ulong))
                writer.Write((ulong)value);
            else if (type == typeof(char))
                writer.Write((int)(char)value);
            else if (type.IsPrimitive)
                writer.Write(Convert.ToInt64(value));
            else if (IsCollection(type))
            {
                writer.WriteArrayStart();
                if (value != null)
                {
                    Type element = ElementType(type);
                    foreach (object item in (IEnumerable)value)
                        WriteValue(writer, element, item);
                }
                writer.WriteArrayEnd();
            }
            else
            {
                // A null nested object is written with its default values, as Unity does
                WriteObject(writer, value ?? Activator.CreateInstance(type));
            }
        }

        private static object ReadObject(JsonData data, Type type, object target)
        {
            if (!data.IsObject)
                throw new ArgumentException("JSON must represent an object type.");
            object obj = target ?? Activator.CreateInstance(type, true);
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (!data.Keys.Contains(f.Name))
                    continue;
                f.SetValue(obj, ReadValue(data[f.Name], f.FieldType, f.GetValue(obj)));
            }
            return obj;
        }

        private static object ReadValue(JsonData data, Type type, object current)
        {
            if (type == typeof(string))
                return data == null ? "" : data.IsString ? (string)data : data.ToString();
            if (data == null)
                return current;
            if (type == typeof(bool))
                return data.IsBoolean ? (bool)data : Convert.ToDouble(Number(data)) != 0;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(Number(data)));
            if (type.IsPrimitive)
                return Convert.ChangeType(Number(data), type, CultureInfo.InvariantCulture);
            if (IsCollection(type))
            {
                Type element = ElementType(type);
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                for (int i = 0; i < data.Count; i++)
                    list.Add(ReadValue(data[i], element, null));
                if (!type.IsArray)
                    return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return ReadObject(data, type, current);
        }

        private static object Number(JsonData data)
        {
            if (data.IsInt)
                return (int)data;
            if (data.IsLong)
                return (long)data;
            if (data.IsDouble)
                return (double)data;
            if (data.IsBoolean)
                return (bool)data ? 1 : 0;
            return double.Parse((string)data, CultureInfo.InvariantCulture);
        }
    }
}
