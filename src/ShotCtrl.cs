/*
 * Fires the player's shots from fixed pools. InitShots records the player type and instantiates 50
 * shots of that type, and StartFire rate-limits volleys and dispatches to the type's routine. Each
 * routine clamps the level, fills the shared offset and angle arrays, and launches the first
 * pooled shots whose _IsFire is clear. Shots reset themselves, so each pool is reused rather than
 * grown. InitShots must run before StartFire, or the type's list is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShotCtrl : MonoBehaviour {
	public const int MAX_NUM_ARRAY = 50;
	public const float SPEED_SHOT = 2.0f;
	public const float SPEED_TRACKING_SHOT = 1.75f;
	
	public float IntervalShot = 0.2f;
	
	public GameObject _PrefabShotSimple;
	public GameObject _PrefabShotSlanting;
	public GameObject _PrefabShotTracking;
	public Transform _ShotParentTransform;
	public EnemyGenerator _EnemyGenerator;
	
	private Transform _Transform;
	private Transform _ParentTransform;
	
	private List<ShotSimple> _ShotSimpleList;
	private List<ShotSimple> _ShotSlantingList;
	private List<ShotTracking> _ShotTrackingList;
	
	/// <summary>
	/// Starts at 0, so nothing fires until IntervalShot seconds after the level loads.
	/// </summary>
	private float _LastShot;
	private Vector3 _TempVector3 = Vector3.zero;
	/// <summary>
	/// Per-volley y offsets and z angles, indexed by shot number within the volley.
	/// </summary>
	private float[] _ArrPosYs = new float[MAX_NUM_ARRAY];
	private float[] _ArrAngleZs = new float[MAX_NUM_ARRAY];
	
	private Const.PLAYER_TYPE _PlayerType;
	private PlayerStatus _PlayerStatus;
	
	//-------------------------------------------------------------------------
	// MonoBehaviour functions
	//-------------------------------------------------------------------------
	void Awake() {
		_Transform = transform;
		_ParentTransform = transform.parent;
		_PlayerStatus = GetComponent<PlayerStatus>();
	}
	
	//-------------------------------------------------------------------------
	// Public functions
	//-------------------------------------------------------------------------
	public void InitShots(Const.PLAYER_TYPE type) {
		_PlayerType = type;
		
		Vector3 scale = Vector3.one;
		switch (_PlayerType) {
		case Const.PLAYER_TYPE.SIMPLE:
			// With no prefab assigned, no pool is built and this type's list stays null.
			if (!_PrefabShotSimple) {
				return;
			}
			// A repeat call replaces the list with 50 new instances; the earlier instances stay in
			// the scene but are no longer fired.
			_ShotSimpleList = new List<ShotSimple>();
			for (int i = 0; i < MAX_NUM_ARRAY; i++) {
				GameObject shot = (GameObject)Instantiate(_PrefabShotSimple);
				shot.transform.parent = _ShotParentTransform;
				shot.transform.localScale = scale;
				_ShotSimpleList.Add(shot.GetComponent<ShotSimple>());
			}
			break;
		case Const.PLAYER_TYPE.SLANTING:
			if (!_PrefabShotSlanting) {
				return;
			}
			// SLANTING also pools ShotSimple; only the angles passed to FireStart differ.
			_ShotSlantingList = new List<ShotSimple>();
			for (int i = 0; i < MAX_NUM_ARRAY; i++) {
				GameObject shot = (GameObject)Instantiate(_PrefabShotSlanting);
				shot.transform.parent = _ShotParentTransform;
				shot.transform.localScale = scale;
				_ShotSlantingList.Add(shot.GetComponent<ShotSimple>());
			}
			break;
		case Const.PLAYER_TYPE.TRACKING:
			if (!_PrefabShotTracking) {
				return;
			}
			_ShotTrackingList = new List<ShotTracking>();
			for (int i = 0; i < MAX_NUM_ARRAY; i++) {
				GameObject shot = (GameObject)Instantiate(_PrefabShotTracking);
				shot.transform.parent = _ShotParentTransform;
				shot.transform.localScale = scale;
				_ShotTrackingList.Add(shot.GetComponent<ShotTracking>());
			}
			break;
		case Const.PLAYER_TYPE.SHOTGUN:
			break;
		case Const.PLAYER_TYPE.SIDEBACK:
			break;
		case Const.PLAYER_TYPE.BOMB:
			break;
		}
	}
	
	/// <summary>
	/// Zeroes both arrays so that slots past the current volley never keep values from an earlier
	/// one.
	/// </summary>
	void InitArray() {
		for (int i = 0; i < MAX_NUM_ARRAY; i++) {
			_ArrPosYs[i] = 0;
		}
		for (int i = 0; i < MAX_NUM_ARRAY; i++) {
			_ArrAngleZs[i] = 0;
		}
	}
	
	public void StartFire(int lvlShot) {
		float now = Time.timeSinceLevelLoad;
		// A level of 0 or less, or a call within IntervalShot of the last volley, fires nothing.
		// Example: last volley at 3.00 s, so a call at 3.15 s returns and one at 3.25 s fires.
		if (lvlShot <= 0 || now - _LastShot < IntervalShot) {
			return;
		}
		// Set before dispatch, so the interval restarts even when the routine finds no free shot
		// or no target.
		_LastShot = now;
		switch (_PlayerType) {
		case Const.PLAYER_TYPE.SIMPLE:
			SimpleFire(lvlShot, SPEED_SHOT);
			break;
		case Const.PLAYER_TYPE.SLANTING:
			SlantingFire(lvlShot, SPEED_SHOT);
			break;
		case Const.PLAYER_TYPE.TRACKING:
			TrackingFire(lvlShot, SPEED_TRACKING_SHOT);
			break;
		case Const.PLAYER_TYPE.SHOTGUN:
			break;
		case Const.PLAYER_TYPE.SIDEBACK:
			break;
		case Const.PLAYER_TYPE.BOMB:
			break;
		}
	}
	
	//-------------------------------------------------------------------------
	// Private functions
	//-------------------------------------------------------------------------
	void SimpleFire(int shotNum, float speed) {
		if (shotNum < 1) {
			return;
		}
		shotNum = Const.MAX_LVL_SIMPLE < shotNum ? Const.MAX_LVL_SIMPLE : shotNum;
		InitArray();
		float basePosY = 0.05f;
		// Centres the shots 0.05 apart around the player: 4 shots give -0.075, -0.025, 0.025 and
		// 0.075, and 1 shot gives 0.
		_ArrPosYs[0] = -(basePosY * (shotNum - 1) / 2);
		for (int i = 1; i < shotNum; i++) {
			_ArrPosYs[i] = _ArrPosYs[i - 1] + basePosY;
		}
		
		int j = 0;
		// Takes free shots in list order; if fewer than shotNum are free, the volley is smaller.
		foreach (var item in _ShotSimpleList) {
			if (item._IsFire) {
				continue;
			}
			// The spawn point is 0.1 ahead on x of the summed parent and player local positions.
			_TempVector3.x = _ParentTransform.localPosition.x + _Transform.localPosition.x + 0.1f;
			_TempVector3.y = _ParentTransform.localPosition.y + _Transform.localPosition.y + _ArrPosYs[j];
			_TempVector3.z = _ParentTransform.localPosition.z + _Transform.localPosition.z;
			item.FireStart(_TempVector3, 0.0f, speed, _PlayerStatus);
			j++;
			if (shotNum <= j) {
				break;
			}
		}
	}
	
	void SlantingFire(int shotNum, float speed) {
		if (shotNum < 1) {
			return;
		}
		
		shotNum = Const.MAX_LVL_SLANTING < shotNum ? Const.MAX_LVL_SLANTING : shotNum;
		InitArray();
		
		// Odd slots sit 0.1 up at 25, 35 and so on; even slots sit 0.1 down at 335, 325 and so on.
		// Level 4 gives angles 335, 25, 325, 35, and a single shot goes down at 335.
		float baseAngleZ = 10.0f;
		float angleZPlus = 15.0f;
		float angleZMinus = 345.0f;
		int plusCnt = 1;
		int minusCnt = 1;
		for (int i = 0; i < shotNum; i++) {
			if (i % 2 == 1) {
				_ArrPosYs[i] = 0.1f;
				_ArrAngleZs[i] = angleZPlus + baseAngleZ * plusCnt;
				plusCnt++;
			} else {
				_ArrPosYs[i] = -0.1f;
				_ArrAngleZs[i] = angleZMinus - baseAngleZ * minusCnt;
				minusCnt++;
			}
		}
		
		int j = 0;
		foreach (var item in _ShotSlantingList) {
			if (item._IsFire) {
				continue;
			}
			_TempVector3.x = _ParentTransform.localPosition.x + _Transform.localPosition.x + 0.1f;
			_TempVector3.y = _ParentTransform.localPosition.y + _Transform.localPosition.y + _ArrPosYs[j];
			_TempVector3.z = _ParentTransform.localPosition.z + _Transform.localPosition.z;
			// The rotation makes ShotSimple's local-x movement carry the shot diagonally.
			item.FireStart(_TempVector3, _ArrAngleZs[j], speed, _PlayerStatus);
			j++;
			if (shotNum <= j) {
				break;
			}
		}
	}
	
	void TrackingFire(int shotNum, float speed) {
		if (shotNum < 1) {
			return;
		}
		
		// With no target from GetAdventEnemy, the volley fires nothing.
		Transform target = _EnemyGenerator.GetAdventEnemy();
		if (target == null) {
			return;
		}
		
		shotNum = Const.MAX_LVL_TRACKING < shotNum ? Const.MAX_LVL_TRACKING : shotNum;
		InitArray();
		
		// Shot j appears 0.2 × j seconds after the volley starts.
		float baseDelay = 0.2f;
		float angleZPlus = 90.0f;
		float angleZMinus = 270.0f;
		float angleZPlusMinus = 15.0f;
		int plusCnt = 0;
		int minusCnt = 0;
		int cnt = 0;
		// Even slots take 270, 285 and so on, which heads along +x; odd slots take 90, 75 and so
		// on, which heads along -x. Each further pair tilts 15° toward +y, so level 4 gives 270,
		// 90, 285, 75.
		while (cnt < shotNum) {
			if (cnt % 2 == 1) {
				_ArrAngleZs[cnt] = angleZPlus - angleZPlusMinus * plusCnt;
				plusCnt++;
			} else {
				_ArrAngleZs[cnt] = angleZMinus + angleZPlusMinus * minusCnt;
				minusCnt++;
			}
			cnt++;
		}
		
		int j = 0;
		foreach (var item in _ShotTrackingList) {
			if (item._IsFire) {
				continue;
			}
			// Passes the transforms rather than a position, so the spawn point is read after the
			// delay.
			item.FireStart(_ParentTransform, _Transform, _ArrAngleZs[j], speed, baseDelay * j, target, _PlayerStatus);
			j++;
			if (shotNum <= j) {
				break;
			}
		}
	}
}
