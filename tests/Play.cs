using System;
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

	/// <summary>
	/// From the title into play.
	/// </summary>
	public Play Begin() {
		Do("click BtnStart", "wait 1.1");
		return this;
	}

	/// <summary>
	/// Runs frame by frame until the screen shows the text (at most 100 s); answers that screen.
	/// </summary>
	public string Until(string text) {
		return Until(() => Commands.Show().Contains(text));
	}

	public string Until(Func<bool> done) {
		for (int frame = 0; !done(); frame++) {
			Assert.True(frame < 6000, "not reached in 100 s");
			Do("wait 0.02");
		}
		return Commands.Show();
	}

	/// <summary>
	/// A whole game from the title: firing for 7 s, then still until game over (score 300, 100 m,
	/// 3 kills, levels 1 1 2).
	/// </summary>
	public string Over() {
		return Begin().Do("hold space", "wait 7", "release space", "wait 14", "show");
	}
}
