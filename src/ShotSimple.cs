/*
 * Pooled straight-moving player shot. FireStart places, rotates and shows it, and Update moves it
 * along its local x axis while the state is PLAY. Init returns it to the pool when it leaves the
 * world bounds or when its hit animation ends. A hit sends damage 2 to the collider it struck and
 * gives the firing player 1 exp.
 */
using UnityEngine;

public class ShotSimple : MonoBehaviour {
	private const int SHOT_DMG = 2;
	
	/// <summary>
	/// True from FireStart until Init; ShotCtrl skips shots with this set.
	/// </summary>
	public bool _IsFire;
	public bool _IsHit;
	
	public GameObject _ObjHit;
	public tk2dAnimatedSprite _AnimHit;
	
	private float _ScaleRate;
	private GameObject _GameObject;
	private Transform _Transform;
	private Renderer _Renderer;
	private Collider _Collider;
	private float _Speed;
	private PlayerStatus _PlayerStatus;
	void Awake() {
		_GameObject = this.gameObject;
		_Transform = this.transform;
		_Renderer = this.renderer;
		_Collider = this.collider;
		Init();
	}
	
	void Start() {
		// Speed multiplier from HardwareManager, read once.
		_ScaleRate = HardwareManager.Instance.GetScaleRate();
	}
	
	void Update() {
		if (GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY) {
			return;
		}
		// Parked or unlaunched shots stay still, and so does a hit shot while its animation plays.
		if (!_IsFire || _IsHit|| _Speed <= 0) {
			return;
		}
		// Example: scale 1, speed 2 and a 0.016 s frame move the shot 0.032 units.
		float moveValue = _ScaleRate * _Speed * Time.deltaTime;
		_Transform.Translate(moveValue, 0, 0);
		if (_Transform.localPosition.x < -Const.WORLD_END_X || Const.WORLD_END_X < _Transform.localPosition.x ||
			_Transform.localPosition.y < -Const.WORLD_END_Y || Const.WORLD_END_Y < _Transform.localPosition.y) {
			Init();
		}
	}
	
	/// <summary>
	/// Resets the shot to its pooled state: parked at DEF_POSITION, hidden, non-colliding, inactive
	/// and with its flags cleared.
	/// </summary>
	void Init() {
		_Transform.localPosition = Const.DEF_POSITION;
		_Transform.localRotation = Quaternion.identity;
		_Renderer.enabled = false;
		_Collider.enabled = false;
		
		_Speed = 0;
		_IsFire = false;
		_IsHit = false;
		
		_ObjHit.SetActive(false);
		_GameObject.SetActive(false);
	}
	
	public void FireStart(Vector3 startPos, float angleZ, float speed, PlayerStatus playerStatus) {
		// The object is activated first so that Update runs again; startPos is local to the shot's
		// parent.
		_GameObject.SetActive(true);
		_Renderer.enabled = true;
		_Collider.enabled = true;
		_IsFire = true;
		
		_Transform.localPosition = startPos;
		_Transform.localRotation = Quaternion.Euler(0, 0, angleZ);
		_Speed = speed;
		_PlayerStatus = playerStatus;
	}
	
	void OnTriggerEnter(Collider c) {
		// Only the first contact counts; later triggers before Init are ignored.
		if (_IsHit) {
			return;
		}
		
		_IsHit = true;
		SoundManager.Instance.PlaySE("se_shot");
		
		_Renderer.enabled = false;
		_Collider.enabled = false;
		_ObjHit.SetActive(true);
		
		_AnimHit.Play();
		// When the clip completes, HitCompleteDelegate resets the shot to the pool.
		_AnimHit.animationCompleteDelegate = HitCompleteDelegate;
		
		c.SendMessage(Const.METHOD_APPLY_DMG, SHOT_DMG, SendMessageOptions.DontRequireReceiver);
		
		// The collider is enabled only by FireStart, which also sets _PlayerStatus.
		_PlayerStatus.GetExp(1);
	}
	
	void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		Init();
	}
}
