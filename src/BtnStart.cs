using UnityEngine;

public class BtnStart : MonoBehaviour {
	public GameObject _ObjTitle;
	
	/// <summary>
	/// Hides the title and starts play one second later, with the main music.
	/// </summary>
	void OnClick() {
		if (GameStateManager.Instance.GetState() != GameStateManager.STATE.NONE) {
			return;
		}
		SoundManager.Instance.PlaySE("se_btn");
		_ObjTitle.SetActive(false);
		GameStateManager.Instance.SetState(GameStateManager.STATE.START);
		Invoke("StartPlay", 1.0f);
	}
	
	void StartPlay() {
		GameStateManager.Instance.SetState(GameStateManager.STATE.PLAY);
		SoundManager.Instance.PlayBGM(SoundManager.BGM_INDEX.MAIN, true);
	}
}
