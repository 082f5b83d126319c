/*
 * Tracks the score, run distance and kill count for the HUD. While playing, every 0.1 seconds of
 * game time it adds the map's absolute scroll speed as metres. It reveals the best-run sign once
 * the run is within 5 m of the saved best. At each multiple of _AmountDistanceChangeStage it
 * starts ChangeStage, which holds the state at FLASH while FlashCtrl shows the flash, the map and
 * enemies advance, and the flash hides again.
 */
using UnityEngine;
using System.Collections;

public class ScoreGui : MonoBehaviour {
	
	public UILabel 		 _LblScore;
	public UILabel 		 _LblRun;
	public ScrollMap 	 _ScrollMap;
	public EnemyGenerator _EnemyGenerator;
	
	public FlashCtrl	  _FlashCtrl;
	public KanbanCtrl     _KanbanCtrl;
	
	public int _AmountDistanceChangeStage  = 1000;
		
	private int _ScoreVal		 		   = 0;
	private float _RunVal		 		   = 0;
	private int _KillCnt		 		   = 0;
	private float _TimerRun 	 		   = 0.0f;
	private int   _LastStageFlashVal 	   = 0;
		
	private int _BestRun = 0;
	
	// Use this for initialization
	private void Awake() {
		_BestRun = Save.GetPrefInt ( Save.KEY_INT_HI_RUN, 0 );
	}
	
	private void Update() {
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}
		
		// スクロールスピードNのとき、.1s当たり、Nm
		_TimerRun += Time.deltaTime;
		if( 0.1f < _TimerRun ) {
			// Subtracting 0.1 rather than zeroing the timer keeps the leftover time. At a speed of
			// -0.5, this adds 0.5 m per tick, or 5 m per second.
			_TimerRun -= 0.1f;
			float runAdditionalVal = Mathf.Abs(_ScrollMap._Speed);
			AddRun( runAdditionalVal );
		}
		
		// 記録ギリギリの場合、看板を広告する
		if( ! _KanbanCtrl._IsAdvent
		 && 0 < _BestRun
		 && _BestRun-5 <= _RunVal ) {
			_KanbanCtrl.Advent();	// 看板を表示
		}
	}
	
	// スコアに得点値を加算
	public void AddScore( int val ) {
		_ScoreVal += val;
		
		// Score and kill counts are capped at Const.INT_MAX_VAL rather than being allowed to grow
		// without limit.
		if( Const.INT_MAX_VAL < _ScoreVal ) { _ScoreVal = Const.INT_MAX_VAL; }
		
		_LblScore.text = "SCORE:" + _ScoreVal + " ";
	}
	
	public int GetScore() {
		return _ScoreVal;
	}
	
	// スコアに走行値を加算
	private void AddRun( float val ) {
		_RunVal += val;
		
		// 999999999以下に丸める
		if( Const.INT_MAX_VAL < (int)_RunVal ) { _RunVal = 1000000000.0f; }
		
		// 表示
		_LblRun.text = "RUN:" + (int)_RunVal + "m";
		
		// 年度切り替え
		if( (0 < (int)_RunVal)
		 && ( (int)_RunVal % _AmountDistanceChangeStage == 0 )
		 && (_LastStageFlashVal < (int)_RunVal) ) {
			_LastStageFlashVal = (int)_RunVal;
			
			// フラッシュ演出
			StartCoroutine(ChangeStage());
		}
	}
	
	private IEnumerator ChangeStage() {
		// フェードイン中はゲームが停止する
		GameStateManager.Instance.SetState( GameStateManager.STATE.FLASH );
		
		// フラッシュ演出開始
		yield return StartCoroutine( _FlashCtrl.Show () );
		
		// マップの変更（背景、隕石、看板）
		int nextIndex = _ScrollMap.NextMap();
		
		_EnemyGenerator.ChangeEnemyAndDifficulty( nextIndex );
		
		// フラッシュ演出終了まで待機
		yield return StartCoroutine( _FlashCtrl.Hide () );
		
		// フェードアウトのあとプレイに戻る
		GameStateManager.Instance.SetState( GameStateManager.STATE.PLAY );
	}
	
	public int GetRun() {
		return (int)_RunVal;
	}
	
	// 敵を倒すたび、キルカウント + 1
	public void AddKillCnt( int val ) {
		_KillCnt += val;
		
		// 999999999以下に丸める
		if( Const.INT_MAX_VAL < _KillCnt ) { _KillCnt = Const.INT_MAX_VAL; }
	}
	
	public int GetKillCnt() {
		return _KillCnt;
	}
}
