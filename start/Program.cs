using System;
using UnityEngine;

/// <summary>
/// The start: what Unity's player did. Builds the MainGame scene and runs it on the commands read
/// from standard input; `tilemap` runs the tile map example instead.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		if (args.Length > 0 && args[0] == "tilemap") {
			TileMapExample.Run(Console.In, Console.Out);
			return 0;
		}
		string prefs = "MainGame.prefs";
		SystemLanguage language = SystemLanguage.English;
		for (int i = 0; i < args.Length; i += 2) {
			if (i + 1 < args.Length && args[i] == "--prefs") {
				prefs = args[i + 1];
			} else if (!(i + 1 < args.Length && args[i] == "--lang" && Enum.TryParse(args[i + 1], true, out language))) {
				Console.Error.WriteLine("usage: [tilemap] [--prefs FILE] [--lang LANGUAGE]");
				return 2;
			}
		}
		Commands.Start(prefs, language);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			try {
				Console.Write(Commands.Run(line));
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.Error.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
