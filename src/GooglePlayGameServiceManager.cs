using UnityEngine;

public class GooglePlayGameServiceManager : MonoBehaviour {
	public static GooglePlayGameServiceManager Instance;
	
	void Awake() {
		Instance = this;
	}
	
	public void ShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}
}
