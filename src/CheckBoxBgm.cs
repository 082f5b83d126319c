/*
 * Binds the BGM checkbox to storage. UpdateCheckBox loads the saved flag, which defaults to on,
 * and OnActivate saves each change and applies it to music volume.
 */
using UnityEngine;

public class CheckBoxBgm : MonoBehaviour {
	public UICheckbox _CheckBox;
	public void UpdateCheckBox() {
		_CheckBox.isChecked = Save.GetPrefBool(Save.KEY_BOOL_BGM_ON, true);
	}
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_check");
	}
	
	void OnActivate(bool isChecked) {
		Save.SetPrefBool(Save.KEY_BOOL_BGM_ON, isChecked);
		SoundManager.Instance.SetVolumeBGM(isChecked);
	}
}
