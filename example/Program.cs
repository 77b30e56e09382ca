// The host's part: builds the scene that the engine would load for one start, runs it and
// prints what the screen would show.
using System;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "";
			string arg = args.Length > 1 ? args[1] : null;
			switch (scene)
			{
				case "names":
					Scenes.Names(arg ?? "EN");
					return 0;
				case "chainload":
					Scenes.Chainload();
					return 0;
				case "sound":
					Scenes.SoundStart();
					return 0;
				case "preview":
					Scenes.Preview(arg);
					return 0;
				case "pcc":
					Scenes.PccTool(args[1..]);
					return 0;
				case "dungen":
					Scenes.Dungen(arg ?? "RoundRooms", args.Length > 2 ? args[2] : null);
					return 0;
			}
			Console.WriteLine("usage: dotnet run --project example -- <names|dungen|chainload|sound|preview|pcc> [args]");
			return 1;
		}
	}
}
