/*
 * Plays a click sound and opens the leaderboard, but deactivates its own object in Start.
 */
using UnityEngine;

public class BtnGameCenter : MonoBehaviour {
	
	// Use this for initialization
	void Start() {
		gameObject.SetActive(false);
	}
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_btn");
		GameCenterManager.Instance.ShowLeaderBoard();
	}
}
