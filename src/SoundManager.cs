using UnityEngine;

public class SoundManager : MonoBehaviour {
	public enum BGM_INDEX { MAIN, GAMEOVER }
	
	public static SoundManager Instance;
	
	public AudioClip[] _SEs;
	public AudioClip[] _BGMs;
	public AudioSource _AudioSourceSE;
	public AudioSource _AudioSourceBGM;
	
	void Awake() {
		Instance = this;
		SetVolumeBGM(Save.GetPrefBool(Save.KEY_BOOL_BGM_ON, true));
		SetVolumeSE(Save.GetPrefBool(Save.KEY_BOOL_SE_ON, true));
	}
	
	public void PlaySE(string name) {
		foreach (AudioClip clip in _SEs) {
			if (clip.name == name) {
				_AudioSourceSE.PlayOneShot(clip, 1.0f);
				return;
			}
		}
	}
	
	public void PlayBGM(BGM_INDEX index, bool loop) {
		_AudioSourceBGM.clip = _BGMs[(int)index];
		_AudioSourceBGM.loop = loop;
		_AudioSourceBGM.Play();
	}
	
	public void PauseBGM() {
		_AudioSourceBGM.Pause();
	}
	
	/// <summary>
	/// Play resumes a paused source where it stopped.
	/// </summary>
	public void ResumeBGM() {
		if (!_AudioSourceBGM.isPlaying) {
			_AudioSourceBGM.Play();
		}
	}
	
	public void SetVolumeBGM(bool isOn) {
		_AudioSourceBGM.volume = isOn ? 1 : 0;
	}
	
	public void SetVolumeSE(bool isOn) {
		_AudioSourceSE.volume = isOn ? 1 : 0;
	}
}
