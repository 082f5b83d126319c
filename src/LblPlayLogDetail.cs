/*
 * Turns on shrink-to-fit for the play-log detail label when the system language is not Japanese.
 */
using UnityEngine;

public class LblPlayLogDetail : MonoBehaviour {
	public UILabel _LblPlaylogDetail;
	
	void Awake() {
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			_LblPlaylogDetail.shrinkToFit = true;
		}
	}
}
