/*
 * Holds the shared constants: store links, value limits, the local bounds and parking spot used
 * for pooled shots, tag, message and scene names, per-type shot caps, and the player types that
 * ShotCtrl switches on.
 */
using UnityEngine;

public class Const : MonoBehaviour {
	public const string APP_VERSION = "1.0.0";
	
	public const string URL_APP_STORE_US = "https://itunes.apple.com/us/app/ghost-busters/idYOUR_APP_ID";
	public const string URL_APP_STORE_JP = "https://itunes.apple.com/jp/app/ghost-busters/idYOUR_APP_ID";
	public const string URL_GOOGLE_PLAY = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
	public const string URL_GAME_PAGE = "http://gamepage.example/app/gandb.html";
	
	public const int PLAY_CNT_ASK_FOR_REVIEW = 5;
	
	public const int INT_MAX_VAL = 999999999;
	
	/// <summary>
	/// Pooled bullets and enemies are reset beyond these local bounds.
	/// </summary>
	public const float WORLD_END_X = 1.0f;
	public const float WORLD_END_Y = 0.7f;
	
	public const float CAN_MOVE_X_PLUS = 0.8f;
	public const float CAN_MOVE_X_MINUS = 0.9f;
	public const float CAN_MOVE_Y_PLUS = 0.3f;
	public const float CAN_MOVE_Y_MINUS = 0.6f;
	
	/// <summary>
	/// Parking spot for idle pooled shots; ShotTracking also treats a target at exactly this local
	/// position as gone and stops steering.
	/// </summary>
	public static readonly Vector3 DEF_POSITION = new Vector3(1000f, 0f, 0f);
	
// Tags ------------------------------------------------
	public const string TAG_DIALOG = "Dialog";
	public const string TAG_PARTY = "Party";
	public const string TAG_PLAYER = "Player";
	public const string TAG_ENEMY = "Enemy";
	public const string TAG_BULLET = "Bullet";
	public const string TAG_SHOT = "Shot";
	public const string TAG_ITEM_COIN = "ItemCoin";
	public const string TAG_BULLET_PARENT = "BulletParent";
	
// Methods ------------------------------------------------
	public const string METHOD_APPLY_DMG = "ApplyDamage";
	
// SceneNames ---------------------------------------------
	public const string SCENE_MAIN_GAME = "MainGame";

	/// <summary>
	/// ShotCtrl clamps each type's shot count to its maximum level.
	/// </summary>
	public const int MAX_LVL_SIMPLE = 4;
	public const int MAX_LVL_TRACKING = 4;
	public const int MAX_LVL_SLANTING = 4;
	
	/// <summary>
	/// ShotCtrl builds pools and fires only for SIMPLE, SLANTING and TRACKING; the other three
	/// types do nothing.
	/// </summary>
	public enum PLAYER_TYPE {
		SIMPLE,
		SLANTING,
		TRACKING,
		SHOTGUN,
		SIDEBACK,
		BOMB
	};
}
