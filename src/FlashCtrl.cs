/*
 * Plays the stage-change flash as two coroutines that run in order. Show activates the flash,
 * plays a sound and the start clip, waits 0.3 seconds, runs the first tween and then waits 1.25
 * seconds. Hide runs the second tween and the end clip, then deactivates both objects after 0.3
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class FlashCtrl : MonoBehaviour {
	
	public GameObject 	  _GameObject;
	public GameObject 	  _ObjEffectFlash;
	public tk2dAnimatedSprite _SprEffectFlash;
	
	// Show -> Hideの順序で呼ぶ
	public IEnumerator Show() {
		// If the flash is already showing, Show returns at once. Hide likewise does nothing when
		// the flash is hidden.
		if( _GameObject.activeInHierarchy ) { yield break; }
		_GameObject.SetActive ( true );
		
		// フラッシュ開始アニメーション
		SoundManager.Instance.PlaySE ( "se_flash" );
		_ObjEffectFlash.SetActive ( true );
		_SprEffectFlash.clipId = _SprEffectFlash.GetClipIdByName ( "EffectLightStart" );
		_SprEffectFlash.Play ();
		yield return new WaitForSeconds (0.3f);
		
		// フラッシュアニメーション(Flash)
		UITweener[] tweens = _GameObject.GetComponents<UITweener>();
		tweens[0].Reset();
		tweens[0].Play ( true );
		
		// アニメーション終了まで待機
		yield return new WaitForSeconds (1.25f);
	}
	
	// Show -> Hideの順序で呼ぶ
	public IEnumerator Hide() {
		if( !_GameObject.activeInHierarchy ) { yield break; }
		
		// フラッシュアニメーション(Flash)
		UITweener[] tweens = _GameObject.GetComponents<UITweener>();
		tweens[1].Reset();
		tweens[1].Play ( true );
		
		// フラッシュ終了アニメーション
		_SprEffectFlash.clipId = _SprEffectFlash.GetClipIdByName ( "EffectLightEnd" );
		_SprEffectFlash.Play ();
		yield return new WaitForSeconds (0.3f);
		
		_ObjEffectFlash.SetActive ( false );
		_GameObject.SetActive ( false );
	}
}
