// A small working replacement of the NGUI members that the scripts call (UILabel, UISprite,
// UICheckbox, UITweener, Localization), written from the project's callers.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public bool shrinkToFit;
}

public class UISprite : MonoBehaviour
{
	float mFillAmount = 1;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

// A click toggles it; every change sends OnActivate(bool) to the event receiver.
public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	bool mChecked = true;

	public bool isChecked {
		get { return mChecked; }
		set {
			if (mChecked == value) return;
			mChecked = value;
			(eventReceiver ? eventReceiver : gameObject).SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { isChecked = !isChecked; }
}

// Runs from Play to the end of its duration, then sends callWhenFinished to the event receiver.
public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor, mLastTime;

	public void Reset() { mFactor = 0; }

	public void Play(bool forward) {
		mLastTime = Time.realtimeSinceStartup;
		enabled = true;
	}

	void Update() {
		float delta = ignoreTimeScale ? Time.realtimeSinceStartup - mLastTime : Time.deltaTime;
		mLastTime = Time.realtimeSinceStartup;
		mFactor += delta / duration;
		if (mFactor < 1) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished)) {
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Texts by key from Resources/<Language>.txt ("key = text" lines): the system language's when
// there is a file for it, else English.
public class Localization : MonoBehaviour
{
	static Localization mInstance;
	public string currentLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance {
		get {
			if (!mInstance) mInstance = new GameObject("Localization").AddComponent<Localization>();
			return mInstance;
		}
	}

	void Awake() {
		string dir = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources");
		currentLanguage = Application.systemLanguage.ToString();
		if (!System.IO.File.Exists(System.IO.Path.Combine(dir, currentLanguage + ".txt"))) currentLanguage = "English";
		foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, currentLanguage + ".txt"))) {
			int i = line.IndexOf('=');
			if (i > 0) mDictionary[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
	}

	public static string Localize(string key) {
		string value;
		return instance.mDictionary.TryGetValue(key, out value) ? value : key;
	}
}
