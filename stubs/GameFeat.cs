// Stand-in for the GameFeat ad SDK; ad services are not rebuilt.
using UnityEngine;

public static class GameFeat {
	public static void ShowAd() {
		Debug.Log("GameFeat: ad shown");
	}
}
