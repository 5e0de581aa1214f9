using UnityEngine;

/// <summary>
/// The menu music and the gameplay sounds. The saved sound setting applies at start.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource music, gameplay;

	void Awake () {
		Instance = this;
	}

	void Start () {
		music.Play();
		SetMute(!GameData.LoadSound());
	}

	public void Mute () { SetMute(true); }

	public void UnMute () { SetMute(false); }

	void SetMute (bool mute) {
		music.mute = mute;
		gameplay.mute = mute;
	}

	public void PauseGameplaySounds () {
		gameplay.Pause();
	}

	public void BackToHome () {
		gameplay.Stop();
		music.Play();
	}
}
