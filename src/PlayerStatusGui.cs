/*
 * Mirrors one player's status in the HUD. It shows the level label and draws the HP and experience
 * bars as fill fractions. On death it swaps the player image for the coffin, shows a localized
 * label and empties the HP bar.
 */
using UnityEngine;

public class PlayerStatusGui : MonoBehaviour {

	public GameObject _ObjPlayer;
	public GameObject _ObjKanoke;
	
	public UILabel   _LblLvl;
	public UISprite _SprHpBar;
	public UISprite _SprExpBar;
	
	//-----------------------------------------------------
	//　レベル変更反映
	//-----------------------------------------------------
	public void UpdateLvl( int val ) {
		_LblLvl.text = "Lv " + val;
	}
	
	//-----------------------------------------------------
	//　HP変更反映
	//-----------------------------------------------------
	public void UpdateHp( int val, int maxVal ) {
		// The cast to float avoids integer division. For example, 3 / 5 gives 0.6 here, where
		// integer division would give 0.
		_SprHpBar.fillAmount = (float)val / maxVal;
	}
	
	//-----------------------------------------------------
	//　経験値変更反映
	//-----------------------------------------------------
	public void UpdateExp( int val, int maxVal ) {
		_SprExpBar.fillAmount = (float)val / maxVal;
	}
	
	//-----------------------------------------------------
	//　死亡処理反映
	//-----------------------------------------------------
	public void UpdateDeath() {
		_ObjPlayer.SetActive(false);
		_ObjKanoke.SetActive(true);
		
		_LblLvl.text = Localization.Localize ( "00003" );
		_SprHpBar.fillAmount = 0.0f;
	}
}
