using UnityEngine;

public class GameCenterManager : MonoBehaviour {
	public static GameCenterManager Instance;
	
	void Awake() {
		Instance = this;
	}
	
	public void ShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}
}
