// Stand-in for the Unity engine (not rebuilt): which fields the engine serializes, their empty defaults and their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Fields of game types count as the engine's: public or [SerializeField], not [NonSerialized], of a serializable type.
    /// Fields declared in the stand-ins are all copied (mark run-time state [NonSerialized] to keep it out).
    /// </summary>
    internal static class Serializer
    {
        static readonly Assembly _engine = typeof(Object).Assembly;
        static readonly Dictionary<(Type, bool), FieldInfo[]> _fields = new Dictionary<(Type, bool), FieldInfo[]>();
        static readonly Dictionary<Type, bool> _hasReferences = new Dictionary<Type, bool>();

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // Any generic type other than List<T> counts as not serializable in this stub, unlike
            // current Unity, which also serializes fields of a generic [Serializable] class or
            // struct such as a Pair<int, string>.
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            return !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The serialized fields (all = copy everything the stand-ins declare too).</summary>
        internal static FieldInfo[] Fields(Type type, bool all)
        {
            if (_fields.TryGetValue((type, all), out FieldInfo[] result))
                return result;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(MonoBehaviour)
                && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || t.GetEvent(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                        continue;
                    if (all && t.Assembly == _engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && IsSerializable(f.FieldType))
                        list.Add(f);
                }
            result = list.ToArray();
            _fields[(type, all)] = result;
            return result;
        }

        /// <summary>Null strings, arrays, lists, curves and serializable class fields become empty ones, as after loading.</summary>
        internal static void InitFields(object o, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType(), false))
                if (!f.FieldType.IsValueType && f.GetValue(o) == null)
                    f.SetValue(o, Empty(f.FieldType, depth));
        }

        /// <summary>What the engine loads for a missing value of the type (null for engine object references).</summary>
        internal static object Empty(Type t, int depth)
        {
            if (typeof(Object).IsAssignableFrom(t) || depth > 7)
                return null;
            if (t == typeof(string))
                return "";
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            object value = New(t);
            if (!t.IsGenericType)
                InitFields(value, depth + 1);
            return value;
        }

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true)
            : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>Whether a value type holds references (then its copy goes field by field).</summary>
        static bool HasReferences(Type t)
        {
            if (_hasReferences.TryGetValue(t, out bool result))
                return result;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasReferences(f.FieldType)))
                    result = true;
            return _hasReferences[t] = result;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true))
                f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        /// <summary>A deep copy of serialized data; engine object references into the copied hierarchy are pointed at the copies.</summary>
        internal static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && !HasReferences(t))
                return v;
            if (v is Delegate d)
                return d.Target is Object target && map.TryGetValue(target, out Object nt) && d.GetInvocationList().Length == 1
                    ? Delegate.CreateDelegate(t, nt, d.Method)
                    : v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Copy(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    list.Add(Copy(item, map));
                return list;
            }
            if (v is IDictionary dict && t.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict)
                    copy[e.Key] = Copy(e.Value, map);
                return copy;
            }
            if (t.IsValueType || IsSerializable(t) || t.Assembly == _engine)
            {
                object copy = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : New(t);
                foreach (FieldInfo f in t.IsValueType ? t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : Fields(t, true))
                    f.SetValue(copy, Copy(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }
}
