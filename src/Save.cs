/*
 * Provides key names and typed accessors for persisted settings and statistics. Every value goes
 * through ZDatabase.instance's WriteEnc and ReadEnc calls, and each getter turns any read
 * exception into the caller's default.
 */
using UnityEngine;

public class Save : MonoBehaviour {
	public const string KEY_INT_USE_GPGS = "key_int_use_gpgs";
	
	public const string KEY_INT_LAST_MAP = "key_int_last_map";
	public const string KEY_INT_PLAY_CNT = "key_int_play_cnt";
	public const string KEY_INT_HI_SCORE = "key_int_hi_score";
	public const string KEY_INT_HI_RUN = "key_int_hi_run";
	public const string KEY_INT_LOG_01 = "key_int_log_01";
	public const string KEY_INT_LOG_02 = "key_int_log_02";
	public const string KEY_INT_LOG_03 = "key_int_log_03";
	public const string KEY_INT_LOG_04 = "key_int_log_04";
	/// <summary>
	/// Common treats keys 05 to 07 as maxima that default to 1 and the other log keys as capped
	/// sums.
	/// </summary>
	public const string KEY_INT_LOG_05 = "key_int_log_05";
	public const string KEY_INT_LOG_06 = "key_int_log_06";
	public const string KEY_INT_LOG_07 = "key_int_log_07";
	
	public const string KEY_BOOL_REVIEWED_01 = "key_bool_reviewed_01";
	/// <summary>
	/// The checkbox classes read these with a default of true, so sound starts on when nothing is
	/// stored.
	/// </summary>
	public const string KEY_BOOL_BGM_ON = "key_bool_bgm_on";
	public const string KEY_BOOL_SE_ON = "key_bool_se_on";
	
	/// <summary>
	/// Writes have no try/catch, so a store exception reaches the caller.
	/// </summary>
	public static void SetPrefInt(string key, int val) {
		ZDatabase.instance.WriteEnc(key, val);
	}
	
	public static int GetPrefInt(string key, int defaultValue) {
		try {
			return ZDatabase.instance.ReadEncInt(key, defaultValue);
		} catch {
			return defaultValue;
		}
	}
	
	public static void SetPrefBool(string key, bool val) {
		ZDatabase.instance.WriteEnc(key, val);
	}
	
	public static bool GetPrefBool(string key, bool defaultValue) {
		try {
			return ZDatabase.instance.ReadEncBool(key, defaultValue);
		} catch {
			return defaultValue;
		}
	}
	
	public static void SetPrefString(string key, string val) {
		ZDatabase.instance.WriteEnc(key, val);
	}
	
	/// <summary>
	/// Unlike the int and bool getters, this one applies the default itself. A missing, null or
	/// empty stored string all return defaultValue, so a saved empty string reads back as the
	/// default.
	/// </summary>
	public static string GetPrefString(string key, string defaultValue) {
		try {
			string val = ZDatabase.instance.ReadEncString(key);
			if (string.IsNullOrEmpty(val)) {
				return defaultValue;
			}
			return val;
		} catch {
			return defaultValue;
		}
	}
}
