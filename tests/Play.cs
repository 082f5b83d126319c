using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the MainGame scene through start/ with a fresh prefs file and drives it with commands.
/// </summary>
public class Play {
	public readonly string PrefsFile = Path.GetTempFileName();

	public Play(SystemLanguage language = SystemLanguage.English) {
		File.Delete(PrefsFile);
		Relaunch(language);
	}

	public void Relaunch(SystemLanguage language = SystemLanguage.English) {
		Commands.Start(PrefsFile, language);
	}

	public string Do(params string[] lines) {
		string output = "";
		foreach (string line in lines) {
			output += Commands.Run(line);
		}
		return output;
	}

	public static T Get<T>(string name) where T : Component {
		return Commands.Find(name).GetComponent<T>();
	}
}
