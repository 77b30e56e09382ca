using System.Collections.Generic;

// The extension methods that the game's parts call.
public static class ClassExtension
{
	public static bool IsEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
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
