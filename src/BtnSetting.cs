/*
 * Plays a click sound and shows the settings panel through its assigned SettingCtrl.
 */
using UnityEngine;

public class BtnSetting : MonoBehaviour {
	public SettingCtrl _SettingCtrl;
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_btn");
		_SettingCtrl.Show();
	}
}
