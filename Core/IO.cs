/*
 * Reads text lines, and saves, loads and copies objects as JSON through Newtonsoft.Json, writing
 * indented output with any serializer settings given.
 */
using System.IO;
using Newtonsoft.Json;

public static class IO
{
	public static string[] LoadTextArray(string path)
	{
		return File.ReadAllLines(path);
	}

	public static void SaveFile(string path, object obj, bool compress = false, JsonSerializerSettings setting = null)
	{
		// GetFullPath lets a bare file name resolve against the current folder, so every missing
		// folder on the path exists before writing.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		File.WriteAllText(path, JsonConvert.SerializeObject(obj, Formatting.Indented, setting));
	}

	// A copy through JSON.
	public static T Duplicate<T>(T obj)
	{
		return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
	}

	// Null when the file is missing.
	public static T LoadFile<T>(string path, bool compress = false, JsonSerializerSettings setting = null)
	{
		if (!File.Exists(path))
		{
			return default(T);
		}
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), setting);
	}
}
