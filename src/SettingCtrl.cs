using UnityEngine;

public class SettingCtrl : MonoBehaviour {
	public CheckBoxBgm _CheckBoxBgm;
	public CheckBoxSe _CheckBoxSe;
	
	public void Show() {
		gameObject.SetActive(true);
		_CheckBoxBgm.UpdateCheckBox();
		_CheckBoxSe.UpdateCheckBox();
	}
	
	public void OnBtnReturnClicked() {
		SoundManager.Instance.PlaySE("se_btn");
		gameObject.SetActive(false);
	}
}
