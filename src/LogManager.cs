using UnityEngine;

public class LogManager : MonoBehaviour {
	public static LogManager Instance;
	
	void Awake() {
		Instance = this;
	}
	
	public void Log(string text) {
		Debug.Log(text);
	}
}
