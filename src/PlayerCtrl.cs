/*
 * Handles one party member. A trigger contact with an enemy or bullet tag costs one HP through
 * PlayerStatus, plays the damage effect and starts an invincibility window during which the sprite
 * blinks. When the window ends, a dead member is hidden, rotated onto its side and shown as a
 * coffin, and its status GUI switches to the death display. Fire passes the current shot level to
 * ShotCtrl unless the member is dead.
 */
using UnityEngine;

[RequireComponent (typeof (ShotCtrl))]
[RequireComponent (typeof (PlayerStatus))]
public class PlayerCtrl : MonoBehaviour {

	public Const.PLAYER_TYPE _PlayerType;
	
	// 経歴表カノケ(死亡イベント)
	public GameObject		 _ObjKanoke;
	public PlayerStatusGui	 _PlayerStatusGui;
	
	// Colliderオブジェクトは空オブジェクトに補完してあるので、
	// Colliderが付いてるオブジェクトから取る値（localPositionやキャラクター状態）とColliderのワールド座標で照合
	// 当たり判定が難しいので、オブジェクトごと少し小さくして呼び出すタイミングの制限はなくす

	private Transform  	 	_Transform;
	private Renderer   	 	_Renderer;
	private PlayerStatus 	_PlayerStatus;
	private ShotCtrl	 	_ShotCtrl;
	private DamageEffector  _DmgEffector;
	
	private bool 			_FlgMutekiAfterHit = false; // 無敵判定
	private float		  	_Time 	 		   = 0.0f; // 無敵判定用タイマー
	public  float		  	_MutekiTimeAfterHit= 1.5f; // 無敵判定時間

	private void Awake() {	
		_Transform    = transform;
		_Renderer     = renderer;
		_PlayerStatus = GetComponent<PlayerStatus>();
		_ShotCtrl	  = GetComponent<ShotCtrl>();
		_DmgEffector  = GetComponent<DamageEffector>();
		
		// Shots are prepared once here from the player type, before any Fire call.
		_ShotCtrl.InitShots ( _PlayerType );
	}
	
	private void Update() {
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}
	
		FlashingAfterHit();
	}
	
	public void Fire() {
		// なお、死亡中に発射処理はできない
		if( _PlayerStatus._IsDead ) { return; }
		
		// ショット処理
		_ShotCtrl.StartFire ( _PlayerStatus._ShotLvl );
	}	
	
	public bool IsDead() {
		return _PlayerStatus._IsDead;	
	}
	
	// 敵に当たった場合、点滅させて無敵を適用する処理
	private void FlashingAfterHit() {
		if( !_FlgMutekiAfterHit ) { return; }
		
		// 点滅
		_Time += Time.deltaTime;
		// The renderer toggles every 0.075 seconds, which is about 20 toggles over the default
		// 1.5-second window. Blinking pauses outside PLAY.
		if( 0.075f <= _Time ) {
			_Time     = 0.0f;
			_Renderer.enabled = !_Renderer.enabled;
		}
	}
	
	private void OnTriggerEnter( Collider c ) {
		// 死亡時、判定無効
		if( _PlayerStatus._IsDead ) { return; }
		
		string tagName = c.tag;
		if( tagName.Equals(Const.TAG_ENEMY) || tagName.Equals(Const.TAG_BULLET)) {
			// The flag is set before Invoke, so hits during the window cost no HP.
			if( _FlgMutekiAfterHit ) { return; }
			_FlgMutekiAfterHit = true;
			
			// ダメージ処理
			_PlayerStatus.ApplyDamage ( 1 );
			
			// ダメージエフェクトを再生する
			_DmgEffector.ApplyDamage( 1 );
			
			// 一定時間後、無敵判定終了
			Invoke ( "EndMutekiTimeAfterHit", _MutekiTimeAfterHit );
		}
	}
	
	private void EndMutekiTimeAfterHit() {
		_FlgMutekiAfterHit = false;
		// This is forced back on because the blinking may have left the renderer off.
		_Renderer.enabled  = true;
		
		if(_PlayerStatus._IsDead) {
			_Renderer.enabled  = false;
			
			// The member is rotated 270 degrees about z, so its hidden body lies on its side.
			_Transform.Rotate ( 0, 0, 270 );
			
			// ゲームオーバー表示
			_ObjKanoke.SetActive ( true );
			
			// GUI
			_PlayerStatusGui.UpdateDeath();
		}
	}
}
