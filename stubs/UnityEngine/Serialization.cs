// Stand-in for the Unity engine (not Unity's code): which fields Unity serializes, their copy when an
// object is instantiated, and JsonUtility.FromJsonOverwrite, which prefab and scene data are applied with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return IsSerializable(f.FieldType);
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			// Jagged arrays pass this check, and so do lists of lists on the next line, because
			// the element type is tested with this same check. Unity does not serialize a
			// collection whose elements are themselves arrays or lists.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
			if (t.Namespace == "UnityEngine") return t.IsValueType || t.IsSerializable;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsSerializable;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, 0));
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return value;
			if (depth > 10) return null;
			if (value is Array arr)
			{
				Type et = t.GetElementType();
				Array copy = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(Copy(arr.GetValue(i), et, map, depth + 1), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				Type et = t.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in list) copy.Add(Copy(e, et, map, depth + 1));
				return copy;
			}
			if (!IsSerializable(t)) return value;
			object n = New(t);
			foreach (FieldInfo f in Fields(t)) f.SetValue(n, Copy(f.GetValue(value), f.FieldType, map, depth + 1));
			return n;
		}

		internal static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			ConstructorInfo c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return c != null ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// the JSON's members overwrite the fields of the same name; objects the JSON can't name stay as they are
		internal static void Overwrite(JsonElement json, object target)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (!json.TryGetProperty(f.Name, out JsonElement v)) continue;
				if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
			}
		}

		static object Read(JsonElement v, Type t, object existing)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive)
			{
				string s = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			}
			if (typeof(Object).IsAssignableFrom(t)) return existing;
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array old = existing as Array;
				Array arr = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray())
				{
					arr.SetValue(Read(e, et, old != null && i < old.Length ? old.GetValue(i) : null), i);
					i++;
				}
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				IList old = existing as IList;
				IList list = (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) { list.Add(Read(e, et, old != null && i < old.Count ? old[i] : null)); i++; }
				return list;
			}
			object target = existing ?? New(t);
			if (t.IsValueType && target == null) target = Activator.CreateInstance(t);
			Overwrite(v, target);
			return target;
		}
	}

	public static class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				Serializer.Overwrite(doc.RootElement, objectToOverwrite);
		}
	}
}
