/*
 * Reloads the main game scene from the pause menu, once per click while paused. It shows the
 * fade-out panel, resumes music and loads the scene after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class BtnReturn : MonoBehaviour {

	public GameObject _ObjPnlFadeOut;
	
	private bool _IsReset = false;
	
	private void OnClick () {
		if (_IsReset || GameStateManager.Instance.GetState () != GameStateManager.STATE.PAUSE) {
			return;
		}
		
		_IsReset = true;
				
		SoundManager.Instance.PlaySE ("se_btn");
		SoundManager.Instance.ResumeBGM ();
		
		StartCoroutine ( ResetGame () );
	}
	
	private IEnumerator ResetGame () {
		_ObjPnlFadeOut.SetActive ( true );
		// This is restored before the wait because WaitForSeconds counts scaled time and would
		// never finish at scale 0.
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds (0.3f);
		
		// Initialize
		Application.LoadLevel (Const.SCENE_MAIN_GAME);
	}
}
