using System.IO;

public static class IO
{
	public static string[] LoadTextArray(string path)
	{
		return File.ReadAllLines(path);
	}
}
