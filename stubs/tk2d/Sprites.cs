// A small working replacement of the 2D Toolkit sprite classes that the scripts call
// (tk2dAnimatedSprite, tk2dTextMesh), written from the project's callers.
using UnityEngine;

// Plays its current clip on scaled time; a clip that does not loop calls the completion delegate
// once when it has played out.
public class tk2dAnimatedSprite : MonoBehaviour
{
	[System.Serializable]
	public class Clip
	{
		public string name;
		public float length = 0.5f;
		public bool loop;
	}

	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public Color color = Color.white;
	public Clip[] clips = new Clip[0];
	public int clipId;
	public AnimationCompleteDelegate animationCompleteDelegate;
	float mTime;
	bool mPlaying;

	public int GetClipIdByName(string name) { return System.Array.FindIndex(clips, c => c.name == name); }

	public void Play() {
		mTime = 0;
		mPlaying = clipId >= 0 && clipId < clips.Length;
	}

	void Update() {
		if (!mPlaying || clips[clipId].loop) return;
		mTime += Time.deltaTime;
		if (mTime < clips[clipId].length) return;
		mPlaying = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public string committedText = "";
	public void Commit() { committedText = text; }
}
