/*
 * Tracks a player's hit points, experience and level, pushing every change to the status GUI and
 * playing sound effects. Damage lowers HP and shows a pinch marker at 1 HP or less. At 0 HP the
 * player is marked dead, laid on its side, and the party controller is asked to check for game
 * over. Gaining enough experience levels the player up, refills HP and raises the next threshold.
 * It then switches the game to the level-up state while the level-up text tweens play in sequence;
 * the third tween's handler restores the play state.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {
	public PartyCtrl _PartyCtrl;
	public PlayerStatusGui _PlayerStatusGui;
	public int DefaultHp = 3;
	public int _Hp = 3;
	public int _MaxHp = 3;
	public int _Exp = 0;
	public int _NextExp = 15;
	public float _NextExpRate = 1.275f;
	public int _Lvl = 1;
	public int _ShotLvl = 1;
	public bool _IsDead = false;
	public GameObject _ObjLvlUpText;
	public tk2dTextMesh _TxtLvlUpText;
	public GameObject _ObjShadow;
	public GameObject _ObjEmotionPinch;
	public ParticleSystem _ParticleLvlUp;
	public const int MAX_LVL = 99;
	public const int MAX_LVL_SHOT = 4;
	
	private Transform _Transform;
	private UITweener[] _TweenLvlUpText;
	
	void Awake() {
		_Transform = transform;
		
		// Tween order from GetComponents sets which of the three level-up steps each index plays.
		_TweenLvlUpText = _ObjLvlUpText.GetComponents<UITweener>();
		
		_ObjLvlUpText.SetActive(false);
		_ObjEmotionPinch.SetActive(false);
		_TxtLvlUpText.text = Localization.Localize("00002");
		_TxtLvlUpText.Commit();
		_ObjLvlUpText.SetActive(false);
	}
	
	public void ApplyDamage(int val) {
		if (_IsDead) {
			return;
		}
		
		_Hp -= val;
		_PlayerStatusGui.UpdateHp(_Hp, _MaxHp);
		SoundManager.Instance.PlaySE("se_dmg");
		
		if (!_ObjEmotionPinch.activeInHierarchy && _Hp <= 1) {
			_ObjEmotionPinch.SetActive(true);
		}
		
		if (_Hp <= 0) {
			SoundManager.Instance.PlaySE("se_dead");
			_IsDead = true;
			// Stops any running coroutines so nothing keeps acting on a dead player.
			StopAllCoroutines();
			_ObjShadow.SetActive(false);
			_ObjEmotionPinch.SetActive(false);
			_Transform.Rotate(0, 0, 90);
			
			_PartyCtrl.CheckGameOver();
		}
	}
	
	public void GetExp(int val) {
		if (_IsDead || MAX_LVL <= _Lvl) {
			return;
		}
		
		_Exp += val;
		_PlayerStatusGui.UpdateExp(_Exp, _NextExp);
		
		if (_NextExp <= _Exp) {
			_Lvl++;
			
			// Starting at 1, shot level rises at levels 5, 10 and 15, then stays at MAX_LVL_SHOT.
			if (_Lvl % 5 == 0 && _ShotLvl < MAX_LVL_SHOT) {
				_ShotLvl++;
			}
			
			// Max HP grows by one per level; with DefaultHp 3, level 4 gives 6.
			_MaxHp = DefaultHp + _Lvl - 1;
			_Hp = _MaxHp;
			
			_ObjEmotionPinch.SetActive(false);
			
			// Truncates: 15 * 1.275 = 19.125 becomes 19; experience past the old threshold is
			// dropped when _Exp resets.
			_NextExp = (int)(_NextExp * _NextExpRate);
			_Exp = 0;
			
			_PlayerStatusGui.UpdateLvl(_Lvl);
			_PlayerStatusGui.UpdateHp(_Hp, _MaxHp);
			_PlayerStatusGui.UpdateExp(_Exp, _NextExp);
			
			StartLvlUp();
		}
	}
	
	private void StartLvlUp() {
		GameStateManager.Instance.SetState(GameStateManager.STATE.LVLUP);
		SoundManager.Instance.PlaySE("se_lvlup");
		_ParticleLvlUp.Play();
		_ObjLvlUpText.SetActive(true);
		
		_TweenLvlUpText[0].Reset();
		_TweenLvlUpText[0].Play(true);
	}
	
	private void FinishedLvlUpTween1() {
		_TweenLvlUpText[1].Reset();
		_TweenLvlUpText[1].Play(true);
	}
	
	private void FinishedLvlUpTween2() {
		_TweenLvlUpText[2].Reset();
		_TweenLvlUpText[2].Play(true);
	}
	
	private void FinishedLvlUpTween3() {
		_ObjLvlUpText.SetActive(false);
		GameStateManager.Instance.SetState(GameStateManager.STATE.PLAY);
	}
}
