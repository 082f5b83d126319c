using UnityEngine;

public class GameStateManager : MonoBehaviour {
	public enum STATE { NONE, START, PLAY, PAUSE, LVLUP, FLASH, GAMEOVER }
	
	public static GameStateManager Instance;
	
	private STATE _State = STATE.NONE;
	
	void Awake() {
		Instance = this;
	}
	
	public STATE GetState() {
		return _State;
	}
	
	public void SetState(STATE state) {
		_State = state;
	}
}
