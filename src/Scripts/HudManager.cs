/*
 * Runs the HUD side of a run's end and restart. When the character dies, StartGameOver picks a
 * death message, dims the screen and starts a timed first panel. After that panel, CheckShowRevive
 * either offers a paid revive with a countdown or starts a chain of end-of-run checks: friend
 * challenge, daily-quest reward, chest or relic, rating dialog and quest completion, ending in
 * SetEndGame. A revive spends stars or follows an ad, and a restart rebuilds the run behind a
 * black fade with time frozen. The class also handles quality settings, iCloud sync dialogs, the
 * Android back-key dialog and the settings links, and it shares state through the static _this
 * instance and per-death guard flags that StartGameOver resets.
 */
using DG.Tweening;
using Pine.Util;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A scene singleton that other scripts reach through _this, which Awake assigns, so the instance
/// that woke last is the one they see.
/// </summary>
public class HudManager : MonoBehaviour
{
	public static HudManager _this;

	public CanvasGroup DarkScreen;

	[Header("Game Over")]
	public RectTransform GameOver1Hud;

	public RectTransform GameOver1BottomHud;
	public Text GameOver1TextDie;
	public RectTransform GameOver2Hud;
	public RectTransform GameOver2TopHud;
	public Text starRevive;
	public Text GameOverReviveName;
	/// <summary>
	/// Handle of the first game-over panel coroutine, kept so that a tap can stop the three-second
	/// auto-advance and the panel does not advance twice.
	/// </summary>
	private Coroutine coroutineGameOver1;
	public Button buttonReviveCoin;
	/// <summary>
	/// Star cost of the revive now on offer, set by getStarRevive in CheckShowRevive and read again
	/// by ReviveCharacter both to charge the player and to pick the analytics event.
	/// </summary>
	private int _starRevive = 0;

	/// <summary>
	/// Full-screen fade overlay shared by the restart and revive transitions; each transition turns
	/// it on, fades it in and out, then turns it off.
	/// </summary>
	public CanvasGroup EffectTransition;

	[Header("Dialog confirm reset progress")]
	public CanvasGroup DialogConfirmCharacterHud;

	[Header("Turotial HUD")]
	public CanvasGroup TutorialHintJump;

	public CanvasGroup TutorialHintJumpKeyBoard;
	public CanvasGroup TutorialHintJumpAgain;
	public CanvasGroup TutorialHintJumpAgainKeyBoard;
	public CanvasGroup TutorialMoveRight;
	public RectTransform TutorialMoveRightText1;
	public RectTransform TutorialMoveRightText2;
	public RectTransform TutorialMoveRightNotice;
	public RectTransform TutorialMoveRightEffect;
	public UnityEngine.UI.Image TutorialMoveRightEffectImage;
	public CanvasGroup TutorialMoveRightKeyBoard;
	public RectTransform TutorialMoveRightText1KeyBoard;
	public RectTransform TutorialMoveRightText2KeyBoard;
	public RectTransform TutorialMoveRightEffectKeyBoard;
	public UnityEngine.UI.Image TutorialMoveRightEffectImageKeyBoard;
	public CanvasGroup TutorialTurnLeftAtPlatform;
	public RectTransform TutorialTurnLeftAtPlatformNotice;
	public RectTransform TutorialTurnLeftAtPlatformEffect;
	public UnityEngine.UI.Image TutorialTurnLeftAtPlatformEffectImage;
	public CanvasGroup TutorialTurnLeftAtPlatformKeyBoard;
	public RectTransform TutorialTurnLeftAtPlatformEffectKeyBoard;
	public UnityEngine.UI.Image TutorialTurnLeftAtPlatformEffectImageKeyBoard;
	public CanvasGroup TutorialTurnRightAtPlatform;
	public RectTransform TutorialTurnRightAtPlatformNotice;
	public RectTransform TutorialTurnRightAtPlatformEffect;
	public UnityEngine.UI.Image TutorialTurnRightAtPlatformEffectImage;
	public CanvasGroup TutorialTurnRightAtPlatformKeyBoard;
	public RectTransform TutorialTurnRightAtPlatformEffectKeyBoard;
	public UnityEngine.UI.Image TutorialTurnRightAtPlatformEffectImageKeyBoard;
	public CanvasGroup TutorialCollectTrophy;
	public CanvasGroup TutorialTrophyText;
	public CanvasGroup TutorialCollectTrophyKeyBoard;
	public CanvasGroup TutorialComplete;
	public CanvasGroup TutorialHintHighJumpAll;
	public CanvasGroup TutorialHintHighJumpAllKeyBoard;

	[Header("Icloud")]
	public CanvasGroup DialogIcloudSyn;

	public CanvasGroup DialogIcloudSynNotice;
	public Text DialogIcloudSynNoticeText;
	public Text DialogIcloudSynNoticeTitle;
	public Text DialogIcloudSynText;

	[Header("Adnroid Back key")]
	public CanvasGroup DialogAnroidBackKey;

	[Header("GoogleService")]
	[HideInInspector]
	public RectTransform GoogleServiceHud;

	public RectTransform GoogleServiceTopHud;
	public RectTransform GoogleServiceBottomHud;
	private CanvasGroup CanvasGroupGoogleServiceHud;

	[Header("Intro Mode")]
	public CanvasGroup IntroText;

	/// <summary>
	/// Cached from GameOver1Hud and GameOver2Hud in Init, so Init must run before any game-over
	/// tween reads them.
	/// </summary>
	private CanvasGroup _canvasGroupGameOver1Hud;
	private CanvasGroup _canvasGroupGameOver2Hud;
	/// <summary>
	/// True while an intro, respawn or restart effect is playing; the coroutines that set it clear
	/// it when they finish.
	/// </summary>
	public bool IsEffectDoing;
	public bool hasHudInGame;

	/// <summary>
	/// Remote flag read once in Awake, so a change on the remote side takes effect only the next
	/// time this object wakes.
	/// </summary>
	private bool show_popup_rating;

	[HideInInspector]
	public bool IsPausingGame;

	public bool loadingComplete;
	private float processLoading;

	private bool showAdsPopup;

	private int _stateLoading;

	/// <summary>
	/// Receives the saved time scale when the back-key dialog closes during play, just before
	/// HudController's ready effect resumes the game.
	/// </summary>
	private float LastTimeScalePrepare;

	public MainCharacter.enumTypeDie _typeDie;

	public bool touchRevive;
	/// <summary>
	/// Once-per-death guards, reset in StartGameOver. Each step sets its flag before running, so
	/// the several routes into the end-of-run chain (countdown timeout, skip, panel close, video
	/// record) can't open the same screen twice.
	/// </summary>
	private bool hadCheckHaveOpenReward;
	public bool hadCheckShowRatingDialog;
	public bool hadCheckCompleteQuest;

	/// <summary>
	/// Cleared when panel 1 hands over to the revive panel; if it is true when
	/// PlayScreenTransitionClose finishes, HudController's ready effect is started after the
	/// revive.
	/// </summary>
	public bool _isReviveAds;
	/// <summary>
	/// Countdown coroutine of the revive panel; OnButtonReviveCoin stops it so that paying can't
	/// also trigger the timeout close.
	/// </summary>
	private Coroutine _checkCoolDown;
	public ButtonCoolDownManager _buttonCoolDown;

	void Awake()
	{
		_this = this;
		hasHudInGame = false;

		processLoading = 0f;
		loadingComplete = false;

		// The default is false, so the rating dialog stays off unless the remote setting enables
		// it.
		show_popup_rating = RemoteSettings.GetBool(RemoteConfigConstant.show_popup_rating, false);
	}

	/// <summary>
	/// Applies a quality level, then pushes it to the character, the cloud smoke particles, the
	/// save data and the cloud config. Shadows are hard-only only when the level is 5 or more and
	/// the saved shadow option is on; for example, level 4 with shadows on still gets none.
	/// </summary>
	public void ConfigQualitySetting(int level)
	{
		// The second argument tells Unity to apply expensive changes such as anti-aliasing right
		// away.
		QualitySettings.SetQualityLevel(level, true);

		if (level >= 5 && SaveGame._this.dataSaveDetail._isShadow == true)
			QualitySettings.shadows = ShadowQuality.HardOnly;
		else
			QualitySettings.shadows = ShadowQuality.Disable;

		// The listeners run after the shadow mode is set, so they read the final settings.
		MainCharacter._this.OnChangeQualitySetting();
		ParticalCloudSmokeManager._this.OnChangeQualitySetting();
		SaveGame._this.dataSaveDetail.currentQualitySetting = level;
		CloudConfig.Instance.ConfigQualitySetting(level);
	}

	/// <summary>
	/// Same steps as ConfigQualitySetting, but the saved level is held to the range 3 to 5 and
	/// anything outside it falls back to 5: a saved 2 becomes 5, 4 stays 4, 7 becomes 5.
	/// </summary>
	public void ConfigQualitySettingForIOS()
	{
		int setting = 0;
		int lastQulityType = SaveGame._this.dataSaveDetail.currentQualitySetting;

		if (lastQulityType < 3 || lastQulityType > 5)
		{
			setting = 5;
		}
		else
		{
			setting = lastQulityType;
		}

		QualitySettings.SetQualityLevel(setting, true);

		if (setting >= 5 && SaveGame._this.dataSaveDetail._isShadow == true)
			QualitySettings.shadows = ShadowQuality.HardOnly;
		else
			QualitySettings.shadows = ShadowQuality.Disable;

		MainCharacter._this.OnChangeQualitySetting();
		ParticalCloudSmokeManager._this.OnChangeQualitySetting();
		SaveGame._this.dataSaveDetail.currentQualitySetting = setting;
		CloudConfig.Instance.ConfigQualitySetting(setting);
	}

	private void AndroidQualitySetting(StringBuilder stringBuilder)
	{
	}

	/// <summary>
	/// Decides whether BeginEffectSkipRestartEffect tries the ad popup before the result screen;
	/// StartGameOver also sets it.
	/// </summary>
	public void SetShowAdsPopup(bool val)
	{
		showAdsPopup = val;
	}

	void UpdateLoading(float value)
	{
		processLoading = value;
	}

	//*****************************************************************
	public void Init()
	{
		_stateLoading = 0;
		SaveGame._this.dataSaveDetail.dailyQuest.hadViewReward = false;

		// CameraControl may not exist yet; in that case the rock monkey step is skipped and only
		// the caching below runs.
		if (CameraControl._this != null)
		{
			// Hidden first so that the previous run's state doesn't carry over; it is turned back
			// on only when the character test matches.
			CameraControl._this.RockMonkey.SetActive(false);
			if (SaveGame._this.GetCharacterPlaying() == 14
			|| (SaveGame._this.GetCharacterPlaying() == 0
			&& MainCharacter._this._debugChar == 15
			&& SaveGame._this.GetSkinCharacterPlaying() == 0))
			{
				CameraControl._this.SetActiceRockMonkey();
			}
		}

		_canvasGroupGameOver1Hud = GameOver1Hud.GetComponent<CanvasGroup>();
		_canvasGroupGameOver2Hud = GameOver2Hud.GetComponent<CanvasGroup>();

		CanvasGroupGoogleServiceHud = GoogleServiceHud.GetComponent<CanvasGroup>();
	}

	/// <summary>
	/// Holds IsEffectDoing true for 1.75 seconds in total (0.25 before the logo sound, 1.5 after),
	/// then starts the recorded autoplay. Both waits use scaled time, so a time scale of zero
	/// stalls this coroutine.
	/// </summary>
	IEnumerator PlayAnimBeginIntro()
	{
		IsEffectDoing = true;
		yield return new WaitForSeconds(0.25f);

		CharacterSoundPlay._this.PlaySoundFlyingLogo();
		yield return new WaitForSeconds(1.5f);

		IsEffectDoing = false;

		AutoPlayAction._this.StartPlayRecord();
	}

	/// <summary>
	/// Returns the HUD to the main menu. RatingState counts respawns only while it is zero or more;
	/// a negative value stays fixed, and CheckShowRatingDialog then never shows the dialog.
	/// IsEffectDoing is cleared here only when no game was being played.
	/// </summary>
	public void Respawn()
	{
		HudController.Instance.SetScreenStatus(HudController.ScreenStatus._MAINMENU);
		IsEffectDoing = true;

		if (SaveGame._this.dataSaveDetail.RatingState >= 0)
		{
			SaveGame._this.dataSaveDetail.RatingState = SaveGame._this.dataSaveDetail.RatingState + 1;
		}

		if (HudController.Instance._isPlayGame)
		{
			HudController.Instance.InHudAfterGame();
		}
		else
		{
			IsEffectDoing = false;
		}

		// The tutorial counts as active for any saved tutorial state other than Complete.
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
			TutorialControl._this.ConfigTutorialState(false);
		else
			TutorialControl._this.ConfigTutorialState(true);
	}

	public void OnButtonGoogleServiceGoogleSync()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		StartCoroutine(PlayAnimGoogleDriveSyn());
	}
	/// <summary>
	/// Callback that BeginEffectSkipRestartEffect registers for the ad popup; whatever the bool
	/// says, the ad popup flag is cleared and the result screen loads.
	/// </summary>
	public void OnCompleteAdShow(bool bb)
	{
		showAdsPopup = false;
		HudController.Instance.LoadHudResult();
	}

	/// <summary>
	/// Default overload: the ad popup is allowed after this death.
	/// </summary>
	public void StartGameOver(MainCharacter.enumTypeDie typeDie)
	{
		StartGameOver(true, typeDie);
	}

	/// <summary>
	/// Records the death cause, resets the once-per-death guards, hides the pause button, chooses a
	/// death message, removes the in-run HUD and dims the screen. EndSpecialEvent skips both
	/// game-over panels and opens the big-coin reward straight away.
	/// </summary>
	public void StartGameOver(bool showAds, MainCharacter.enumTypeDie typeDie)
	{
		bool playNormalGameOver;
		bool willCheckCommand;
		showAdsPopup = showAds;

		_typeDie = typeDie;

		HudController.Instance._hasHudPlayGame = true;
		hadCheckHaveOpenReward = false;
		hadCheckShowRatingDialog = false;
		hadCheckCompleteQuest = false;
		HudController.Instance._btPause.gameObject.SetActive(false);

		// Fallback text. It stays as the enum name for causes outside the switch, and when the
		// high-score state matches neither branch after the switch.
		GameOver1TextDie.text = typeDie.ToString();

		int indexText = 0;

		playNormalGameOver = true;

		willCheckCommand = false;

		// In an event run, hit and miss deaths always draw from their own sheet. In a normal run
		// they do so only while the high-score state is below HS_SHOW; at or above it,
		// willCheckCommand defers the choice to the high-score sheets.
		switch (typeDie)
		{
			case MainCharacter.enumTypeDie.HitObstacleWhenLongJump:
			case MainCharacter.enumTypeDie.HitObstacleWhenShortJump:
			case MainCharacter.enumTypeDie.HitObstacleWhenRun:
				if (SegmentManager._this._isSpecialEvent)
				{
					// Random.Range with int arguments excludes the maximum, so the index runs from
					// 0 to totalData-1. With a totalData of 0 it returns 0, so each sheet needs at
					// least one row.
					indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetHit_Rock.totalData);
					GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetHit_Rock._propertyDetail[indexText].Text;
				}
				else
				{
					if (MainTopHud.Instance.GetStateHighScore() < MainTopHud.StateHighScore.HS_SHOW)
					{
						indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetHit_Rock.totalData);
						GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetHit_Rock._propertyDetail[indexText].Text;
					}
					else
						willCheckCommand = true;
				}

				break;

			case MainCharacter.enumTypeDie.MissThePlatform:
				if (SegmentManager._this._isSpecialEvent)
				{
					indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetMiss_platform.totalData);
					GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetMiss_platform._propertyDetail[indexText].Text;
				}
				else
				{
					if (MainTopHud.Instance.GetStateHighScore() < MainTopHud.StateHighScore.HS_SHOW)
					{
						indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetMiss_platform.totalData);
						GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetMiss_platform._propertyDetail[indexText].Text;
					}
					else
						willCheckCommand = true;
				}

				break;

			case MainCharacter.enumTypeDie.EndSpecialEvent:
				// The event is finished, so its segment progress is cleared before the reward
				// opens.
				SaveGame._this.dataSaveDetail._segementEventPass.RestAll();
				GameOver1TextDie.text = "Complete Event!";
				HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Big_coin, 0f);
				// With this false, the panel coroutine below never starts, so no revive is offered
				// after an event ends.
				playNormalGameOver = false;

				break;
		}

		// A high-score state from HS_SHOW up to but not including HS_NOW uses the "about to reach"
		// sheet; exactly HS_NOW uses the "break" sheet.
		if (willCheckCommand)
		{
			if (MainTopHud.Instance.GetStateHighScore() >= MainTopHud.StateHighScore.HS_SHOW && MainTopHud.Instance.GetStateHighScore() < MainTopHud.StateHighScore.HS_NOW)
			{
				indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetAbout_to_reach_highscore.totalData);
				GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetAbout_to_reach_highscore._propertyDetail[indexText].Text;
			}
			else if (MainTopHud.Instance.GetStateHighScore() == MainTopHud.StateHighScore.HS_NOW)
			{
				indexText = UnityEngine.Random.Range(0, GameDesign.Instance._FileDieMessage._SheetBreak_highscore.totalData);
				GameOver1TextDie.text = GameDesign.Instance._FileDieMessage._SheetBreak_highscore._propertyDetail[indexText].Text;
			}
		}

		// The relic progress display is ended only if it is on screen at the moment of death.
		if (HudRelicUnlockProcess.Instance.gameObject.activeSelf)
			HudRelicUnlockProcess.Instance.SetRunOutRelicUnlock();

		HudController.Instance.DisappearTimeShift();
		HudController.Instance.DisappearActiveCoin();

		HudController.Instance._boostsActive.PlayOut();

		EffectInstantGame.Instance.SetEndGame();

		// CloseDarkScreen in BeginEffectSkipRestartEffect fades this overlay back out.
		OpenDarkScreen();

		if (playNormalGameOver)
			coroutineGameOver1 = StartCoroutine(CoroutineStartGameOver());
	}

	/// <summary>
	/// Starts the bottom bar at y=200 and slides it to 0 while panel 1 fades in over 0.5 seconds
	/// under a blurred camera. After 3 scaled seconds it advances as if the player had tapped.
	/// </summary>
	private IEnumerator CoroutineStartGameOver()
	{
		GameOver1Hud.gameObject.SetActive(true);
		_canvasGroupGameOver1Hud.alpha = 0;

		Vector3 currentPosition = GameOver1BottomHud.localPosition;
		currentPosition.y = 200;
		GameOver1BottomHud.localPosition = currentPosition;

		CameraControl._this.EnableBlurCamera();

		GameOver1BottomHud.gameObject.transform.DOLocalMoveY(0, 0.5f, false).SetEase(Ease.OutQuart);
		_canvasGroupGameOver1Hud.DOFade(1f, 0.5f).SetEase(Ease.Linear);

		yield return new WaitForSeconds(3f);

		DoEventGameOverTapToContinue();
	}

	/// <summary>
	/// Shared by the auto-advance and the tap button. Panel 1 is made non-interactive for its
	/// 0.5-second exit so that a second tap can't run this again. Only when the fade completes is
	/// the panel restored and hidden and CheckShowRevive called.
	/// </summary>
	private void DoEventGameOverTapToContinue()
	{
		touchRevive = false;
		_isReviveAds = false;

		StopCoroutine(coroutineGameOver1);

		_canvasGroupGameOver1Hud.interactable = false;
		_canvasGroupGameOver2Hud.interactable = true;
		GameOver1BottomHud.gameObject.transform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutQuart);
		_canvasGroupGameOver1Hud.DOFade(0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
		{
			_canvasGroupGameOver1Hud.interactable = true;
			GameOver1Hud.gameObject.SetActive(false);
			CheckShowRevive();

		});
	}

	/// <summary>
	/// The cost grows by a fixed step for each revive already used this run, capped at 30. With a
	/// start of 1 and a step of 2, three earlier revives give 1 + 3*2 = 7; twenty earlier revives
	/// give 41, which is capped to 30.
	/// </summary>
	private int getStarRevive()
	{
		int retVal = GameDesignParam.Instance.star_revive_start;
		retVal += MainCharacter._this.GetReviveTimes() * GameDesignParam.Instance.star_revive_increase;

		if (retVal > 30)
			retVal = 30;

		return retVal;
	}

	/// <summary>
	/// A revive is offered in any event run. In a normal run it is offered only when no new mode
	/// was just unlocked and the distance is at least 100; for example, a run that ends at 99 goes
	/// straight to CheckHaveOpenBox. When the player can't afford the cost, the button is dimmed to
	/// 0.6 alpha but stays clickable, so ReviveCharacter can open the star popup.
	/// </summary>
	public void CheckShowRevive()
	{
		// Skip taps are ignored from here until something calls SetCanTouchSkip(true), such as
		// CancelViewAds.
		_canTouchSkip = false;
		_buttonCoolDown.Reset();
		_starRevive = getStarRevive();

		bool conditionRevice = false;

		_checkCoolDown = null;

		if (SegmentManager._this._isSpecialEvent)
		{
			Firebase_Analytics.Analytics_revive_event_init();

			conditionRevice = true;
		}
		else
		{
			Firebase_Analytics.Analytics_revive_world_init();

			if (SaveGame._this.dataSaveDetail._isNewUnlockMode == false && MainCharacter._this._currentDistance >= 100)
			{
				conditionRevice = true;
			}
		}

		if (conditionRevice)
		{
			if (SaveGame._this.dataSaveDetail._star >= _starRevive)
				buttonReviveCoin.GetComponent<CanvasGroup>().alpha = 1f;
			else
				buttonReviveCoin.GetComponent<CanvasGroup>().alpha = 0.6f;

			// The character model is set back to its Run animation behind the revive panel.
			MainCharacter._this._currentCharacterModel._animator.Play("Run");
			MainCharacter._this._currentCharacterModel._animator.enabled = true;

			buttonReviveCoin.interactable = true;

			starRevive.text = _starRevive.ToString();
			// The name is looked up by the index of the character being played, so the design
			// sheet rows must be in character-id order.
			GameOverReviveName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[SaveGame._this.GetCharacterPlaying()].name;

			GameOver2Hud.gameObject.SetActive(true);
			_canvasGroupGameOver2Hud.alpha = 0f;

			Vector3 currentPosition = GameOver2TopHud.localPosition;
			currentPosition.y = 200;
			GameOver2TopHud.localPosition = currentPosition;

			// A 5-second countdown; when it completes, CheckCoolDown closes the panel as a
			// declined revive.
			_buttonCoolDown.SetStartTime(5f, 1);

			GameOver2TopHud.gameObject.transform.DOLocalMoveY(0, 0.5f, false).SetEase(Ease.OutQuart);
			_canvasGroupGameOver2Hud.DOFade(1f, 0.5f).SetEase(Ease.Linear);

			if (_checkCoolDown != null)
				StopCoroutine(_checkCoolDown);

			_checkCoolDown = StartCoroutine(CheckCoolDown());
		}
		else
		{
			if (hadCheckHaveOpenReward == false)
			{
				hadCheckHaveOpenReward = true;
				CheckHaveOpenBox();
			}
		}
	}

	/// <summary>
	/// Polls the countdown every frame. While it runs, a touch plays the button sound and is
	/// answered through SetTouch(false) and SetTimer(0.75f). When the countdown completes, a
	/// no-revive event is logged and the panel closes through GoBackToMainMenu.
	/// </summary>
	private IEnumerator CheckCoolDown()
	{
		while (_buttonCoolDown.IsComplete() == false)
		{
			if (_buttonCoolDown.CanTouch())
			{
				CharacterSoundPlay._this.PlaySoundButton();
				_buttonCoolDown.SetTouch(false);
				_buttonCoolDown.SetTimer(0.75f);
			}
			yield return null;
		}
		if (_buttonCoolDown.IsComplete())
		{
			if (SegmentManager._this._isSpecialEvent)
				Firebase_Analytics.Analytics_Ads_Event_NoRevive();
			else
				Firebase_Analytics.Analytics_Ads_Normal_NoRevive();

			DoEventButtonGameOverClose();
		}
	}

	private IEnumerator StartEnableSkipRevive()
	{
		yield return new WaitForSeconds(0.5f);

		_canvasGroupGameOver2Hud.interactable = true;
	}

	//*****************************************************************
	public void OnGameOverTapToContinue()
	{
		DoEventGameOverTapToContinue();
	}

	/// <summary>
	/// First link of the end-of-run chain. It opens at most one screen, in this order of priority:
	/// a passed friend challenge, a claimable daily-quest reward, then the chest and relic checks
	/// in CheckShowRelic.
	/// </summary>
	private void CheckHaveOpenBox()
	{
		if (HudController.Instance._passFriendChalenge)
		{
			HudController.Instance.LoadFriendChallenge(0f);
		}
		else if (HudController.Instance._dailyQuest.CheckGetReward())
		{
			HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Daily_Quest, 0f);
		}
		else
		{
			CheckShowRelic();
		}
	}

	/// <summary>
	/// A chest collected during the run comes first: its in-run icons are hidden and the chest
	/// reward opens. Otherwise an unlocked relic opens its reward; failing both, the rating check
	/// runs once per death.
	/// </summary>
	public void CheckShowRelic()
	{
		if (!MainCharacter._this._isChestReward)
		{
			if (CheckHaveUnlockRelic())
			{
				HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Relic_Unlock, 0f);
			}
			else
			{
				if (!hadCheckShowRatingDialog)
				{
					hadCheckShowRatingDialog = true;
					CheckShowRatingDialog();
				}
			}
		}
		else
		{
			MainTopHud.Instance._chestCollect.gameObject.SetActive(false);
			MainTopHud.Instance._shardCollect.gameObject.SetActive(false);
			HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Chest_In_Game, 0f);
		}
	}

	/// <summary>
	/// The dialog shows only when the remote flag is on, RatingState is zero or more, the total
	/// distance has reached the remote threshold (2000 by default) and the login day is past the
	/// last rating day. For example, day 7 after rating on day 6 shows it; day 6 after day 6
	/// doesn't. When it shows, the chain stops here; otherwise CheckCompleteQuest runs, once per
	/// death.
	/// </summary>
	public void CheckShowRatingDialog()
	{
		float distanceRunToShowRating = RemoteSettings.GetFloat(RemoteConfigConstant.distance_run_show_rating, 2000f);
		Debug.Log("show_popup_rating flag: " + show_popup_rating);
		if (show_popup_rating)
		{
			Debug.Log("Total distance run: " + SaveGame._this.dataSaveDetail.totalDistanceRun);
			Debug.Log("Distance run to show rating: " + distanceRunToShowRating);
			Debug.Log("RatingState: " + SaveGame._this.dataSaveDetail.RatingState);
			Debug.Log("Daylogin - countday Rating: " + (SaveGame._this.dataSaveDetail._dayLogin._day - SaveGame._this.dataSaveDetail.countDayRating));

			bool showRatingDialog = (SaveGame._this.dataSaveDetail.RatingState >= 0)
									&& (SaveGame._this.dataSaveDetail.totalDistanceRun >= distanceRunToShowRating)
									&& (SaveGame._this.dataSaveDetail._dayLogin._day - SaveGame._this.dataSaveDetail.countDayRating > 0);

			if (showRatingDialog)
			{
				//Save Day rating
				SaveGame._this.dataSaveDetail.countDayRating = SaveGame._this.dataSaveDetail._dayLogin._day;

				// A 700 by 430 box over a black backdrop whose alpha StaticFunction derives from
				// 50.
				DialogInterface.BoxConfig boxConfig = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0f, 0f, 0f, StaticFunction.GetValueColor(50)));
				HudController.Instance.InitDialog(Dialog.TypeDialog.Ratting, "LOVE SKY DANCER?", "Like the game?\nHow about giving us a rating", boxConfig, null, true, true, "Later", "Submit");
			}
			else
			{
				if (!hadCheckCompleteQuest)
				{
					hadCheckCompleteQuest = true;
					CheckCompleteQuest();
				}
			}
		}
		else
		{
			if (!hadCheckCompleteQuest)
			{
				hadCheckCompleteQuest = true;
				CheckCompleteQuest();
			}
		}
	}

	/// <summary>
	/// A completed quest opens the challenges screen; otherwise the run ends here through
	/// SetEndGame.
	/// </summary>
	public void CheckCompleteQuest()
	{
		if (MainCharacter._this.CheckQuestComplete())
		{
			HudController.Instance.LoadChallenges(0f, true, false);
		}
		else
		{
			SetEndGame();
		}
	}

	//*****************************************************************
	public void SetEndGame()
	{
		if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._PLAYGAME
		&& HudController.Instance._characterPlayNow == true)
			BeginEffectSkipRestartEffect();
		else
		{
			// BeginEffectCameraDie sets _numRestarNow to -1, so the count starts over after each
			// camera death effect.
			if (MainCharacter._this._numRestarNow > 5)
				BeginEffectCameraDie();
			else
				BeginEffectSkipRestartEffect();
		}

		if (!SegmentManager._this._isSpecialEvent && SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
		{
			if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
				Firebase_Analytics.Analytics_Normal_Run_Complete();
			else if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Hard)
				Firebase_Analytics.Analytics_Hard_Run_Complete();
			else if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Insane)
				Firebase_Analytics.Analytics_Insane_Run_Complete();
		}

		SaveGame._this.dataSaveDetail._countPlay++;
	}

	/// <summary>
	/// Removes the top corner HUD, fades the dark screen and puts the bird into its end state. An
	/// event run goes on to OnButtonTapToMainMenu. A normal run may show an ad first: when
	/// ShowAdsPopup returns true, OnCompleteAdShow loads the result screen later; otherwise it
	/// loads now.
	/// </summary>
	private void BeginEffectSkipRestartEffect()
	{
		HudController.Instance.PlayOut_TopLeft();
		HudController.Instance.PlayOut_TopRight();

		CloseDarkScreen();

		MainCharacter._this._birdModel.SetCharState(BirdFollow.StateChar._endGame);

		if (SegmentManager._this._isSpecialEvent)
			OnButtonTapToMainMenu();
		else
		{
			if (showAdsPopup)
			{
				// Assigned before ShowAdsPopup is called, so the callback is already in place when
				// the ad completes.
				HudController.Instance.ActionWhenShowAdsComplete = OnCompleteAdShow;
				if (HudController.Instance.ShowAdsPopup())
				{
					return;
				}
			}
			HudController.Instance.LoadHudResult();
		}
	}

	//*****************************************************************
	public void OnButtonRestartNow()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		StartCoroutine(PlayAnimRestartNow());
		if (!SegmentManager._this._isSpecialEvent)
		{
			if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
				Firebase_Analytics.Analytics_Normal_Run_Retry();
			else if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Hard)
				Firebase_Analytics.Analytics_Hard_Run_Retry();
			else if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Insane)
				Firebase_Analytics.Analytics_Insane_Run_Retry();
		}
	}

	/// <summary>
	/// Rebuilds the run behind a black fade. It fades in over 0.5 scaled seconds, then freezes time
	/// and resets the character, sun, clouds, segments, camera and HUD. One frame later it fades
	/// out and waits 0.5 real seconds before restoring a time scale of 1. The second wait must be
	/// realtime because the time scale is 0 at that point.
	/// </summary>
	private IEnumerator PlayAnimRestartNow()
	{
		EffectTransition.gameObject.SetActive(true);

		EffectTransition.alpha = 0f;

		EffectTransition.DOFade(1f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		// A character being tried out is swapped back to the saved character and skin, and the
		// flag is cleared so the next restart keeps it.
		if (HudController.Instance._characterPlayNow)
		{
			MainCharacter._this.InitModel(SaveGame._this.GetCharacterPlaying(), SaveGame._this.GetSkinCharacterPlaying());
			HudController.Instance._characterPlayNow = false;
		}

		MainTopHud.Instance.OnGameOver();

		// Time stays frozen while the run is reset and is set back to 1 only after the fade-out
		// wait.
		Time.timeScale = 0f;

		MainCharacter._this.Respawn();
		SunFollow._this.Respawn();
		SunFollow._this.SetFollow(true);
		CloudConfig.Instance.SetFollow(true);
		StartCoroutine(MainCharacter._this.StartPaticalSandC());
		// With restart true, a boost starts unless one was already used in game; IncludeHud false
		// keeps ResetAll from sending the HUD back to the main menu.
		ResetAll(false, SegmentManager._this._isSpecialEvent, true);
		CameraControl._this.SetRevive();
		MainTopHud.Instance.Respawn();
		MainCharacter._this._currentScore = 0;

		HudController.Instance.PlayIn_TopLeft();
		HudController.Instance.PlayIn_TopRight();

		MainTopHud.Instance.StartGame();

		// Same character test as Init; here the rock monkey is hidden for the new run.
		if (SaveGame._this.GetCharacterPlaying() == 14
			|| (SaveGame._this.GetCharacterPlaying() == 0
			&& MainCharacter._this._debugChar == 15
			&& SaveGame._this.GetSkinCharacterPlaying() == 0))
		{
			CameraControl._this.RockMonkey.SetActive(false);
		}

		CameraControl._this.DisableBlurCamera();

		// SetRestartNow and the gameplay music start one frame after the resets.
		yield return null;

		MainCharacter._this.SetRestartNow();

		SoundBackGroundManager._this.SetBackgroundMusicGamePlay();

		EffectTransition.DOFade(0f, 0.5f);
		yield return new WaitForSecondsRealtime(0.5f);

		Time.timeScale = 1f;

		EffectTransition.gameObject.SetActive(false);

		// If the whole quest group is done, every quest is completed and the score multiplier is
		// recomputed before play resumes.
		if (SaveGame._this.CompleteGroupQuest())
		{
			SaveGame._this.ComplateAllQuest();

			SaveGame._this.ConfigCurrentMultiScore();
		}

		HudController.Instance.AppearTimeShift();
		HudController.Instance.AppearActiveCoin();

		if (!SegmentManager._this._isSpecialEvent)
		{
			// The quest HUD effect plays only outside the tutorial and while quests remain in the
			// group.
			if (!TutorialControl._this.IsInTutorialState() && !SaveGame._this.CompleteGroupQuest())
				HudQuestInGame.Instance.StartEffectQuestHud();

			StartCoroutine(WaiteStartHUD_Quest(true));

			HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();

			//Firebase
			Firebase_Analytics.Analytics_Play_Performance_Normal(SaveGame._this.GetCurrentWorldPlay());
		}
		else
		{

			EffectInstantGame.Instance.AddSpecialEvent(SegmentManager._this._maxRoadEvent, true);

		}


		HudController.Instance.SetValueNewRun();

		if (HudController.Instance._dailyQuest.DoingDailyQuest)
		{
			HudController.Instance._btPause.gameObject.SetActive(true);
		}

		// After more than 5 games, the jump hint is marked as passed.
		if (SaveGame._this.dataSaveDetail.countPlayGame > 5)
		{
			SaveGame._this.dataSaveDetail.passHintJump = true;
		}

		hasHudInGame = false;

		if (!SegmentManager._this._isSpecialEvent && SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete && SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
			Firebase_Analytics.Analytics_Normal_Run();

		IsEffectDoing = false;
	}

	/// <summary>
	/// Waits one frame, then adds the daily challenge effect; a friend challenge is added only when
	/// no daily challenge effect ends up present.
	/// </summary>
	private IEnumerator WaiteStartHUD_Quest(bool hasQ)
	{
		yield return null;

		EffectInstantGame.Instance.AddDailyChallenge(SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex, true);
		if (EffectInstantGame.Instance.HasEffect(EffectInstantGame.TypeEffectInstant._DailyChallenge) == false)
			EffectInstantGame.Instance.AddFriendChallenge(true);
	}

	/// <summary>
	/// Menu path: the restart counter goes to -1, the character idles, the blur is removed and the
	/// camera death effect starts.
	/// </summary>
	private void BeginEffectCameraDie()
	{
		MainTopHud.Instance.OnGameOver();

		MainCharacter._this._numRestarNow = -1;

		MainCharacter._this.SetIde();

		CameraControl._this.DisableBlurCamera();

		CameraControl._this.StartEffectDie();
	}

	/// <summary>
	/// With restart false, boosts are turned off; with restart true, a boost starts unless one was
	/// already used in game. Touch and segments are always reset, and IncludeHud also runs Respawn,
	/// which sends the HUD to the main menu.
	/// </summary>
	public void ResetAll(bool IncludeHud, bool isPlayEvent, bool restart)
	{
		if (!restart)
			HudController.Instance.SetOffBoost();
		else
		{
			if (!HudController.Instance._useBoostInGame)
				MainCharacter._this.StartBoost();
		}

		TouchControl._this.Respawn();
		SegmentManager._this.Respawn(isPlayEvent);

		if (IncludeHud)
			Respawn();
	}

	//*****************************************************************m
	private void DoEventButtonGameOverClose()
	{
		GoBackToMainMenu();
	}

	/// <summary>
	/// Ends a special event behind the mini loader. It waits until the loader covers the screen,
	/// then switches segments, clouds and the sun back to the current world. It waits for textures
	/// and for the camera death effect, restores the score labels and loads the event HUD before
	/// uncovering. Each loop yields once per frame until its flag changes.
	/// </summary>
	private IEnumerator PlayEndEvent()
	{
		LoadingMini.Instance.SetInLoading(1, null);
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}

		HudController.Instance.SetOffBoost();
		MainTopHud.Instance.OnGameOver();

		// Cleared before the world config loads, so the code that follows treats the run as a
		// normal one.
		SegmentManager._this._isSpecialEvent = false;
		SegmentManager._this.LoadSegmentWorldConfig(SaveGame._this.GetCurrentWorldPlay(), false);
		CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());

		while (!TextureManager.Instance._isDone)
		{
			yield return null;
		}

		CameraControl._this.DisableBlurCamera();

		CameraControl._this.StartEffectDie();

		while (CameraControl._this._isDone == false)
		{
			yield return null;
		}

		Firebase_Analytics.Analytics_run_finish();

		MainTopHud.Instance._strScore.gameObject.SetActive(true);
		MainTopHud.Instance._strHighScore.gameObject.SetActive(true);

		SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());

		HudController.Instance.LoadHudEventPlaying(0f);

		LoadingMini.Instance.SetOutLoading();
	}

	/// <summary>
	/// With useStar true, the cost is charged when the balance covers it and the revive transition
	/// starts; otherwise the button is re-enabled and the star popup opens. With useStar false,
	/// used after an ad, the revive costs nothing. Analytics report GetReviveTimes()+1, the number
	/// of the revive being attempted.
	/// </summary>
	public void ReviveCharacter(bool useStar)
	{
		if (SegmentManager._this._isSpecialEvent)
		{
			if (MainCharacter._this._pasHa)
				Firebase_Analytics.Analytics_revive_3();
			else
			{
				if (MainCharacter._this._pasNo)
					Firebase_Analytics.Analytics_revive_2();
				else
					Firebase_Analytics.Analytics_revive_1();
			}
		}
		else
		{
			// Keyed on the star cost, not on the revive count, so a cost above 3 logs nothing
			// here.
			if (_starRevive == 1)
				Firebase_Analytics.Analytics_1rd_Renive();
			else if (_starRevive == 2)
				Firebase_Analytics.Analytics_2rd_Renive();
			else if (_starRevive == 3)
				Firebase_Analytics.Analytics_3rd_Revive();
		}

		if (useStar)
		{
			if (SaveGame._this.dataSaveDetail._star >= _starRevive)
			{
				// Marks the revive as taken, so GoBackToMainMenu and SaveRecord don't start the
				// end-of-run chain.
				touchRevive = true;
				SaveGame._this.dataSaveDetail._star = SaveGame._this.dataSaveDetail._star - _starRevive;
				Firebase_Analytics.Analytics_spend_star_revive();

				StartCoroutine(PlayScreenTransitionClose());
			}
			else
			{
				buttonReviveCoin.interactable = true;
				HudController.Instance.PopupDialogStar(_starRevive);
			}


			if (SegmentManager._this._isSpecialEvent)
				Firebase_Analytics.Analytics_Ads_Event_revive_star(MainCharacter._this.GetReviveTimes() + 1);
			else
				Firebase_Analytics.Analytics_Ads_Normal_revive_star(MainCharacter._this.GetReviveTimes() + 1);
		}
		else
		{
			if (SegmentManager._this._isSpecialEvent)
				Firebase_Analytics.Analytics_Ads_Event_revive_Ads(MainCharacter._this.GetReviveTimes() + 1);
			else
				Firebase_Analytics.Analytics_Ads_Normal_revive_Ads(MainCharacter._this.GetReviveTimes() + 1);

			StartCoroutine(PlayScreenTransitionClose());
		}
	}

	/// <summary>
	/// The button and the countdown are stopped before anything else, so the timeout can't close
	/// the panel while the revive is being processed.
	/// </summary>
	public void OnButtonReviveCoin()
	{
		buttonReviveCoin.interactable = false;

		if (_checkCoolDown != null)
			StopCoroutine(_checkCoolDown);

		_buttonCoolDown.Stop();
		CharacterSoundPlay._this.PlaySoundButton();

		if (SegmentManager._this._isSpecialEvent)
			Firebase_Analytics.Analytics_revive_event_star();
		else
			Firebase_Analytics.Analytics_revive_world_star();

		ReviveCharacter(true);
	}

	/// <summary>
	/// The ad finished, so the revive is free.
	/// </summary>
	public void CompleteViewAds()
	{
		ReviveCharacter(false);
	}

	/// <summary>
	/// The ad was dismissed, so skip taps work again and the revive panel takes input.
	/// </summary>
	public void CancelViewAds()
	{
		SetCanTouchSkip(true);
		GameOver2Hud.GetComponent<CanvasGroup>().interactable = true;
	}

	/// <summary>
	/// Cleared each time the revive panel opens; OnButtonTapToSkip ignores taps until it is set.
	/// </summary>
	private bool _canTouchSkip;

	public void SetCanTouchSkip(bool val)
	{
		_canTouchSkip = val;
	}

	/// <summary>
	/// Skipping declines the revive, with the same logging and close as the countdown running out.
	/// </summary>
	public void OnButtonTapToSkip()
	{
		if (_canTouchSkip)
		{
			CharacterSoundPlay._this.PlaySoundButton();
			if (SegmentManager._this._isSpecialEvent)
				Firebase_Analytics.Analytics_Ads_Event_NoRevive();
			else
				Firebase_Analytics.Analytics_Ads_Normal_NoRevive();

			DoEventButtonGameOverClose();
		}
	}

	/// <summary>
	/// Disables pausing. An event run marks _isEndEvent and leaves through PlayEndEvent; any other
	/// run plays the camera death effect.
	/// </summary>
	public void OnButtonTapToMainMenu()
	{
		HudController.Instance._canPause = false;

		CharacterSoundPlay._this.PlaySoundButton();

		_isEndEvent = false;

		if (SegmentManager._this._isSpecialEvent)
		{
			_isEndEvent = true;
			StartCoroutine(PlayEndEvent());
		}
		else
			BeginEffectCameraDie();
	}

	/// <summary>
	/// True after OnButtonTapToMainMenu runs in an event run, false after it runs in any other run.
	/// </summary>
	public bool _isEndEvent;

	/// <summary>
	/// Slides panel 2 up to y=200 and fades it out. When that finishes, a collected big coin opens
	/// its reward first; otherwise, if no revive was taken, the end-of-run chain starts once.
	/// </summary>
	private void GoBackToMainMenu()
	{
		_canvasGroupGameOver2Hud.interactable = false;
		GameOver2TopHud.gameObject.transform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutQuart);
		_canvasGroupGameOver2Hud.DOFade(0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
		{
			GameOver2Hud.gameObject.SetActive(false);
			if (MainCharacter._this._numBigCoin > 0)
			{
				HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Big_coin, 0f);
			}
			else
			{
				if (touchRevive == false)
				{
					if (hadCheckHaveOpenReward == false)
					{
						hadCheckHaveOpenReward = true;
						CheckHaveOpenBox();
					}
				}
			}
		});
	}

	/// <summary>
	/// Shows the loader with a processing label, holds it for 1 scaled second after it is fully in,
	/// and waits for it to leave. It then routes like GoBackToMainMenu, except that notRevice true
	/// starts the chain whatever touchRevive says.
	/// </summary>
	private IEnumerator SaveRecord(bool notRevice)
	{
		Debug.Log("<==##==> Save Record: " + notRevice);
		LoadingMini.Instance.SetInLoading(1, "Processing Video");
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		LoadingMini.Instance.SetOutLoading();

		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}

		if (MainCharacter._this._numBigCoin > 0)
		{
			HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Big_coin, 0f);
		}
		else
		{
			if (notRevice)
			{
				if (hadCheckHaveOpenReward == false)
				{
					hadCheckHaveOpenReward = true;
					CheckHaveOpenBox();
				}
			}
			else
			{
				if (touchRevive == false)
				{
					if (hadCheckHaveOpenReward == false)
					{
						hadCheckHaveOpenReward = true;
						CheckHaveOpenBox();
					}
				}
			}
		}
	}

	//*****************************************************************
	public void OnButtonSettingContactUs()
	{
		string email = "support@studio.example";
		string subject = "[Sky Dancer - ";
		subject += "Google Play";
		subject += "]";
		subject = StaticFunction.EscapeUrlForMail(subject);
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("Please Enter your message here");
		sb.AppendLine("________");
		sb.AppendLine("Please Do Not Modify This");
		sb.AppendLine("________");
		sb.AppendFormat("Model : {0}", SystemInfo.deviceModel); sb.AppendLine();
		sb.AppendFormat("OS : {0}", SystemInfo.operatingSystem); sb.AppendLine();
		StringBuilder body = new StringBuilder();
		body.AppendFormat("mailto:{0}?subject={1}&body={2}", email, subject, StaticFunction.EscapeUrlForMail(sb.ToString()));

		CharacterSoundPlay._this.PlaySoundButton();
		Application.OpenURL(body.ToString());
	}

	/// <summary>
	/// Plays the button sound and opens the studio's social page through the OS.
	/// </summary>
	public void OnButtonSettingFaceBook()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		Application.OpenURL("https://www.facebook.com/ExampleGamePage");
	}

	public void OnButtonSettingTwitter()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		Application.OpenURL("https://twitter.com/ExampleStudio");
	}

	/// <summary>
	/// WaiteForSyns acts on typeResult only once this is true, then clears it.
	/// </summary>
	private bool waiteForSyns;

	SaveGame.SynResult typeResult;
	/// <summary>
	/// Checks once per real-time second, so a time scale of zero doesn't stop it, and runs until
	/// waiteForSyns is set. It then handles typeResult once and ends: NotSupport hides the loader,
	/// ServerIsNew asks whether to use the server data, and LocalIsNew and NotDataInServer show an
	/// "uploaded" notice. typeResult is read in the same check, so it must be assigned before the
	/// flag is raised.
	/// </summary>
	IEnumerator WaiteForSyns()
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(1f);
			if (waiteForSyns)
			{
				switch (typeResult)
				{
					case SaveGame.SynResult.NotSupport:
						StartCoroutine(PlayAnimIcloudSynEnd());
						break;

					case SaveGame.SynResult.Error:

						break;

					case SaveGame.SynResult.ServerIsNew:
						DialogIcloudSynText.text = "We found a newer data of your progress on iCloud. Do you want to use this data?";
						StartCoroutine(PlayAnimDialogIcloudSyn());
						break;

					case SaveGame.SynResult.LocalIsNew:
						DialogIcloudSynNoticeTitle.text = "iCloud Sync";
						DialogIcloudSynNoticeText.text = "Your progress is uploaded to iCloud!";
						StartCoroutine(PlayAnimIcloudSynNotice());
						break;

					case SaveGame.SynResult.NotDataInServer:
						DialogIcloudSynNoticeTitle.text = "iCloud Sync";
						DialogIcloudSynNoticeText.text = "Your progress is uploaded to iCloud!";
						StartCoroutine(PlayAnimIcloudSynNotice());
						break;

					case SaveGame.SynResult.HasDataInServer:

						break;
				}

				waiteForSyns = false;
				break;
			}
		}
	}

	/// <summary>
	/// Hides the loader, then slides the dialog from x=-667 to 0 over 1 second with an OutBack
	/// overshoot while fading it in.
	/// </summary>
	IEnumerator PlayAnimDialogIcloudSyn()
	{
		LoadingMini.Instance.SetOutLoading();
		DialogIcloudSyn.alpha = 0;

		int targetLeft = -667;

		Vector3 currentLocal = DialogIcloudSyn.transform.localPosition;
		currentLocal.x = targetLeft;
		DialogIcloudSyn.transform.localPosition = currentLocal;

		DialogIcloudSyn.gameObject.SetActive(true);

		DialogIcloudSyn.DOFade(1f, 1f);
		DialogIcloudSyn.gameObject.transform.DOLocalMoveX(0, 1f, false).SetEase(Ease.OutBack);

		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Hides the loader only when no game is being played.
	/// </summary>
	IEnumerator PlayAnimIcloudSynEnd()
	{
		if (HudController.Instance._isPlayGame)
		{
			yield return null;
		}
		else
		{
			LoadingMini.Instance.SetOutLoading();
		}
	}

	/// <summary>
	/// Same slide-in as the sync dialog, for the notice; during gameplay it does nothing.
	/// </summary>
	IEnumerator PlayAnimIcloudSynNotice()
	{
		if (HudController.Instance._isPlayGame)
		{
			yield return null;
		}
		else
		{

			LoadingMini.Instance.SetOutLoading();

			DialogIcloudSynNotice.alpha = 0;

			Vector3 currentLocal = DialogIcloudSynNotice.transform.localPosition;

			currentLocal.x = -667;

			DialogIcloudSynNotice.transform.localPosition = currentLocal;

			DialogIcloudSynNotice.gameObject.SetActive(true);

			DialogIcloudSynNotice.DOFade(1f, 1f);
			DialogIcloudSynNotice.gameObject.transform.DOLocalMoveX(0, 1f, false).SetEase(Ease.OutBack);

			yield return new WaitForSeconds(1f);
		}
	}

	public void OnButtonDialogIcloudSynNoticeOk()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		StartCoroutine(PlayAnimIcloudSynNoticeOk());
	}

	/// <summary>
	/// Slides the notice out to x=667 and deactivates it once the move completes; during gameplay
	/// it does nothing.
	/// </summary>
	IEnumerator PlayAnimIcloudSynNoticeOk()
	{
		if (HudController.Instance._isPlayGame)
		{
			yield return null;
		}
		else
		{
			DialogIcloudSynNotice.DOFade(0f, 0.5f);
			DialogIcloudSynNotice.gameObject.transform.DOLocalMoveX(667, 0.5f, false).SetEase(Ease.InQuad).OnComplete(() =>
			{
				DialogIcloudSynNotice.gameObject.SetActive(false);
			});
		}
	}

	public void OnButtonDialogIcloudSynYes()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		StartCoroutine(PlayAnimIcloudSynYes());
	}

	/// <summary>
	/// The dialog slides out to x=667 and the loader comes up in its place; during gameplay nothing
	/// happens.
	/// </summary>
	IEnumerator PlayAnimIcloudSynYes()
	{
		if (HudController.Instance._isPlayGame)
		{
			yield return null;
		}
		else
		{
			DialogIcloudSyn.DOFade(0f, 0.5f);
			DialogIcloudSyn.gameObject.transform.DOLocalMoveX(667, 0.5f, false).SetEase(Ease.InQuad);
			LoadingMini.Instance.SetInLoading(1, null);
		}
	}

	/// <summary>
	/// Replaces the local save with the server data, but keeps the two local prompt flags (camera
	/// permission and notification ask). When the trophy conversion state is 0, it sets it to 1 if
	/// there are coins to convert, else 2. It then saves and reloads the gameplay scene in single
	/// mode.
	/// </summary>
	public void ReloadFormIClound()
	{
		var showPermisionFacebookCamera = SaveGame._this.dataSaveDetail._showPermissionFaceCame;
		var lastAskUserPermission = SaveGame._this.dataSaveDetail.isShowAskNotify;
		SaveGame._this.dataSaveDetail = SaveGame._this._serverData;
		Debug.Log("[Firebase Storage]dataSaveDetail = _serverData");
		SaveGame._this.dataSaveDetail._showPermissionFaceCame = showPermisionFacebookCamera;
		SaveGame._this.dataSaveDetail.isShowAskNotify = lastAskUserPermission;

		Debug.Log("ReloadFormIClound 1");
		if (SaveGame._this.dataSaveDetail._stateConvertTrophy == 0)
		{
			if (SaveGame._this.GetCoinConvertTroply() > 0)
			{
				SaveGame._this.dataSaveDetail._stateConvertTrophy = 1;
			}
			else
			{
				SaveGame._this.dataSaveDetail._stateConvertTrophy = 2;
			}
		}
		SaveGame._this.DataSave();
		Debug.Log("====:" + SaveGame._this.dataSaveDetail._star + " " + SaveGame._this.dataSaveDetail.highScore);
		SceneManager.LoadSceneAsync("SceneGameplayNew", LoadSceneMode.Single);
	}

	/// <summary>
	/// Freezes time and touch input and slides the dialog in from x=-667 over 0.5 seconds. Its
	/// buttons stay inactive until the slide completes, so a tap can't land mid-animation.
	/// </summary>
	public void PlayAnimDialogAnroidBackKey()
	{
		int targetLeft = -667;

		Time.timeScale = 0;

		TouchControl._this.SetTouchControlCanTouch(false);

		DialogAnroidBackKey.interactable = false;

		Vector3 currentLocal = DialogAnroidBackKey.transform.localPosition;
		currentLocal.x = targetLeft;
		DialogAnroidBackKey.transform.localPosition = currentLocal;

		DialogAnroidBackKey.alpha = 0f;
		DialogAnroidBackKey.gameObject.SetActive(true);

		DialogAnroidBackKey.DOFade(1f, 0.5f);
		DialogAnroidBackKey.gameObject.transform.DOLocalMoveX(0f, 0.5f, false).SetEase(Ease.InOutQuad).OnComplete(() =>
		{
			DialogAnroidBackKey.interactable = true;
		});
	}

	/// <summary>
	/// Quits the application.
	/// </summary>
	public void OnButtonDialogAnroidBackKeyYes()
	{
		Application.Quit();
	}

	/// <summary>
	/// Slides the dialog out to x=667, then restores touch. During play the saved scale is handed
	/// to LastTimeScalePrepare and HudController resumes the game; otherwise the saved time scale
	/// is set directly.
	/// </summary>
	public void OnButtonDialogAnroidBackKeyNo()
	{
		DialogAnroidBackKey.interactable = false;
		DialogAnroidBackKey.DOFade(0, 0.5f);
		DialogAnroidBackKey.gameObject.transform.DOLocalMoveX(667, 0.5f, false).SetEase(Ease.InOutQuad).OnComplete(() =>
		{
			DialogAnroidBackKey.interactable = true;
			DialogAnroidBackKey.gameObject.SetActive(false);
			TouchControl._this.SetTouchControlCanTouch(true);

			//Resume Game.
			if (HudController.Instance._isPlayGame)
			{
				LastTimeScalePrepare = LastTimeScaleBackKey;
				HudController.Instance.SetReadyEffectStart();
			}
			else
				Time.timeScale = LastTimeScaleBackKey;
		});
	}

	/// <summary>
	/// Time scale restored when the back-key dialog is dismissed.
	/// </summary>
	public float LastTimeScaleBackKey;

	public CanvasGroup _fadeInOut;

	private IEnumerator PlayAnimGoogleDriveSyn()
	{
		yield return null;
	}

	/// <summary>
	/// Revive transition: removes the blur, sends panel 2 up and out, and fades to black over 0.5
	/// scaled seconds. It then places the character back through SegmentManager.SetRevive and fades
	/// out with a realtime wait before deactivating the overlay and the panel.
	/// </summary>
	private IEnumerator PlayScreenTransitionClose()
	{
		CameraControl._this.DisableBlurCamera();

		GameOver2TopHud.gameObject.transform.DOLocalMoveY(200, 0.5f).SetEase(Ease.OutQuart);
		_canvasGroupGameOver2Hud.DOFade(0f, 0.5f);

		EffectTransition.gameObject.SetActive(true);
		EffectTransition.alpha = 0f;
		EffectTransition.DOFade(1f, 0.5f);
		yield return new WaitForSeconds(0.5f);

		SegmentManager._this.SetRevive();

		EffectTransition.DOFade(0f, 0.5f);
		yield return new WaitForSecondsRealtime(0.5f);

		if (_isReviveAds)
			HudController.Instance.SetReadyEffectStart();

		hasHudInGame = false;

		EffectTransition.gameObject.SetActive(false);

		GameOver2Hud.gameObject.SetActive(false);
	}

	#region Check End Session
	/// <summary>
	/// True when any shop character has a status other than Normal, when a locked character (state
	/// 0) is affordable with coins, or when an owned character has a skin whose star cost the
	/// balance covers. Skins are checked from index 1 upward against skin_1 to skin_3, and design
	/// row i is read for shop entry i, so both lists must share one order.
	/// </summary>
	public bool checkNewCharacter()
	{
		bool retVal = false;
		int star;
		for (int i = 0; i < SaveGame._this.dataSaveDetail.listCharacterShop.Count; i++)
		{

			GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[i];
			if (SaveGame._this.dataSaveDetail.listCharacterShop[i].state == 0)
			{
				if (SaveGame._this.dataSaveDetail.currentCoin >= propertyDetail.coin_price)
				{
					retVal = true;
				}
			}
			else
			{
				star = 0;
				for (int j = 1; j < SaveGame._this.dataSaveDetail.listCharacterShop[i].ListSkin.Count; j++)
				{

					switch (j)
					{
						case 1:
							star = propertyDetail.skin_1;
							break;

						case 2:
							star = propertyDetail.skin_2;
							break;

						case 3:
							star = propertyDetail.skin_3;
							break;
					}
					// star keeps its last value for skin indexes above 3, so those compare against
					// skin_3.
					if (SaveGame._this.dataSaveDetail._star >= star)
					{
						retVal = true;
					}
				}
			}
		}

		for (int i = 0; i < SaveGame._this.dataSaveDetail.listCharacterShop.Count; i++)
		{
			if (SaveGame._this.dataSaveDetail.listCharacterShop[i].status != SaveGame.StatusShopCharacter.Normal)
			{
				return true;
			}
		}

		if (retVal == true)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Fades in only when inactive, so repeated calls don't restart the fade.
	/// </summary>
	public void OpenDarkScreen()
	{
		if (DarkScreen.gameObject.activeSelf == false)
		{
			DarkScreen.gameObject.SetActive(true);
			DarkScreen.DOFade(1f, 0.5f).SetEase(Ease.InOutQuad);
		}
	}

	/// <summary>
	/// The overlay is deactivated only after the fade-out completes, so OpenDarkScreen called
	/// during that 0.5 seconds still sees it as active.
	/// </summary>
	public void CloseDarkScreen()
	{
		if (DarkScreen.gameObject.activeSelf)
		{
			DarkScreen.DOFade(0f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
			{
				DarkScreen.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// True when the relic tracked by _indexRelicQuest is complete.
	/// </summary>
	public bool CheckHaveUnlockRelic()
	{
		if (SaveGame._this.dataSaveDetail._listRelic[MainCharacter._this._indexRelicQuest]._state == SaveGame.Relic.StateRelic.Relic_Complete)
			return true;
		return false;
	}
	#endregion
}
