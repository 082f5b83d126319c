using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's commands: frames, input as the player's devices give it, NGUI's clicks, and the
/// screen as text.
/// </summary>
public static class Commands {
	public static void Start(string prefsFile, SystemLanguage language) {
		MainGameScene.Register();
		EngineHost.Start(Const.SCENE_MAIN_GAME, prefsFile, language, 960, 640);
	}
	
	static KeyCode Key(string name) {
		switch (name) {
		case "space": return KeyCode.Space;
		case "return": return KeyCode.Return;
		case "escape": return KeyCode.Escape;
		case "left": return KeyCode.LeftArrow;
		case "right": return KeyCode.RightArrow;
		case "up": return KeyCode.UpArrow;
		case "down": return KeyCode.DownArrow;
		}
		throw new FormatException("unknown key: " + name);
	}
	
	static float Number(string[] words, int index) {
		return float.Parse(words[index], CultureInfo.InvariantCulture);
	}
	
	public static GameObject Find(string name) {
		return EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}
	
	/// <summary>
	/// Runs one command line and answers what it prints.
	/// </summary>
	public static string Run(string line) {
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		switch (words[0]) {
		case "wait":
			for (int frames = (int)Math.Round(Number(words, 1) * 60); frames > 0 && !EngineHost.QuitRequested; frames--) {
				EngineHost.Frame();
			}
			return "";
		case "hold":
		case "release":
			EngineHost.SetKey(Key(words[1]), words[0] == "hold");
			return "";
		case "touch":
		case "drag":
			EngineHost.SetMouse(true, new Vector3(Number(words, 1), Number(words, 2), 0));
			return "";
		case "lift":
			EngineHost.SetMouse(false);
			return "";
		case "click":
			GameObject target = Find(words[1]);
			if (target == null) {
				return "no active object " + words[1] + "\n";
			}
			target.SendMessage(words.Length > 2 ? words[2] : "OnClick", SendMessageOptions.DontRequireReceiver);
			return "";
		case "show":
			return Show();
		}
		throw new FormatException("unknown command: " + words[0]);
	}
	
	static string Active<T>(Func<T, string> describe) where T : Component {
		return string.Concat(EngineHost.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).Select(describe));
	}
	
	static int Count<T>(Func<T, bool> inPlay) where T : Component {
		return EngineHost.Objects.SelectMany(o => o.GetComponents<T>()).Count(inPlay);
	}
	
	/// <summary>
	/// The screen as text.
	/// </summary>
	public static string Show() {
		StringBuilder s = new StringBuilder();
		s.AppendLine("state: " + GameStateManager.Instance.GetState());
		s.AppendLine("map: " + string.Join(" ", FindObjects(o => o.name.StartsWith("Map0"))));
		s.AppendLine("panels: " + string.Join(" ", FindObjects(o => o.name.StartsWith("Pnl"))));
		s.AppendLine("buttons: " + string.Join(" ", FindObjects(o => o.name.StartsWith("Btn"))));
		s.Append(Active<UILabel>(l => "label " + l.gameObject.name + ": " + l.text + "\n"));
		s.Append(Active<tk2dTextMesh>(t => "text " + t.gameObject.name + ": " + t.committedText.Replace("\n", " ") + "\n"));
		s.Append(Active<UICheckbox>(c => "checkbox " + c.gameObject.name + ": " + (c.isChecked ? "on" : "off") + "\n"));
		s.Append(Active<UISprite>(b => "bar " + b.gameObject.name + ": " + b.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "\n"));
		foreach (PlayerCtrl pc in GameObject.FindWithTag(Const.TAG_PARTY).GetComponent<PartyCtrl>()._PlayerCtrls) {
			PlayerStatus status = pc.GetComponent<PlayerStatus>();
			s.AppendLine("member " + pc._PlayerType + ": at " + pc.transform.position + " hp " + status._Hp + "/" + status._MaxHp
				+ " lv " + status._Lvl + " shot " + status._ShotLvl + (status._IsDead ? " dead" : ""));
		}
		s.AppendLine("enemies " + Count<EnemyCtrl>(e => e._IsFire) + ", shots " + (Count<ShotSimple>(t => t._IsFire) + Count<ShotTracking>(t => t._IsFire))
			+ ", bullets " + Count<BulletSimple>(b => b._IsFire));
		SoundManager sound = SoundManager.Instance;
		AudioSource bgm = sound._AudioSourceBGM, se = sound._AudioSourceSE;
		s.AppendLine("bgm: " + (bgm.isPlaying ? bgm.clip.name : "none") + " volume " + bgm.volume);
		s.AppendLine("se: " + (se.lastOneShot != null ? se.lastOneShot.name : "none") + " volume " + se.lastOneShotVolume);
		return s.ToString();
	}
	
	static string[] FindObjects(Func<GameObject, bool> match) {
		return EngineHost.Objects.Where(o => o.activeInHierarchy && match(o)).Select(o => o.name).ToArray();
	}
}
