using UnityEngine;

/// <summary>
/// Holds the device's speed scale rate; must wake before the objects that read it in Awake.
/// </summary>
public class HardwareManager : MonoBehaviour {
	public static HardwareManager Instance;
	
	public float _ScaleRate = 1.0f;
	
	void Awake() {
		Instance = this;
	}
	
	public float GetScaleRate() {
		return _ScaleRate;
	}
}
