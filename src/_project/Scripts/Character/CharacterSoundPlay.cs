/*
 * Plays the game's sound effects through one scene-wide instance reached via the static _this, set
 * in Awake. Awake builds a pool of ten coin-pickup sources and starts the wind loop at zero
 * volume. Respawn must run before UpdateSoundCharacterRun, because it picks the random landing and
 * quest clips and sets the first foot. UpdateSoundCharacterRun must be called every frame by the
 * caller: it times alternating footsteps, advances the coin-pickup throttle timer and steps the
 * wind fade that StartWindEffect and EndWindEffect request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterSoundPlay : MonoBehaviour {
	public static CharacterSoundPlay _this;
	public AudioSource Jump;
	  public AudioSource LongJumpLand;
	public AudioSource FootStepLeft;
	public AudioSource FootStepRight;
	public AudioSource ShortJumpLand;
	public AudioSource QuestComplete;
	public AudioSource HitObstacle;
	public AudioSource BeginRollBack;
	public AudioSource TeleportSwapCharacter;
	public AudioSource WindEffect;
    public AudioSource FlyingLogo;
    public AudioSource Button;
    public AudioSource QuestCheck;
    public AudioSource NewChallenge;
    public AudioSource NewHighScore;
	public AudioSource OpenChest;
	public AudioSource Score;
	public AudioSource ScoreCounting;
    public AudioSource CollectStar;
    public GameObject CoinPickUpPool;

    public AudioClip[] listShortJumpLand;
	public AudioClip[] listQuestCompleteSound;

	/// <summary>
	/// Seconds left until the next footstep; Respawn zeroes it so the first step sounds on the
	/// first running frame.
	/// </summary>
	private float TimeFootStep;

	private AudioSource currentFoot;

	/// <summary>
	/// State codes used by UpdateWindEffect: 0 idle, 1 fading in, 2 holding at base volume, 11
	/// fading out, 12 silent after fade-out.
	/// </summary>
	private struct varWindEffect {
		public int State;

		public float BaseVolumn;
		public float CurrentVolumn;
	}

	private List<AudioSource> listCoinPickUpAudioSource;
	private float _timeCoinPickUp;

	private varWindEffect _varWindEffect;

	void Awake() {
		_this = this;

		_timeCoinPickUp = 0f;
		// The child source found here plus nine clones make ten sources, so up to ten pickups can
		// overlap.
		AudioSource startAudioSource = CoinPickUpPool.GetComponentInChildren<AudioSource>();
		listCoinPickUpAudioSource = new List<AudioSource>();
		listCoinPickUpAudioSource.Add(startAudioSource);
		for(int i = 1;i < 10;i++) {
			AudioSource audio = (AudioSource)Instantiate(startAudioSource);
			audio.transform.SetParent(CoinPickUpPool.transform);
			audio.transform.localPosition = Vector3.zero;
			listCoinPickUpAudioSource.Add(audio);
		}

		// The Inspector volume becomes the fade-in target; the loop plays from the start and is
		// only ever faded by volume.
		_varWindEffect.BaseVolumn = WindEffect.volume;
		WindEffect.volume = 0f;
		WindEffect.Play();
		_varWindEffect.State = 0;
		_varWindEffect.CurrentVolumn = 0f;
	}

	public void SetSoundStatus(bool IsSoundOn) {
		bool IsMute = !IsSoundOn;

		Jump.mute 					= IsMute;
		LongJumpLand.mute 			= IsMute;
		FootStepLeft.mute 			= IsMute;
		FootStepRight.mute 			= IsMute;
		ShortJumpLand.mute 			= IsMute;
		QuestComplete.mute 			= IsMute;
		HitObstacle.mute 			= IsMute;
		FlyingLogo.mute 			= IsMute;
        Button.mute                 = IsMute;
        QuestCheck.mute             = IsMute;
        NewChallenge.mute           = IsMute;
        NewHighScore.mute           = IsMute;
		BeginRollBack.mute 			= IsMute;
		TeleportSwapCharacter.mute 	= IsMute;
		WindEffect.mute 			= IsMute;
		OpenChest.mute 				= IsMute;
		Score.mute					= IsMute;
		ScoreCounting.mute			= IsMute;
        CollectStar.mute = IsMute;

		for(int i = 0;i < listCoinPickUpAudioSource.Count;i++) {
			listCoinPickUpAudioSource[i].mute = IsMute;
		}
	}

	public void PlaySoundJump() {
		Jump.Play();
	}

	public void PlaySoundLongJumpLand() {
		StartCoroutine(PlaySoundLongJumpLandEffect());
	}

	/// <summary>
	/// Raises ShortJumpLand to full volume, plays it, plays LongJumpLand 0.25 s later, then
	/// restores the old volume once LongJumpLand's clip length has passed; a short landing played
	/// in that window also plays at full volume.
	/// </summary>
	IEnumerator PlaySoundLongJumpLandEffect() {
		float maxVolumn = ShortJumpLand.volume;
		ShortJumpLand.volume = 1f;
		ShortJumpLand.Play();
		yield return new WaitForSeconds(0.25f);
		LongJumpLand.Play();
		yield return new WaitForSeconds(LongJumpLand.clip.length);
		ShortJumpLand.volume = maxVolumn;
	}

	public void PlaySoundShortJumpLand() {
		ShortJumpLand.Play();
	}

	/// <summary>
	/// Plays at most one pickup per 0.1 s of accumulated frame time; if all ten sources are busy
	/// nothing plays, but the timer is still reset.
	/// </summary>
	public void PlaySoundCoinPickup() {
		if(_timeCoinPickUp > 0.1f) {
			_timeCoinPickUp = 0f;
			for(int i = 0;i < listCoinPickUpAudioSource.Count;i++) {
				if(!listCoinPickUpAudioSource[i].isPlaying) {
					listCoinPickUpAudioSource[i].Play();
					break;
				}
			}
		}
	}

	public void PlaySoundQuestComplete() {
		QuestComplete.Play();
	}

	public void PlaySoundOpenChest() {
		OpenChest.Play();
	}

	public void PlaySoundScore() {
		Score.Play();
	}

	public void PlaySoundScoreCouting() {
		ScoreCounting.Play();
	}

	/// <summary>
	/// Only the character-specific clips are swapped; ShortJumpLand and QuestComplete clips are
	/// chosen at random in Respawn instead.
	/// </summary>
	public void SetAudioClipFromModel(CharacterModel model) {
		Jump.clip 			= model.JumpAudio;
		LongJumpLand.clip 	= model.LandAudio;
		FootStepLeft.clip 	= model.FootStepAudio;
		FootStepRight.clip 	= model.FootStepAudio;

		HitObstacle.clip	= model.HitAudio;
	}

	public void PlaySoundHitObstacle() {
		HitObstacle.Play();
	}

	public void PlaySoundFlyingLogo() {
		FlyingLogo.Play();
	}

	public void PlaySoundButton() {
		Button.Play();
	}

    public void PlaySoundQuestCheck() {
        QuestCheck.Play();
    }

    public void PlaySoundNewChallenge() {
        NewChallenge.Play();
    }

    public void PlaySoundNewHighScore() {
        NewHighScore.Play();
    }

	public void PlaySoundBeginRollBack() {
	}

    public void PlaySoundCollectStar() {
        CollectStar.Play();
    }

	public void PlaySoundTeleportSwapCharacter() {
		TeleportSwapCharacter.Play();
	}

	public void Respawn() {
		// Random.Range with int bounds excludes the upper bound, so any index 0..Length-1 can be
		// picked; both arrays must be non-empty.
		AudioClip ShortJumpLandAudio = listShortJumpLand[Random.Range(0, listShortJumpLand.Length)];
		ShortJumpLand.clip = ShortJumpLandAudio;

		AudioClip QuestCompleteAudio = listQuestCompleteSound[Random.Range(0, listQuestCompleteSound.Length)];
		QuestComplete.clip = QuestCompleteAudio;

		TimeFootStep = 0f;
		currentFoot = FootStepLeft;
	}

	public void UpdateSoundCharacterRun() {
		if(MainCharacter._this.IsCharacterRunning()) {
			TimeFootStep -= Time.deltaTime;
			if(TimeFootStep <= 0f) {
				currentFoot.Play();
				// Adding 0.3 s rather than setting it keeps the overshoot, so steps stay on a 0.3
				// s rhythm; at 60 fps that is about one step every 18 frames.
				TimeFootStep += 0.3f;
				if(currentFoot == FootStepLeft) {
					currentFoot = FootStepRight;
				} else {
					currentFoot = FootStepLeft;
				}
			}
		}

		UpdateSoundHitCoin();
		UpdateWindEffect();
	}

	public void StartWindEffect() {
		// A repeated start while fading in or holding is ignored; from fading out or silent it
		// fades back in from the current volume.
		if(_varWindEffect.State != 1 && _varWindEffect.State != 2) {
			_varWindEffect.State = 1;
		}
	}

	public void EndWindEffect() {
		_varWindEffect.State = 11;
	}

	void UpdateWindEffect() {
		if(_varWindEffect.State == 1) {
			// Volume moves 0.25 per second, so with a base volume of 0.5 a fade from silence takes
			// 2 s.
			_varWindEffect.CurrentVolumn = Mathf.MoveTowards(_varWindEffect.CurrentVolumn, _varWindEffect.BaseVolumn, 0.25f * Time.deltaTime);
			if(_varWindEffect.CurrentVolumn >= _varWindEffect.BaseVolumn) {
				_varWindEffect.State = 2;
			}
			WindEffect.volume = _varWindEffect.CurrentVolumn;
		} else if(_varWindEffect.State == 11) {
			_varWindEffect.CurrentVolumn = Mathf.MoveTowards(_varWindEffect.CurrentVolumn, 0f, 0.25f * Time.deltaTime);
			if(_varWindEffect.CurrentVolumn <= 0f) {
				_varWindEffect.State = 12;
			}
			WindEffect.volume = _varWindEffect.CurrentVolumn;
		}
	}

	void UpdateSoundHitCoin() {
		_timeCoinPickUp += Time.deltaTime;
	}
}
