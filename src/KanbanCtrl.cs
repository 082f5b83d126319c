/*
 * Shows a best-run sign at most once per scene. Awake writes the saved best distance into the text
 * and hides the object. Advent reveals it the first time only, and while playing the sign scrolls
 * with the map until it reaches x of -2 or less, where it hides again.
 */
using UnityEngine;

public class KanbanCtrl : MonoBehaviour {

	public ScrollMap _ScrollMap;
	public tk2dTextMesh _TextMesh;
	
	public bool		 _IsAdvent 	   = false; // 広告状態判定
	
	private float	 _ScaleRate;

	// 非表示用
	private GameObject _GameObject;
	private Transform  _Transform;

	private void Awake () {
		_GameObject = gameObject;
		_Transform	 = transform;
		
		_ScaleRate	 = HardwareManager.Instance.GetScaleRate();
		
		int bestRun	 = Save.GetPrefInt ( Save.KEY_INT_HI_RUN, 0 );
		
		_TextMesh.text = "MY BEST\n" + bestRun + "m";
		_TextMesh.Commit ();
		
		_GameObject.SetActive ( false );
	
	}
	
	private void Update () {
		
		if( GameStateManager.Instance.GetState () != GameStateManager.STATE.PLAY ){
			return;	
		}

		// 移動
		_Transform.Translate ( _ScaleRate * _ScrollMap._Speed * Time.deltaTime, 0, 0 );
		
		// 画面外判定
		if( _Transform.localPosition.x <= -2.0f ) {
			_GameObject.SetActive ( false );	
		}
	}
	
	// 看板
	public void Advent() {
		if( _IsAdvent ) { return; }
		_IsAdvent = true;
		
		_GameObject.SetActive ( true );
	}
	
}
