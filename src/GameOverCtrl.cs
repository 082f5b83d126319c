using UnityEngine;

public class GameOverCtrl : MonoBehaviour {
	public ScoreGui _ScoreGui;
	public PartyCtrl _PartyCtrl;
	public UILabel _LblScore;
	public UILabel _LblRun;
	public UILabel _LblKill;
	
	/// <summary>
	/// Shows the run's results, saves the bests and adds the run to the play logs.
	/// </summary>
	public void Show() {
		gameObject.SetActive(true);
		
		int score = _ScoreGui.GetScore();
		int run = _ScoreGui.GetRun();
		int kill = _ScoreGui.GetKillCnt();
		_LblScore.text = "SCORE:" + score + " ";
		_LblRun.text = "RUN:" + run + "m";
		_LblKill.text = "KILL:" + kill;
		
		if (Save.GetPrefInt(Save.KEY_INT_HI_SCORE, 0) < score) {
			Save.SetPrefInt(Save.KEY_INT_HI_SCORE, score);
		}
		if (Save.GetPrefInt(Save.KEY_INT_HI_RUN, 0) < run) {
			Save.SetPrefInt(Save.KEY_INT_HI_RUN, run);
		}
		
		Common.SetPlayLog(Save.KEY_INT_LOG_01, 1);
		Common.SetPlayLog(Save.KEY_INT_LOG_02, score);
		Common.SetPlayLog(Save.KEY_INT_LOG_03, run);
		Common.SetPlayLog(Save.KEY_INT_LOG_04, kill);
		string[] lvlKeys = { Save.KEY_INT_LOG_05, Save.KEY_INT_LOG_06, Save.KEY_INT_LOG_07 };
		for (int i = 0; i < lvlKeys.Length; i++) {
			Common.SetPlayLog(lvlKeys[i], _PartyCtrl._PlayerCtrls[i].GetComponent<PlayerStatus>()._Lvl);
		}
	}
	
	public void OnBtnExitClicked() {
		SoundManager.Instance.PlaySE("se_btn");
		Application.LoadLevel(Const.SCENE_MAIN_GAME);
	}
}
