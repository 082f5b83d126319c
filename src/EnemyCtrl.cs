/*
 * Drives one pooled enemy. FireStart activates it at a given position, rotation and speed, and
 * Update moves it along its local left axis on each PLAY frame. Init returns it to a hidden,
 * inactive state with full HP when it leaves the world bounds or its hit animation ends.
 * ApplyDamage subtracts HP; at zero or less it stops the enemy's shooting, hides it, plays the
 * explosion and reports 100 points and one kill to the generator.
 */
using UnityEngine;

[RequireComponent(typeof(DamageEffector))]
public class EnemyCtrl : MonoBehaviour {
	
	public bool _IsFire = true;		// 毎フレームを実行
	public bool _IsDie;				// 敵存在判定

	public GameObject 		_ObjHit;
	public tk2dAnimatedSprite 	_AnimHit;

	public Transform 			_Transform;
	public tk2dAnimatedSprite 	_Sprite;

	public EnemyGenerator _EnemyGenerator;
	
	public int _DefaultHp = 5;
	public int _Hp 		  = 5;
	
	private float _ScaleRate;
	
	// Sprite 有効、無効切り替え用
	private GameObject _GameObject;
	private Renderer   _Renderer;
	private Collider   _Collider;

	private Color _OriginalColor;
	
	private BulletCtrl _BulletCtrl;
	private float	   _Speed	  = 0;
	
	private void Awake () {
		_Transform = transform;
		_GameObject = gameObject;
		_Renderer 	= renderer;
		_Collider 	= collider;
		
		// The starting colour is captured once, so that FireStart can restore it on every reuse.
		_OriginalColor = _Sprite.color;
		
		_BulletCtrl = GetComponent<BulletCtrl>();
		
		// Init runs last because it uses the cached transform, renderer, collider, game object and
		// bullet controller.
		Init();
	}

	private void Start () {
		_ScaleRate = HardwareManager.Instance.GetScaleRate ();
	}
	
	private void Update () {
		
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}
		
		// Init clears both of these, so a pooled enemy that has not been fired does not move.
		if( !_IsFire || _Speed <= 0.0f ) { return; }
		
		// With a scale rate of 1, a speed of 0.4 and a deltaTime of 0.02, the enemy moves 0.008
		// units per frame. Translate works in local space, so the z angle from FireStart sets the
		// direction.
		float moveValue = _ScaleRate* _Speed*Time.deltaTime;
		_Transform.Translate ( -moveValue, 0, 0 );
	
		// 画面外判定
		if( _Transform.localPosition.x < -Const.WORLD_END_X
		 || Const.WORLD_END_X < _Transform.localPosition.x
		 || _Transform.localPosition.y < -Const.WORLD_END_Y 
		 || Const.WORLD_END_Y < _Transform.localPosition.y ) {
			// An enemy that leaves the bounds goes back to the pool, where AdventEnemy can fire it
			// again.
			Init();
		}
	}
	
	// 初期化（一時消去状態）
	public void Init() {
		_Transform.localPosition 	= Const.DEF_POSITION;
		_Transform.localRotation 	= Quaternion.identity;

		_Renderer.enabled = false;
		_Collider.enabled = false;
		_Speed		      = 0.0f;
		
		_IsFire = false;
		_IsDie  = false;
		
		_Hp 	= _DefaultHp;
		
		_ObjHit.SetActive( false );
		// Deactivating the object also stops Update until FireStart reactivates it.
		_GameObject.SetActive( false );
		_BulletCtrl.SetState ( false, 0.0f );
	}
	
	// ダメージ適用
	private void ApplyDamage( int dmg ) {
		// 存在しない場合は以下の処理は実行しない
		if( _IsDie ) { return; }
		
		_Hp -= dmg;
		
		// HPが0なら消失処理 / HP減ったが、これ以下の場合はここで終了
		if (_Hp <= 0)
		{
			// This flag blocks any further damage while the explosion plays, so the score and kill
			// count are added only once.
			_IsDie = true;

			SoundManager.Instance.PlaySE( "se_kill" );
			
			// アニメーション切り替えるとき、呼び出し順序間違えると
			// アニメーションが正しく機能しないかもしれないので注意
			
			// animationCompleteDelegateは一回のみに限る
			// アニメーションを開始したら、終了時にEvent発生させて停止しなければならない
			
			// エネミー無効(当たり判定含む) => ヒット時のアニメーション（爆発）開始 => 終了時に終わらせる(Init())

			_BulletCtrl.SetState ( false, 0.0f ); // 発射終了
			
			_Renderer.enabled = false;	// Render無効にしないと、アニメーション切り替えた時
										// 一瞬切り替え前のアニメーションが表示されるかも
			_Collider.enabled = false;	// 当たり判定無効
			
			_ObjHit.SetActive( true );	
			// The delegate is assigned rather than added, so repeated kills do not stack the
			// callbacks.
			_AnimHit.animationCompleteDelegate = HitCompleteDelegate;	
			_AnimHit.Play();
			
			_EnemyGenerator.AddScore(100);
			_EnemyGenerator.AddKillCnt();
		}
	}
	
	// ヒットアニメーションを終えたら初期化
	void HitCompleteDelegate( tk2dAnimatedSprite sprite, int clipId )
	{
		Init();
	} 
		
	public void FireStart( Vector3 startPosition, float angleZ, float speed, float speedBullet ) {
		_GameObject.SetActive( true );
		
		_IsFire = true;
		_Renderer.enabled = true;
		_Collider.enabled = true;
		
		// 色は初期化
		_Sprite.color = _OriginalColor;
		
		_Transform.localPosition = startPosition;
		_Transform.localRotation = Quaternion.Euler( 0, 0, angleZ );
		_Speed = speed;
		
		_BulletCtrl.SetState ( true, speedBullet );
	}
}
