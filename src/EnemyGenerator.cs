/*
 * Owns a pool of 20 enemies, created up front in Awake, and releases them one at a time. On each
 * PLAY frame, AdventEnemy waits _AdventTime seconds and then fires the first idle enemy at x 0.9
 * and a random height. UpdateDifficulty periodically raises the enemy and bullet speeds, shortens
 * the spawn interval and speeds up the map scroll, each within its own cap.
 * ChangeEnemyAndDifficulty, which ScoreGui calls on a stage change, resets every enemy, swaps its
 * sprite clip and scales the difficulty again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour {

	private const int MAX_NUM_ENEMY = 20;
	
	public GameObject _PrefabEnemy;	
	public ScrollMap  _ScrollMap;
	public ScoreGui   _ScoreGui;
	
	public float _SpeedEnemy  = 0.4f;
	public float _SpeedBullet = 0.3f;
	
	private Transform _Transform;
	
	private List<EnemyCtrl> _EnemyList;
	private float _AdventTimeCnt			= 0.0f;
	public  float _AdventTime 				= 1.5f;
	private float _DifficultyTimeCnt 		= 0.0f;
	public  float _DifficultyUpTime 		= 3.0f;
	
	private Vector3 _TempVector3 = Vector3.zero;
	
	// Use this for initialization
	void Awake () {
		_Transform = transform;
		
		CreateEnemies(); // Instantiateは事前に呼んでおく（Instantiate時に負荷が高い）
	}
	
	// Update is called once per frame
	void Update () {	
		
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}
		
		AdventEnemy();
		
		// 難易度を上げる
		UpdateDifficulty();
	}
	
	private void CreateEnemies() {
		if(!_PrefabEnemy) { return; }
		
		// スケール
		Vector3 scale = Vector3.one;
		
		// 開始年度に合わせて生成
		int index = Save.GetPrefInt( Save.KEY_INT_LAST_MAP, 0 ); 
		_EnemyList = new List<EnemyCtrl>();
		for( int i = 0; i < MAX_NUM_ENEMY; i++ ) {	
			// 生成
			GameObject enemyObj = (GameObject)Instantiate ( _PrefabEnemy );
			enemyObj.transform.parent = _Transform;
			enemyObj.transform.localScale = scale;
			
			EnemyCtrl enemy = enemyObj.GetComponent<EnemyCtrl>();
			enemy._EnemyGenerator = this;
			
			// 生成はじめは一番はじめマップを呼ぶ
			ChangeType( enemy, index );
			
			// 受け取った情報をListに格納
			_EnemyList.Add( enemy );
		}
	}
	
	private void ChangeType( EnemyCtrl enemy, int index ) {
		// 0からはじまるインデックスを2桁に整える（String.Format）
		string enemyName = "Enemy" + string.Format("{0:D2}",index);
		enemy._Sprite.clipId = enemy._Sprite.GetClipIdByName( enemyName );
		enemy._Sprite.Play();
	}
	
	private void AdventEnemy() {
		_AdventTimeCnt += Time.deltaTime;
		
		// 一定時間経過するまでリターン
		if ( _AdventTimeCnt < _AdventTime ){
			return;
		}
	
		// The counter resets even when every enemy is busy, so that interval passes with no spawn.
		_AdventTimeCnt = 0.0f;
		
		// Listからまだ出現していないEnemyを探して一体出現させる
		foreach( EnemyCtrl enemy in _EnemyList ){
			// Enemies that are already firing are skipped; at most one enemy appears per interval.
			if( enemy._IsFire ) { continue; }
			
			_TempVector3.x = 0.9f;
			_TempVector3.y = Random.Range( -Const.CAN_MOVE_Y_MINUS, Const.CAN_MOVE_Y_PLUS );
			_TempVector3.z = 0.0f;
			enemy.FireStart ( _TempVector3, 0.0f, _SpeedEnemy, _SpeedBullet );
			break;
		}
	}
	
	private void UpdateDifficulty() {
		// 難易度を上げる
		_DifficultyTimeCnt += Time.deltaTime;
		if( _DifficultyUpTime < _DifficultyTimeCnt ) {
			_DifficultyTimeCnt  = 0.0f;
			// The step interval grows by 3.75% each time, for example 3.0 to 3.1125 to about 3.23,
			// until it reaches the cap of 15. The scroll speed is negative, so subtracting from it
			// makes the map scroll faster, down to the floor of -1.
			_DifficultyUpTime  *= 1.0375f;
			_AdventTime    		-= 0.02f;
			_SpeedEnemy    		+= 0.02f;
			_SpeedBullet   		+= 0.01f;
			_ScrollMap._Speed 	-= 0.01f;
		
			// 補正
			if( 15.0f < _DifficultyUpTime ){ _DifficultyUpTime = 15.0f; }
			// Starting from 1.5, the spawn interval reaches its floor of 0.25 after 63 steps of
			// 0.02.
			if( _AdventTime    < 0.25f )   { _AdventTime 	   = 0.25f; }
			if( 1.25f < _SpeedEnemy )      { _SpeedEnemy 	   = 1.25f; }
			if( 0.75f < _SpeedBullet )     { _SpeedBullet 	   = 0.75f; }
			if( _ScrollMap._Speed < -1.0f ){ _ScrollMap._Speed = -1.0f; }
		}	
	}
	
	// サポート用、敵を捉える
	public Transform GetAdventEnemy() {
		// This returns the first firing enemy in list order, or null when none is out.
		foreach( EnemyCtrl enemy in _EnemyList ) {
			if( enemy._IsFire ) {
				return enemy._Transform;
			}
		}
		
		return null;
	}
	
	public void AddScore( int val ) {
		_ScoreGui.AddScore( val );
	}
	
	public void AddKillCnt() {
		_ScoreGui.AddKillCnt( 1 );
	}
	
	// エネミーの変更と難易度を上げる
	public void ChangeEnemyAndDifficulty( int index ) {	
		foreach( EnemyCtrl enemy in _EnemyList ) {
			enemy.Init (); // 全員初期化
			
			ChangeType( enemy, index );	// 次の敵に変更
		}
		
		// 年度が変わるたび難易度が上がる
		_AdventTime 	  *= 0.95f;
		_SpeedEnemy 	  *= 1.05f;
		_SpeedBullet 	  *= 1.05f;
		_ScrollMap._Speed *= 1.05f;
	}
}
