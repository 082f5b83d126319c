/*
 * Plays a click sound and opens the Google Play game services leaderboard.
 */
using UnityEngine;

public class BtnGooglePlayGameService : MonoBehaviour {
	
	void Start() {
	}
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_btn");
		GooglePlayGameServiceManager.Instance.ShowLeaderBoard();
	}
}
