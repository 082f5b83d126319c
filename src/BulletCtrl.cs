/*
 * Fires a small pool of enemy bullets at the player at a fixed interval. Awake caches the main
 * camera and the objects tagged as party and bullet parent, then instantiates
 * MAX_BULLET_NUM_SIMPLE bullets under the parent. Firing must first be enabled through SetState.
 * After that, Update adds up time only while the game state is PLAY and calls LockOnFire every
 * _AdventTime seconds. LockOnFire aims from this object to the player in screen space and gives
 * the angle and speed to the first idle bullet; if every pooled bullet is in flight, that shot is
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletCtrl : MonoBehaviour {
	#region Public
	
	/// <summary>
	/// Pool size, so at most this many bullets from one controller are in flight at once.
	/// </summary>
	public const int MAX_BULLET_NUM_SIMPLE = 3;	// 弾の最大数


	// -- Public Inspector パラメーター --
	public GameObject _PrefabBulletSimple;	// バレット
	public float _AdventTime = 1.75f;		// 発射時間
	#endregion
	
	
	// -- Private --
	Camera			_Camera;
	Transform		_Transform;
	Transform		_PlayerTransform;
	Transform		_BulletParentTransform;
	
	
	/// <summary>
	/// Filled in CreateBullets; stays null when no prefab is assigned.
	/// </summary>
	List<BulletSimple>	_BulletSimpleList;
	
	float	_SpeedBullet;	// 弾の速度
	float	_Time;			// 計測時間
	bool	_IsActive;		// 発射OnOff
	
	
	
	void Awake()
	{
		//--------------------
		_Camera			= Camera.main;
		_Transform		= transform;
		
		GameObject player				= GameObject.FindWithTag( Const.TAG_PARTY );
		if(player)
			_PlayerTransform = player.transform;
		
		GameObject bulletParent			= GameObject.FindWithTag( Const.TAG_BULLET_PARENT );
		if(bulletParent)
			_BulletParentTransform = bulletParent.transform;
			
		//--------------------
		CreateBullets();
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// The timer is also frozen outside PLAY, so the interval resumes where it stopped.
		if(( !_IsActive ) || (GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY ))
			return;

		//--------------------
		_Time += Time.deltaTime;	// 計測

		if( _Time < _AdventTime )
			return;

		// Reset rather than subtracting, so the frame's overshoot past _AdventTime is dropped.
		_Time = 0.0f;

		
		//--------------------
		LockOnFire( _SpeedBullet );
		
	}
	
	
	
	// ---------------------------------------------
	// 発射OnOff
	// ---------------------------------------------
	public void SetState( bool active, float speed )
	{
		//--------------------
		_IsActive = active;
		// The speed is handed over at fire time, so bullets already flying keep their old speed.
		_SpeedBullet = speed;
	}
	
	
	
	// --------------------------------------------------
	// 弾生成
	// --------------------------------------------------
	void CreateBullets()
	{
		//--------------------
		Vector3 scale = Vector3.one;
		

		//--------------------
		if(_PrefabBulletSimple)
		{
			_BulletSimpleList = new List<BulletSimple>();	// バレットのリストを生成

			for (int i = 0; i < MAX_BULLET_NUM_SIMPLE; ++i)
			{
				GameObject newObject 		= (GameObject)Instantiate( _PrefabBulletSimple );
				// If no object had the bullet-parent tag, this parent is null and the bullet sits
				// at the scene root.
				newObject.transform.parent	= _BulletParentTransform;
				newObject.transform.localScale = scale;
				
				// バレットのリストを生成
				BulletSimple ss = newObject.GetComponent<BulletSimple>();
				_BulletSimpleList.Add( ss );
			}
		}
	}
	
	
	
	/// <summary>
	/// プレイヤーをロックして発射
	/// </summary>
	/// <param name="speed">Speed.</param>
	void LockOnFire( float speed )
	{
		//--------------------
		Vector3 playerScreenPos	= _Camera.WorldToScreenPoint( _PlayerTransform.position );
		Vector3 enemyScreenPos	= _Camera.WorldToScreenPoint( _Transform.position );

	    // Atan2 measures from the screen X axis, and the -90 turns it into a rotation from +Y,
	    // along which BulletSimple moves; with the player straight above, Atan2 gives 90 and
	    // angleZ is 0.
	    float angleZ = Mathf.Atan2((playerScreenPos.y - enemyScreenPos.y), (playerScreenPos.x - enemyScreenPos.x)) * Mathf.Rad2Deg - 90f;

		
		//--------------------
		foreach( BulletSimple simpleBullet in _BulletSimpleList )
		{
			// Only idle bullets are used, and the break limits each shot to one bullet.
			if(simpleBullet._IsFire)
				continue;

			simpleBullet.FireStart( _Transform, angleZ, speed, 0.0f );	
			break;
		}
	}

	
}
