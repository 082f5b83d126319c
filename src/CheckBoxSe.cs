/*
 * Binds the sound-effect checkbox to storage. UpdateCheckBox loads the saved flag, which defaults
 * to on, and OnActivate saves each change and applies it to SE volume.
 */
using UnityEngine;

public class CheckBoxSe : MonoBehaviour {
	public UICheckbox _CheckBox;
	public void UpdateCheckBox() {
		_CheckBox.isChecked = Save.GetPrefBool(Save.KEY_BOOL_SE_ON, true);
	}
	
	void OnClick() {
		SoundManager.Instance.PlaySE("se_check");
	}
	
	void OnActivate(bool isChecked) {
		Save.SetPrefBool(Save.KEY_BOOL_SE_ON, isChecked);
		SoundManager.Instance.SetVolumeSE(isChecked);
	}
}
