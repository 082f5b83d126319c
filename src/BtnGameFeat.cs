/*
 * Plays a click sound and calls ShowGameFeatAd; it hides itself at Start when ads are force-hidden
 * or the language is not Japanese.
 */
using UnityEngine;

public class BtnGameFeat : MonoBehaviour {
	void Start () {
		if (AdManager.Instance._ForceHide || Localization.instance.currentLanguage != "Japanese") {
			gameObject.SetActive(false);
		}
	}
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_btn");
		AdManager.Instance.ShowGameFeatAd();
	}
}
