using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The extension methods that the game's parts call.
public static class ClassExtension
{
	public static bool IsEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
	}

	public static string IsEmpty(this string s, string defaultStr)
	{
		return string.IsNullOrEmpty(s) ? defaultStr : s;
	}

	public static T ToEnum<T>(this int value) where T : struct, Enum
	{
		return (T)Enum.ToObject(typeof(T), value);
	}

	public static T ToEnum<T>(this string value) where T : struct, Enum
	{
		return Enum.Parse<T>(value, true);
	}

	// The value of the field named s on obj.
	public static T ToField<T>(this string s, object obj)
	{
		FieldInfo field = obj.GetType().GetField(s);
		return (field == null) ? default(T) : (T)field.GetValue(obj);
	}

	public static string TryAddExtension(this string s, string ext)
	{
		return s.EndsWith("." + ext) ? s : (s + "." + ext);
	}

	// The angle wrapped into 0 to 360.
	public static float ClampAngle(this float angle)
	{
		angle %= 360f;
		return (angle < 0f) ? (angle + 360f) : angle;
	}

	public static void Set<TKey, TValue>(this Dictionary<TKey, TValue> dict, Dictionary<TKey, TValue> from)
	{
		dict.Clear();
		foreach (KeyValuePair<TKey, TValue> pair in from)
		{
			dict[pair.Key] = pair.Value;
		}
	}

	public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue fallback = default(TValue))
	{
		return dict.TryGetValue(key, out TValue value) ? value : fallback;
	}

	public static TValue FirstItem<TKey, TValue>(this Dictionary<TKey, TValue> dict)
	{
		foreach (TValue value in dict.Values)
		{
			return value;
		}
		return default(TValue);
	}

	// The item after item, the first after the last or when item is not in the list.
	public static T NextItem<T>(this IList<T> list, T item)
	{
		if (list.Count == 0)
		{
			return default(T);
		}
		return list[(list.IndexOf(item) + 1) % list.Count];
	}

	public static T Clamp<T>(this IList<T> list, int index)
	{
		return list[(index < 0) ? 0 : ((index >= list.Count) ? (list.Count - 1) : index)];
	}

	// Makes the first child holding a T (or the child of that name) inactive, left in the layout,
	// as the mold its rows are copied from.
	public static T CreateMold<T>(this Component layout, string name = null) where T : Component
	{
		foreach (Transform child in layout.transform)
		{
			T t = child.GetComponent<T>();
			if (t != null && (name == null || child.name == name))
			{
				child.gameObject.SetActive(false);
				return t;
			}
		}
		return null;
	}

	public static void DestroyChildren(this Component c, bool destroyInactive = false, bool immediate = true)
	{
		foreach (Transform child in c.transform)
		{
			if (destroyInactive || child.gameObject.activeSelf)
			{
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}
		}
	}

	// There is no layout engine here, so there is nothing to rebuild.
	public static void RebuildLayout(this Component c, bool recursive = false)
	{
	}

	public static T RandomItem<T>(this IList<T> list)
	{
		return list[Rand.rnd(list.Count)];
	}

	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Rand.rnd(i + 1);
			T t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}

	// A copy of the asset.
	public static T Instantiate<T>(this T obj) where T : UnityEngine.ScriptableObject
	{
		return UnityEngine.Object.Instantiate<T>(obj);
	}

	public static int ToInt(this string s)
	{
		int.TryParse(s, out int result);
		return result;
	}

	// The first letter upper case, or with wholeText every word's.
	public static string ToTitleCase(this string s, bool wholeText = false)
	{
		char[] chars = s.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			if (i == 0 || (wholeText && chars[i - 1] == ' '))
			{
				chars[i] = char.ToUpper(chars[i]);
			}
		}
		return new string(chars);
	}

	public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key) where TValue : new()
	{
		if (!dict.TryGetValue(key, out TValue value))
		{
			value = new TValue();
			dict[key] = value;
		}
		return value;
	}

	public static string lang(this string id)
	{
		return Lang.Get(id);
	}

	// #1 and #2 in the text are replaced by the arguments.
	public static string lang(this string id, string ref1, string ref2)
	{
		return Lang.Get(id).Replace("#1", ref1).Replace("#2", ref2);
	}
}
