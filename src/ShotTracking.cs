/*
 * Pooled homing player shot. FireStart activates it and starts a coroutine that, after an optional
 * delay, places it beside the player with its angle, speed and target, and shows it. While the
 * state is PLAY, Update turns it toward the target on screen at a turn rate that grows over time,
 * then moves it along its local y axis. Init returns it to the pool on leaving the bounds or after
 * its hit animation, and a hit deals damage 1 and gives the player 1 exp.
 */
using UnityEngine;
using System.Collections;

public class ShotTracking : MonoBehaviour {
	private const int SHOT_DMG = 1;
	
	public bool _IsFire;
	public bool _IsHit;
	
	public GameObject _Hit;
	public tk2dAnimatedSprite _AnimHit;
	
	private float _ScaleRate;
	private GameObject _GameObject;
	private Transform _Transform;
	private Transform _TargetTransform;
	private Renderer _Renderer;
	private Collider _Collider;
	
	public Camera _Camera;
	public float _TurnRate = 5;
	/// <summary>
	/// Growth of the turn rate per second: after 0.5 s the default rate is 5 + 9 = 14.
	/// </summary>
	public float _TurnRateAcceleration = 18;
	
	private float _Speed;
	private float _DefaultTurnRate;
	
	private Vector3 _TempVector3 = Vector3.zero;
	
	private PlayerStatus _PlayerStatus;
	
	void Awake() {
		_GameObject = this.gameObject;
		_Transform = this.transform;
		_Renderer = this.renderer;
		_Collider = this.collider;
		// Replaces any inspector value with the main camera.
		_Camera = Camera.main;
		// Keeps the inspector turn rate so that Init can restore it.
		_DefaultTurnRate = _TurnRate;
		Init();
	}
	
	void Start() {
		_ScaleRate = HardwareManager.Instance.GetScaleRate();
	}
	
	void Update() {
		if (GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY) {
			return;
		}
		// During the spawn delay, _Speed is 0 and the target is null, so the shot neither moves
		// nor steers.
		if (!_IsFire || _IsHit || _Speed <= 0 || _TargetTransform == null) {
			return;
		}
		
		// A target parked at DEF_POSITION counts as gone, and the shot keeps flying on its current
		// heading.
		if (_TargetTransform.localPosition != Const.DEF_POSITION) {
			Vector3 screenTarget = _Camera.WorldToScreenPoint(_TargetTransform.position);
			Vector3 screenShot = _Camera.WorldToScreenPoint(_Transform.position);
			// Subtracts 90 because the shot flies along its local +y; a target directly to the
			// right gives 0 − 90 = −90.
			float targetAngleZ = Mathf.Atan2(screenTarget.y - screenShot.y, screenTarget.x - screenShot.x) * Mathf.Rad2Deg - 90.0f;
			// Covers rate × deltaTime of the remaining angle each frame (rate 5 at 0.02 s closes
			// 10%) and snaps once that fraction reaches 1.
			targetAngleZ = Mathf.LerpAngle(_Transform.eulerAngles.z, targetAngleZ, _TurnRate * Time.deltaTime);
			_Transform.rotation = Quaternion.Euler(0, 0, targetAngleZ);
			_TurnRate += _TurnRateAcceleration * Time.deltaTime;
		}
		
		float moveValue = _ScaleRate * _Speed * Time.deltaTime;
		// Local-y movement makes the heading set above decide the direction.
		_Transform.Translate(0, moveValue, 0);
		
		if (_Transform.localPosition.x < -Const.WORLD_END_X || Const.WORLD_END_X < _Transform.localPosition.x ||
			_Transform.localPosition.y < -Const.WORLD_END_Y || Const.WORLD_END_Y < _Transform.localPosition.y) {
			Init();
		}
	}
	
	/// <summary>
	/// Also clears the target and restores the turn rate, so a reused shot steers like a new one.
	/// </summary>
	void Init() {
		_TargetTransform = null;
		_Transform.localPosition = Const.DEF_POSITION;
		_Transform.localRotation = Quaternion.identity;
		_Renderer.enabled = false;
		_Collider.enabled = false;
		
		_Speed = 0;
		_TurnRate = _DefaultTurnRate;
		
		_IsFire = false;
		_IsHit = false;
		
		_Hit.SetActive(false);
		_GameObject.SetActive(false);
	}
	
	public void FireStart(Transform partyTransform, Transform playerTransform, float angleZ, float speed, float delay, Transform targetTransform, PlayerStatus playerStatus) {
		_GameObject.SetActive(true);
		// The shot is marked fired before it becomes visible, so ShotCtrl won't reuse it during
		// the delay.
		_IsFire = true;
		StartCoroutine(Fire(partyTransform, playerTransform, angleZ, speed, delay, targetTransform, playerStatus));
	}
	
	IEnumerator Fire(Transform partyTransform, Transform playerTransform, float angleZ, float speed, float delay, Transform targetTransform, PlayerStatus playerStatus) {
		if (0 < delay) {
			yield return new WaitForSeconds(delay);
		}
		_Renderer.enabled = true;
		_Collider.enabled = true;
		
		// Reads the positions after the delay, so a delayed shot starts from where the player is
		// at that moment, 0.1 ahead on x.
		_TempVector3.x = partyTransform.localPosition.x + playerTransform.localPosition.x + 0.1f;
		_TempVector3.y = partyTransform.localPosition.y + playerTransform.localPosition.y;
		_TempVector3.z = partyTransform.localPosition.z + playerTransform.localPosition.z;
		_Transform.localPosition = _TempVector3;
		_Transform.localRotation = Quaternion.Euler(0, 0, angleZ);
		_Speed = speed;
		_TargetTransform = targetTransform;
		_PlayerStatus = playerStatus;
	}
	
	void OnTriggerEnter(Collider c) {
		// Only the first contact counts until Init.
		if (_IsHit) {
			return;
		}
		
		_IsHit = true;
		SoundManager.Instance.PlaySE("se_shot");
		
		_Renderer.enabled = false;
		_Collider.enabled = false;
		_Hit.SetActive(true);
		
		_AnimHit.Play();
		_AnimHit.animationCompleteDelegate = HitCompleteDelegate;
		
		c.SendMessage(Const.METHOD_APPLY_DMG, SHOT_DMG, SendMessageOptions.DontRequireReceiver);
		
		_PlayerStatus.GetExp(1);
	}
	
	void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		Init();
	}
}
