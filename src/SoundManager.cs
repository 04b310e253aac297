/*
 * Plays the game's one-shot sound effects and applies the saved sound on/off setting to its own
 * audio sources and the car's. Start reads the setting, defaulting to on, and Toggle flips it and
 * saves it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource menuAudioSource;

	public AudioSource gameAudioSource;
	public AudioSource coinAudioSource;

	public AudioClip audioButton;

	public AudioClip audioCoin;

	public AudioClip audioEggExplode;

	public AudioClip audioError;

	public AudioClip audioGameOver;

	public AudioClip audioGameStart;

	public AudioClip audioNewHighScore;

	public AudioClip audioShopUnlock;

	public AudioClip audioBonusLetter;

	public AudioClip audioScore;

	public AudioClip audioCoinVideoReward;

	/// <summary>
	/// 1 means sound on and any other value mutes. Toggle flips the sign, so the value moves
	/// between 1 and -1.
	/// </summary>
	public int isSoundOn;

	void Awake() {
		Instance = this;
	}

	void Start() {
		isSoundOn = CryptoPlayerPrefs.GetInt("SOUND_ON", 1); 
		UpdateSound();
	}

	public void Toggle() {
		isSoundOn *= -1;

		UpdateSound();
	}

	/// <summary>
	/// Also reaches the car's three audio sources through Car.Instance, so that object must exist
	/// by then. The setting is saved on every call, including from Start.
	/// </summary>
	private void UpdateSound() {
		if (isSoundOn == 1) {
			menuAudioSource.mute = false;
			gameAudioSource.mute = false;
			coinAudioSource.mute = false;
			Car.Instance.carEngineAudioSource.mute = false;
			Car.Instance.carJumpAudioSource.mute = false;
			Car.Instance.carSFXAudioSource.mute = false;
		}
		else {
			menuAudioSource.mute = true;
			gameAudioSource.mute = true;
			coinAudioSource.mute = true;
			Car.Instance.carEngineAudioSource.mute = true;
			Car.Instance.carJumpAudioSource.mute = true;
			Car.Instance.carSFXAudioSource.mute = true;
		}

		CryptoPlayerPrefs.SetInt("SOUND_ON", isSoundOn);
		CryptoPlayerPrefs.Save();
	}

	/// <summary>
	/// The button, start, game over, error, unlock and bonus-letter sounds share menuAudioSource,
	/// so a new one cuts off any still playing.
	/// </summary>
	public void PlayButton() {
		menuAudioSource.clip = audioButton;
		menuAudioSource.Play();
	}

	public void PlayGameStart() {
		menuAudioSource.clip = audioGameStart;
		menuAudioSource.Play();
	}

	public void PlayGameOver() {
		menuAudioSource.clip = audioGameOver;
		menuAudioSource.Play();
	}

	public void PlayError() {
		menuAudioSource.clip = audioError;
		menuAudioSource.Play();
	}

	public void PlayUnlock() {
		menuAudioSource.clip = audioShopUnlock;
		menuAudioSource.Play();
	}

	/// <summary>
	/// Pitch rises 0.1 per step from 0.9: __n = 0 gives 0.9, and __n = 3 gives 1.2.
	/// </summary>
	public void PlayCoin(int __n) {
		coinAudioSource.clip = audioCoin;
		coinAudioSource.pitch = 0.9f + (__n * 0.1f);
		coinAudioSource.Play();
	}

	public void PlayEggExplosion() {
		gameAudioSource.clip = audioEggExplode;
		gameAudioSource.Play();
	}

	public void PlayBonusLetter() {
		menuAudioSource.clip = audioBonusLetter;
		menuAudioSource.Play();
	}

	public void PlayScore() {
		gameAudioSource.clip = audioScore;
		gameAudioSource.Play();
	}

	public void PlayCoinVideoReward() {
		gameAudioSource.clip = audioCoinVideoReward;
		gameAudioSource.Play();
	}
}
