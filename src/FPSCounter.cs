/*
 * Shows the frame rate in debug builds only. It counts frames and, every half second of real time,
 * writes frames divided by elapsed seconds to the label, then restarts the count.
 */
using UnityEngine;

[RequireComponent (typeof(UILabel))]
public class FPSCounter : MonoBehaviour {
	private const float INTERVAL = 0.5f;
	
	private float oldTime;
	private int frame;
	private float frameRate;
	private UILabel mLbl;
	
	void Awake() {
		mLbl = GetComponent<UILabel>();
	}
	
	void Start() {
		oldTime = Time.realtimeSinceStartup;
		if (!Debug.isDebugBuild) {
			gameObject.SetActive(false);
		}
	}
	
	void Update() {
		frame += 1;
		float time = Time.realtimeSinceStartup - oldTime;
		if (time >= INTERVAL) {
			// Example: 31 frames over 0.52 s gives 59.6, which is shown as FPS:59.
			frameRate = frame / time;
			mLbl.text = "FPS:" + ((int)frameRate).ToString();
			oldTime = Time.realtimeSinceStartup;
			frame = 0;
		}
	}
}
