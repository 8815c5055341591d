using UnityEngine;

/// <summary>
/// Persistent music and sound player: one source loops the screen's music, the other plays the
/// level's win and lose sounds, at the volumes of the settings.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static AudioManager aud;

	public AudioSource music;
	public AudioSource sound;
	public AudioClip titleMusic;
	public AudioClip mapMusic;
	public AudioClip[] BGAudio;
	public AudioClip levelWinSound;
	public AudioClip levelLoseSound;

	void Awake () {
		aud = this;
		DontDestroyOnLoad (gameObject);
	}

	public void Title () {
		PlayMusic (titleMusic);
	}

	public void Map () {
		PlayMusic (mapMusic);
	}

	public void GameAudio () {
		PlayMusic (BGAudio [Random.Range (0, BGAudio.Length)]);
	}

	public void LevelWin () {
		PlaySound (levelWinSound);
	}

	public void LevelLose () {
		PlaySound (levelLoseSound);
	}

	public bool isPlaying (string clipName) {
		return music.isPlaying && music.clip != null && music.clip.name == clipName;
	}

	void PlayMusic (AudioClip clip) {
		music.clip = clip;
		music.loop = true;
		music.volume = RALVENIXGameConstants.music;
		music.Play ();
	}

	void PlaySound (AudioClip clip) {
		sound.clip = clip;
		sound.volume = RALVENIXGameConstants.sfx;
		sound.Play ();
	}
}
