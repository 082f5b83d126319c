/*
 * Resumes play from the PAUSE state and plays the pause panel's second tween. Time.timeScale stays
 * 0 after OnClick until FinishedPause hides the panel and restores the scale to 1.
 */
using UnityEngine;

public class BtnPlay : MonoBehaviour {
	
	public GameObject _ObjPause;
	
	//--------------------------------------------
	public void OnClick () {
		if( GameStateManager.Instance.GetState() != GameStateManager.STATE.PAUSE ) {
			return;	
		}
		
		GameStateManager.Instance.SetState ( GameStateManager.STATE.PLAY );
		
		SoundManager.Instance.PlaySE( "se_btn" );
		SoundManager.Instance.ResumeBGM();
		
		// アニメーション
		UITweener[] tweens = _ObjPause.GetComponents<UITweener>();
		tweens[1].Reset();
		tweens[1].Play ( true );
	}
	
	//--------------------------------------------
	private void FinishedPause() { // アニメーション終了イベント
		_ObjPause.SetActive ( false );
		Time.timeScale = 1.0f;
	}
}
