using UnityEngine;

public class PlayLogCtrl : MonoBehaviour {
	/// <summary>
	/// One label per play log, 01 to 07 in order.
	/// </summary>
	public UILabel[] _LblLogs;
	
	public void Show() {
		gameObject.SetActive(true);
		string[] keys = {
			Save.KEY_INT_LOG_01, Save.KEY_INT_LOG_02, Save.KEY_INT_LOG_03, Save.KEY_INT_LOG_04,
			Save.KEY_INT_LOG_05, Save.KEY_INT_LOG_06, Save.KEY_INT_LOG_07
		};
		for (int i = 0; i < keys.Length; i++) {
			_LblLogs[i].text = Common.GetPlayLog(keys[i]).ToString();
		}
	}
	
	public void OnBtnReturnClicked() {
		SoundManager.Instance.PlaySE("se_btn");
		gameObject.SetActive(false);
	}
}
