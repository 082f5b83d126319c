/*
 * Plays a click sound and shows the play-log panel through its assigned PlayLogCtrl.
 */
using UnityEngine;

public class BtnPlayLog : MonoBehaviour {
	public PlayLogCtrl _PlayLogCtrl;
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_btn");
		_PlayLogCtrl.Show();
	}
}
