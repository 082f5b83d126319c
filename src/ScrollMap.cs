/*
 * Scrolls a map backdrop left while the game is in START or PLAY, looping it back to a fixed start
 * position. It also shows one map from a list, storing the chosen index in saved preferences so
 * the next session resumes on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollMap : MonoBehaviour {
	public List<GameObject> _ObjMaps;
	public float _Speed = -0.5f;
	
	private Transform _Transform;
	private float _ScaleRate;
	private Vector3 _DefPosition = new Vector3(-0.9986f, -0.65f, 5);
	
	void Awake() {
		_Transform = transform;
		_ScaleRate = HardwareManager.Instance.GetScaleRate();
	}
	
	void Start() {
		ChangeMap(Save.GetPrefInt(Save.KEY_INT_LAST_MAP, 0));
	}
	
	void Update() {
		if (GameStateManager.Instance.GetState() != GameStateManager.STATE.START &&
			GameStateManager.Instance.GetState() != GameStateManager.STATE.PLAY) {
			return;
		}
		
		// Movement scales with the hardware scale rate and frame time; a negative speed moves
		// left.
		_Transform.Translate(_ScaleRate * _Speed * Time.deltaTime, 0, 0);
		
		// Past x = -2.5986 the backdrop snaps back to _DefPosition so the scroll loops.
		if (_Transform.localPosition.x <= (-1.0f - (1.5986f))) {
			_Transform.localPosition = _DefPosition;
		}
	}
	
	public int NextMap() {
		int index = Save.GetPrefInt(Save.KEY_INT_LAST_MAP, 0);
		int changeIndex = 0;
		
		// On the last map the index wraps to 0: with three maps, index 2 gives 0.
		if ((_ObjMaps.Count - 1) <= index) {
			changeIndex = 0;
		}
		else {
			changeIndex = index + 1;
		}
		ChangeMap(changeIndex);
		return changeIndex;
	}
	
	private void ChangeMap(int index) {
		int i = 0;
		
		// Only the object at index is activated; an out-of-range index leaves all inactive but is
		// still saved.
		foreach (GameObject o in _ObjMaps) {
			if (i == index) {
				o.SetActive(true);
			}
			else {
				o.SetActive(false);
			}
			
			++i;
		}
		
		Save.SetPrefInt(Save.KEY_INT_LAST_MAP, index);
	}
}
