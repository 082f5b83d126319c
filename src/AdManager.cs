using UnityEngine;

public class AdManager : MonoBehaviour {
	public static AdManager Instance;
	
	public bool _ForceHide;
	
	void Awake() {
		Instance = this;
	}
	
	public void ShowGameFeatAd() {
		GameFeat.ShowAd();
	}
}
