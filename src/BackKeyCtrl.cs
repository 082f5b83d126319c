/*
 * Runs after each frame's updates and routes an Escape press to whatever is open: the settings
 * panel first, then the play log, then the current game state. A busy flag drops further presses
 * until it is cleared, either at once or by FinishedBack one second later.
 */
using UnityEngine;

public class BackKeyCtrl : MonoBehaviour {
	public GameObject _ObjSetting;
	public GameObject _ObjPlayLog;
	public BtnPause _BtnPause;
	public BtnPlay _BtnPlay;
	public GameOverCtrl _GameOverCtrl;
	
	/// <summary>
	/// Set while a back press is being handled; while it is true, further Escape releases are
	/// ignored.
	/// </summary>
	bool _IsBack = false;
	
	void LateUpdate() {
		CheckEscapeKey();
	}
	
	void CheckEscapeKey() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (_IsBack) {
				return;
			}
			_IsBack = true;
			
			/* Setting */
			if (_ObjSetting.activeInHierarchy) {
				_ObjSetting.SendMessage("OnBtnReturnClicked", SendMessageOptions.DontRequireReceiver);
				// If closing settings leaves the game paused, clear the flag at once so the next
				// press resumes play.
				if (GameStateManager.Instance.GetState() == GameStateManager.STATE.PAUSE) {
					_IsBack = false;
				} else {
					Invoke("FinishedBack", 1.0f);
				}
				
			/* PlayLog */
			} else if (_ObjPlayLog.activeInHierarchy) {
				_ObjPlayLog.SendMessage("OnBtnReturnClicked", SendMessageOptions.DontRequireReceiver);
				Invoke("FinishedBack", 1.0f);
				
			/* Title */
			} else if (GameStateManager.Instance.GetState() == GameStateManager.STATE.NONE) {
				Application.Quit();
				
			/* Play */
			} else if (GameStateManager.Instance.GetState() == GameStateManager.STATE.PLAY) {
				_BtnPause.OnClick();
				// Pausing clears the flag immediately, so the next press takes the Pause branch
				// and resumes.
				_IsBack = false;
				
			/* Pause */
			} else if (GameStateManager.Instance.GetState() == GameStateManager.STATE.PAUSE) {
				_BtnPlay.OnClick();
				Invoke("FinishedBack", 1.0f);
				
			/* GameOver */
			} else if (GameStateManager.Instance.GetState() == GameStateManager.STATE.GAMEOVER) {
				_GameOverCtrl.OnBtnExitClicked();
				Invoke("FinishedBack", 1.0f);
				
			} else {
				Invoke("FinishedBack", 1.0f);
			}
		}
	}
	
	void FinishedBack() {
		_IsBack = false;
	}
}
