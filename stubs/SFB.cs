// Stand-in for the system file dialog (SFB, StandaloneFileBrowser), which these machines lack:
// it asks for the path on the console; an empty answer is a cancel, as is a file to open that
// does not exist. A file to save gets the extension when the answer lacks it.
using System;
using System.IO;

namespace SFB
{
	public static class StandaloneFileBrowser
	{
		private static string Ask(string title, string directory, string defaultName, string extension)
		{
			Console.WriteLine($"{title} [folder {directory}, name {defaultName}, .{extension}] path (empty to cancel):");
			return Console.ReadLine() ?? "";
		}

		public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
		{
			string path = StandaloneFileBrowser.Ask(title, directory, defaultName, extension);
			return (path.Length == 0 || path.EndsWith("." + extension)) ? path : path + "." + extension;
		}

		public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
		{
			string path = StandaloneFileBrowser.Ask(title, directory, "", extension);
			return File.Exists(path) ? new[] { path } : new string[0];
		}
	}
}
