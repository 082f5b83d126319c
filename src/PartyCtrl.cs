/*
 * Moves and fires the whole party as a single transform. On each PLAY frame, MoveCtrl applies the
 * keyboard axes and mouse or touch drag deltas, clamping the position to the play area. ShotCtrl
 * makes every member fire while the player touches or holds Space or Return. CheckGameOver plays
 * the game-over music when no member is alive. After 1.5 seconds it switches to GAMEOVER and shows
 * the game-over panel.
 */
using UnityEngine;

public class PartyCtrl : MonoBehaviour {
	
	public PlayerCtrl[] 	_PlayerCtrls;
	
	public GameOverCtrl	_GameOverCtrl; // Gameover 表示用(なくても良い)
	
	private Camera 		_Camera;	   // タッチ用カメラ
	private float		_ScaleRate;
	
	private Transform	_Transform;
	
	public float		_MoveSpeed  	 = 1.0f;
	public float		_MoveSpeedTouch  = 50.0f;
	
	private bool		_IsTouch   	   = false;
	private float   	_LastXpos	   = 0.0f;
	private float   	_LastYpos	   = 0.0f;
	
	private Vector3		_TempVector3 = Vector3.zero;
	
	// Use this for initialization
	private void Awake () {
		_Camera 		 = Camera.mainCamera;
		_Transform		 = transform;
	}
	
	private void Start () {			
		_ScaleRate		 = HardwareManager.Instance.GetScaleRate();
	}
	
	// Update is called once per frame
	private void Update () {
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}
		
		MoveCtrl();
		ShotCtrl();
	}
	
	//----------------------------------------------------------
	// 全滅したらゲームオーバー
	//----------------------------------------------------------
	public void CheckGameOver() {
		bool alive = false;
	
		foreach( PlayerCtrl pc in _PlayerCtrls) {
			// One living member is enough to keep the game going; an empty array counts as all
			// dead.
			if( !pc.IsDead() ) { alive = true; }
		}
		
		if( !alive ) {
			// すべて死亡したらゲームオーバー
			// SE再生
			// ちょっとディレイ → ゲームオーバー表示
			SoundManager.Instance.PlayBGM(SoundManager.BGM_INDEX.GAMEOVER, false);
			// Invoke finds the method by its name, so renaming StartGameOver would silently break
			// the delay.
			Invoke ( "StartGameOver", 1.5f );
		}
	}
	
	//----------------------------------------------------------
	// モーダルパネルを表示してタッチ判定を有効にする
	// スコアランキング表示
	//----------------------------------------------------------
	private void StartGameOver() {
		GameStateManager.Instance.SetState ( GameStateManager.STATE.GAMEOVER );
		
		_GameOverCtrl.Show();
	}
	
	//----------------------------------------------------------
	// 移動処理
	//----------------------------------------------------------	
	private void MoveCtrl() {
		
		Move( Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"), false );
	
		float xPos = 0;
		float yPos = 0;
		// On the press frame the position is only recorded. The first drag delta is then measured
		// from this press point, not from a stale one.
		if(Input.GetMouseButtonDown (0)) { // タッチ開始
			_IsTouch   = true;
			Vector3 p  = _Camera.ScreenToWorldPoint(Input.mousePosition);
			xPos 	   = p.x;
			yPos 	   = p.y;
		} else if(Input.GetMouseButton (0)) { // タッチ中
			Vector3 p  = _Camera.ScreenToWorldPoint(Input.mousePosition);
			xPos 	   = p.x;
			yPos 	   = p.y;
			
			if( _IsTouch ) {
				// The delta is the world-space distance the pointer moved since the previous
				// frame.
				Move( xPos - _LastXpos, yPos - _LastYpos, true );
			}
		} else if(Input.GetMouseButtonUp (0)) { // タッチ終了
			_IsTouch = false;
		}
		
		// タッチ中の前回タッチ箇所格納
		_LastXpos = xPos;	
		_LastYpos = yPos;
	}
	
	// 移動方向へ移動
	private void Move(float horizontal ,float vertical, bool isTouch) {
		// 移動していない場合は判定しない
		if (vertical == 0 && horizontal == 0) { return; }
	
		if( isTouch ) {
			// タッチ操作中
			vertical   = Mathf.Clamp ( vertical, -0.075f, 0.075f );	
			horizontal = Mathf.Clamp ( horizontal, -0.075f, 0.075f );	
		}
		
		float speed = isTouch ? _MoveSpeedTouch : _MoveSpeed;
		float movex = horizontal * _ScaleRate * speed * Time.deltaTime;
		float movey = vertical   * _ScaleRate * speed * Time.deltaTime;
		_Transform.Translate ( movex, movey, 0 );
		
		// 画面外判定
		_TempVector3.x = Mathf.Clamp ( _Transform.localPosition.x, -Const.CAN_MOVE_X_MINUS,  Const.CAN_MOVE_X_PLUS );
		_TempVector3.y = Mathf.Clamp ( _Transform.localPosition.y, -Const.CAN_MOVE_Y_MINUS,  Const.CAN_MOVE_Y_PLUS );
		_TempVector3.z = 0.0f;
		_Transform.localPosition = _TempVector3;
	}
	
	//----------------------------------------------------------
	// ショット処理
	//----------------------------------------------------------	
	private void ShotCtrl() {
		// _IsTouch stays true from press to release, so holding a touch keeps firing.
		if(!_IsTouch && !Input.GetKey (KeyCode.Space) && !Input.GetKey ( KeyCode.Return )) { return; }
		foreach( PlayerCtrl pc in _PlayerCtrls) {
			pc.Fire ();
		}
	}
}
