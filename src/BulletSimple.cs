/*
 * Holds one pooled bullet that stays hidden and inactive until FireStart is called. FireStart
 * activates the object, marks it as firing and starts the Fire coroutine. After an optional delay,
 * Fire shows the bullet, enables its collider and places it at the launcher's local position
 * rotated to angleZ. In PLAY state, Update then moves it along its local Y axis, scaled by the
 * hardware scale rate. Init returns it to the pool when it leaves the world bounds or receives
 * ApplyDamage.
 */
using UnityEngine;
using System.Collections;


public class BulletSimple : MonoBehaviour {

	/// <summary>
	/// Set as soon as FireStart runs, before any delay ends, so BulletCtrl won't reuse a bullet
	/// that is still waiting.
	/// </summary>
	public	bool	_IsFire;		// 発射中か？

	//------------
	//　レート
	//------------
	float	_ScaleRate = 0.0f;

	// -- Private --
	GameObject 	_GameObject;
	Transform	_Transform;
	Renderer 	_Renderer;
	Collider 	_Collider;
	public Camera		_Camera;
	
	
	/// <summary>
	/// Stays zero until Fire's delay ends, which keeps Update from moving a waiting bullet.
	/// </summary>
	float	_Speed;		// 速さ


	void Awake ()
	{
		_GameObject 	= gameObject;
		_Transform 		= transform;
		_Renderer		= renderer;
		_Collider		= collider;
		_Camera			= Camera.main;
		
		// Hides and deactivates the bullet at creation so the pool starts idle.
		Init();
	}

	void Start()
	{
		//------------
		//　レート比率取得
		//------------
		_ScaleRate = HardwareManager.Instance.GetScaleRate();

	}
	
	void Update()
	{
		if(GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY )
			return;
		
		if(( !_IsFire ) || (_Speed <= 0.0f))
			return;
		
		//------------
		//　レート加算
		//------------
		float addSpeed = _ScaleRate * _Speed * Time.deltaTime;

		// Translate works in the bullet's own rotated frame, so +Y follows angleZ.
		_Transform.Translate( 0.0f, addSpeed, 0.0f );

		//画面外に出たら消す
		if( (_Transform.localPosition.x < -Const.WORLD_END_X)
			||
			( Const.WORLD_END_X < _Transform.localPosition.x)
			||
			(_Transform.localPosition.y < -Const.WORLD_END_Y)
			||
			(Const.WORLD_END_Y < _Transform.localPosition.y))
		{
			// Leaving the bounds on either axis, in local coordinates, returns the bullet to the
			// pool.
			Init();
		}
		
	}
	
	
	
	// --------------------------------------------------
	// 初期化
	// --------------------------------------------------
	void Init()
	{
		_Transform.localPosition	= Const.DEF_POSITION;
		_Transform.localRotation	= Quaternion.identity;
		_Renderer.enabled			= false;
		_Collider.enabled			= false;
		_Speed						= 0.0f;
		_IsFire						= false;
		_GameObject.SetActive(false);
	}


	// --------------------------------------------------
	//	ダメージ処理
	// --------------------------------------------------
	void ApplyDamage( int dmg )
	{
		//--------------------
		Init();
	}
	
	
	// --------------------------------------------------
	//	発射
	// --------------------------------------------------
	public void FireStart( Transform startTransform, 
		                   float angleZ, 
		                   float speed, 
		                   float delay )
	{
		//--------------------
		_GameObject.SetActive(true);
		_IsFire = true;
		StartCoroutine	( Fire( startTransform, angleZ, speed, delay ));
	}
	
	
	
	// --------------------------------------------------
	//	発射
	// --------------------------------------------------
	IEnumerator Fire( Transform startTransform, float angleZ, float speed, float delay )
	{
		//--------------------
		if( 0.0f < delay )
			yield return new WaitForSeconds( delay );

		
		//--------------------
		_Renderer.enabled		= true;
		_Collider.enabled 		= true;
		// The launcher's localPosition is copied, not its world position.
		_Transform.localPosition= startTransform.localPosition;
		_Transform.localRotation= Quaternion.Euler(0.0f, 0.0f, angleZ );
		_Speed					= speed;
		
	}

}
