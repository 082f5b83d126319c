/*
 * Pauses the game from the PLAY state. It sets the state to PAUSE, plays the button sound, pauses
 * the music, freezes time at scale 0 and shows the pause panel with its first tween.
 */
using UnityEngine;

public class BtnPause : MonoBehaviour {
	
	public GameObject _ObjPause;
	
	//--------------------------------------------
	public void OnClick () {
		if( GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY ) {
			return;	
		}
	
		GameStateManager.Instance.SetState ( GameStateManager.STATE.PAUSE );
		
		SoundManager.Instance.PlaySE( "se_btn" );
		SoundManager.Instance.PauseBGM();
		Time.timeScale = 0.0f;
		
		_ObjPause.SetActive ( true );
		
		// アニメーション
		UITweener[] tweens = _ObjPause.GetComponents<UITweener>();
		tweens[0].Reset();
		tweens[0].Play ( true );
	}
}
