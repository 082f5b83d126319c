/*
 * Stores play statistics through Save. Log keys 05 to 07 keep the highest value seen and default
 * to 1; every other key accumulates a sum capped at Const.INT_MAX_VAL.
 */
using UnityEngine;

public class Common : MonoBehaviour {
	
	public static void SetPlayLog(string key, int thisVal) {
		int dbVal = GetPlayLog(key);
		
		int resultVal = 0;
		if (key.Equals(Save.KEY_INT_LOG_05)
			|| key.Equals(Save.KEY_INT_LOG_06)
			|| key.Equals(Save.KEY_INT_LOG_07)
		) {
			// Example: stored 3 and new 5 gives 5; stored 7 and new 5 keeps 7.
			resultVal = dbVal < thisVal ? thisVal : dbVal;
		} else {
			resultVal = dbVal + thisVal;
			// Example: 999999990 + 20 is capped at 999999999.
			if (Const.INT_MAX_VAL < resultVal) {
				resultVal = Const.INT_MAX_VAL;
			}
		}
		Save.SetPrefInt(key, resultVal);
	}
	
	public static int GetPlayLog(string key) {
		int ret = 0;
		if (key.Equals(Save.KEY_INT_LOG_05)
			|| key.Equals(Save.KEY_INT_LOG_06)
			|| key.Equals(Save.KEY_INT_LOG_07)
		) {
			ret = 1;
		}
		return Save.GetPrefInt(key, ret);
	}
	
	public static bool isIPad {
		get {
			// Logs the device model on every read before matching it against "iPad".
			LogManager.Instance.Log("SystemInfo.deviceModel :" + SystemInfo.deviceModel);
			
			return SystemInfo.deviceModel.Contains("iPad");
		}
	}
}
