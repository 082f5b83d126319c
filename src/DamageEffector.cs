// --------------------------------------------------
//	ダメージエフェクト
// --------------------------------------------------
using UnityEngine;
using System.Collections;


/// <summary>
/// Flashes a tk2d sprite red on damage for a short wait, then restores the colour read in Start.
/// </summary>
public class DamageEffector : MonoBehaviour {

	public tk2dAnimatedSprite 	_Sprite;
	
	GameObject 		_GameObject;
	bool			_EffectFlg;				// エフェクト中か？
	
	Color			_OriginalColor;
	
    void Awake()
    {
		_GameObject = gameObject;
    }
	
	void Start ()
    {
        if (_Sprite == null)
        {
            // error.
            return;
        }
		
		_OriginalColor 	= _Sprite.color;
	}
	
	
	
	
	// --------------------------------------------------
	// ダメージ
	// --------------------------------------------------
	public void ApplyDamage( int dmg ) 
	{
		//--------------------
		_EffectFlg				= true;
		_Sprite.color			= Color.red;
		
		// On an inactive object no coroutine starts, so the sprite stays red until endDamage is
		// called directly.
		if(_GameObject.activeInHierarchy)
			StartCoroutine(WaitForDamage());

	}
	
	
	// --------------------------------------------------
	// ダメージ終了
	// --------------------------------------------------
	IEnumerator WaitForDamage()
	{
		yield return new WaitForSeconds(0.075f);	// 0.15秒 / 2

		endDamage();
	}
	
	
	
	
	
	// --------------------------------------------------
	// ダメージ終了
	// --------------------------------------------------
	public void endDamage()
	{
		//--------------------
		if( !_EffectFlg)
			return;
		
		// Several hits each start a wait; the first to finish clears this flag, so the later ones
		// return early.
		_EffectFlg		= false;
		
		if( _Sprite != null )
			_Sprite.color		= _OriginalColor;
	}

}
