/*
 * Singleton MonoBehaviour that runs the main-menu and in-run HUD. Panels slide and fade with
 * DOTween, and flag pairs (_isActive*, _isPlayEffect*) record whether each panel is shown and
 * whether a tween is still running. Sub-HUDs are created on first use, from prefab fields or
 * Resources paths, under fixed parents (_opacityScreen, _mainLeftHud, _mainRightHud, _midHud).
 * _listScreenStatus is a duplicate-free stack of screens that OnButtonAndroidBackKey pops. Pop-ups
 * queued with ShowAppear are shown one at a time by UpdateAppear once CheckDoneEffecctMainMenu
 * reports idle, and each waits for SetDoneAppear. Awake must run before Init, which uses the list
 * and notification object it creates.
 */
using Assets.SimpleAndroidNotifications;
using DG.Tweening;
using Pine.Unity;
using Pine.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour
{
	/// <summary>
	/// Values pushed onto _listScreenStatus. The last element is taken as the current screen by
	/// GetLastScreenStatus, StartGameClick and the back-key handler.
	/// </summary>
	public enum ScreenStatus
	{
		_NONE = 0,
		_MAINMENU = 1,
		_WORLD = 2,
		_DANCER = 3,
		_UPGRADE = 4,
		_SHOP = 5,
		_SETTING = 6,
		_PLAYGAME = 7,
		_GAME_SERVICE = 8,
		_SCREEN_EVENT = 9,
		_DIALOG = 10,
		_VIEW_DAILY_REWARD = 11
	}

	/// <summary>
	/// Selects which HUD gets the result in CompleteViewAds or CancelViewAds once a rewarded video
	/// from ShowVideoAds ends.
	/// </summary>
	public enum TypeAds
	{
		FreeGift = 0,
		Revive = 1,
		Double = 2,
		ChestInGame = 3
	}

	/// <summary>
	/// Kinds of queued pop-ups drained by UpdateAppear. None marks that nothing is showing, and
	/// Event_Play has a case that does nothing.
	/// </summary>
	public enum TypeAppear
	{
		Daily_Reaward = 0,
		Claim_Reaward = 1,
		Free_Gift = 2,
		Promotion = 3,
		Save_Off = 4,
		Event_Main = 5,
		Event_Play = 6,
		Dialog_Ask_Notify = 7,
		Dialog_Unlock_Mode = 8,
		Dialog_Login = 9,
		Dialog_Convert_Trophies = 10,
		None = 11
	}

	/// <summary>
	/// Stored in _typeOpenChest by LoadOpenReward. WaiteEffectTelePort resets _Daily_Reward,
	/// _Character_LikeFB and _Character_LoginFB to _None when the teleport effect ends.
	/// </summary>
	public enum TypeOpenChest
	{
		_None = 0,
		_Daily_Quest = 1,
		_Free_Gift = 2,
		_Character_LikeFB = 3,
		_Character_LoginFB = 4,
		_Relic_Unlock = 5,
		_Buy_Shop = 6,
		_Vip = 7,
		_Special_Event = 8,
		_Daily_Reward = 9,
		_Chest_In_Game = 10,
		_Big_coin = 11
	}

	/// <summary>
	/// Read by PlayEvent. PLAY_STAR deducts the star price from the save, and PLAY_FREE only logs
	/// analytics.
	/// </summary>
	public enum TypePlayEvent
	{
		PLAY_FREE = 0,
		PLAY_STAR = 1
	}

	/// <summary>
	/// State shared by ProcessingLikeKong and ProcessingRatting across app pauses. Init sets _state
	/// to 0. A value of 1 means armed. The next pause stamps _timePressYes and sets 2, and the next
	/// resume compares elapsed time with 3 seconds and returns _state to 0.
	/// </summary>
	public struct varLikeConfig
	{
		public int _state;

		public DateTime _timePressYes;
	}

	/// <summary>
	/// Assigned in Awake with no check for an existing instance, so callers reach the most recently
	/// awakened HudController.
	/// </summary>
	public static HudController Instance;

	public RectTransform _bottomHud;

	public RectTransform _midHud;

	public RectTransform _logoSky;

	public Sprite _parkour;

	public Sprite _falling;

	public Button _btStartGame;

	public RectTransform _ingameHud;

	public Button _btPause;

	/// <summary>
	/// True while the matching panel's tween is running. CheckDoneEffecctMainMenu reads all of
	/// these to block starting a run or showing a queued pop-up mid-animation.
	/// </summary>
	[HideInInspector]
	private bool _isPlayEffectBottom;

	[HideInInspector]
	private bool _isPlayEffectMid;

	[HideInInspector]
	private bool _isPlayEffectMove;

	[HideInInspector]
	private bool _isPlayEffectLeftRight;

	private bool _isPlayEffectTopLeft;

	private bool _isPlayEffectTopRight;

	private bool _isPlayEffectTopCenter;

	/// <summary>
	/// Whether each panel is currently shown. PlayIn/PlayOut methods check these and change them
	/// only in tween completion callbacks, so a PlayIn call made while a PlayOut tween is still
	/// running does nothing.
	/// </summary>
	private bool _isActiveTopLeft;

	private bool _isActiveTopRight;

	private bool _isActiveTopCenter;

	private bool _isActiveBottom;

	private bool _isActiveMid;

	private bool _isActiveLeftRight;

	private bool shouldShowAdsPopup = true;

	public bool _isPlayGame;

	public bool _isPauseGame;

	public bool _canPause;

	public CanvasGroup _canvasMainMenu;

	[HideInInspector]
	public DailyQuest _dailyQuest;

	public RectTransform _mainLeftHud;

	public RectTransform _mainRightHud;

	[Header("Test Ads")]
	public Button testAds;

	public HudTestAds hudTestAds;

	private bool _hasLoginShow;

	/// <summary>
	/// Makes SetInMidHud show the dancer notification only the first time it runs with
	/// _notifyDancer set; later calls see a non-zero count.
	/// </summary>
	private short countNotiDancer;

	/// <summary>
	/// Ordered screen history with no duplicates. SetScreenStatus appends only missing values, and
	/// RemoveLastScreen never drops the last remaining element.
	/// </summary>
	public List<ScreenStatus> _listScreenStatus;

	/// <summary>
	/// Set to -1 by Init and passed to EffectTeleport.StartEffect in WaiteEffectTelePort.
	/// </summary>
	[HideInInspector]
	public int _charTelePort;

	[Header("Config Light Shop")]
	public Color _lightColor;

	public float _intensity;

	public bool _isShowLoginFB;

	public CanvasGroup _opacityScreen;

	public bool _canTouchShop;

	/// <summary>
	/// Horizontal inset for the top-left and top-right panels: 0, or 60 when
	/// DeviceSpecific.IphoneX() is true in Start. The top tweens reuse it so panels return to the
	/// inset position (left at +60, right at -60) and not to 0.
	/// </summary>
	private float _topLeftRight_X;

	public RectTransform _rectTopLeft;

	public RectTransform _rectTopRight;

	public RectTransform _rectTopCenter;

	[HideInInspector]
	public HudCharacterShop _hudCharacterShop;

	public HudCharacterShop prefabHUDCharacterShop;

	[HideInInspector]
	public HudUpgrade _hudUpgrade;

	public HudUpgrade prefabHUDUpgrade;

	[HideInInspector]
	public HudShopNew _hudShop;

	public HudShopNew prefabHUDShop;

	[HideInInspector]
	public DailyRewardView _hudDailyInfo;

	public DailyRewardView prefabHUDDailyInfo;

	[HideInInspector]
	public HudChallenges _hudChallenge;

	public HudChallenges prefabHUDChallenge;

	public Sprite _iconGG;

	public Sprite _iconGoogle;

	public Image _iconGameService;

	public Text _textGameService;

	[HideInInspector]
	public HudGameService _hudGameService;

	public HudGameService prefabHUDGameService;

	[HideInInspector]
	public HudFreeGift _hudFreeGift;

	[HideInInspector]
	public HudStartPack _hudDailyFlow;

	[HideInInspector]
	public HudStartPack _hudRetentionFlow;

	[HideInInspector]
	public HudWeeklyEven _hudWeeklyEvent;

	public HudWeeklyEven prefabHUDWeeklyEvent;

	[HideInInspector]
	public HudEventPlaying _hudEventPlaying;

	/// <summary>
	/// Set by SetTypePlayEvent before PlayEvent reads it; defaults to PLAY_FREE.
	/// </summary>
	private TypePlayEvent _typePlayEvent;

	[HideInInspector]
	public HudDailyRewardCollect _hudDailyRewardCollect;

	public HudDailyRewardCollect prefabHUDDailyRewardCollect;

	public VipDay14 _vip14;

	[HideInInspector]
	public HudWeldeNexAds _hudWeldenexAds;

	[HideInInspector]
	public HudLikeFB _hudLikeFB;

	public varLikeConfig _varLike;

	[HideInInspector]
	public HudWeeklySaveOff _hudWeeklySaveOff;

	public HudWeeklySaveOff prefabHUDWeeklySaveOff;

	[HideInInspector]
	public HudSettingNew _hudSetting;

	public HudSettingNew prefabHUDSetting;

	public PushLocalNotification _pushLocalNotification;

	[HideInInspector]
	public HudOpenReward _hudOpenReward;

	[HideInInspector]
	public bool _characterPlayNow;

	public HudOpenReward prefabHUDOpenReward;

	/// <summary>
	/// Chest type of the reward HUD opened last. LoadOpenReward updates it only when no reward HUD
	/// exists.
	/// </summary>
	public TypeOpenChest _typeOpenChest;

	[Header("Ready effect")]
	public RectTransform ReadyEffectPannel;

	public Text ReadyEffectText;

	/// <summary>
	/// Handle of the running countdown, so SetReadyEffectStart can stop it before starting another.
	/// </summary>
	private Coroutine ReadyEffectCoroutine;

	[HideInInspector]
	public bool _touchPause;

	/// <summary>
	/// Time.timeScale in effect before the pause countdown froze time. The countdown restores it
	/// when it ends.
	/// </summary>
	private float _lastTimeScalePrepare;

	[HideInInspector]
	public HudResult _hudResult;

	[Header("Time Shift")]
	public Button _btTimeShift;

	public Text _numbetTimeShift;

	public GameObject _parTimeShift;

	/// <summary>
	/// Sound-repeat timer for PlayHintSlow, reset to 0 every 1.5 seconds.
	/// </summary>
	private float _timePlaySound;

	/// <summary>
	/// Total time PlayHintSlow has run, compared with GameDesignParam._timeDelayHintSlo.
	/// </summary>
	private float _timePlay;

	/// <summary>
	/// Handle of the hint coroutine, kept so OnButtonTimeShift can stop it early.
	/// </summary>
	private Coroutine _playHint;

	public BoostsActive _boostsActive;

	[Header("Active Coin")]
	public Button _btActiveCoin;

	public Text _numberActiveCoin;

	[HideInInspector]
	public HudFriendChallenge _hudFriendChallenge;

	public string _friendID;

	public bool _passFriendChalenge;

	[HideInInspector]
	public Dialog _dialog;

	public Dialog prefabDialog;

	/// <summary>
	/// Set by SetValueNewRun once enough runs have been counted. While true, further runs stop
	/// adding to the chest run counter.
	/// </summary>
	public bool _isSpawnChest;

	public int _isActiveChest;

	public bool formSaveOff;

	[HideInInspector]
	public bool _hasHudPlayGame;

	public bool _addBuyIAP;

	public string _ProductID;

	public int _charOffer;

	public int _skinOffer;

	/// <summary>
	/// One-shot callback for the interstitial popup. ShowAdsComplete passes true,
	/// ShowAdsCompleteFail passes false, and both clear it after calling it.
	/// </summary>
	public Action<bool> ActionWhenShowAdsComplete;

	/// <summary>
	/// Handle of the rewarded-video coroutine. ShowVideoAds stops it before starting a new one.
	/// </summary>
	private Coroutine showads;

	public CanvasGroup _fadeInOut;

	public bool _playEvent;

	public bool _isRestartGame;

	public bool _useBoostInGame;

	public PromotionConfig.Promotion _typePromo;

	public TypeAppear _currentTypeAppear = TypeAppear.None;

	/// <summary>
	/// Queue of pending pop-ups, read from index 0. While it is not empty, ShowAdsPopup refuses to
	/// run and the start button is blocked.
	/// </summary>
	private List<TypeAppear> _listAppear;

	/// <summary>
	/// True from the moment UpdateAppear shows an item until SetDoneAppear runs.
	/// </summary>
	private bool _isPlayAppear;

	/// <summary>
	/// Seconds added up in UpdateAppear since the last SetDoneAppear; a queued item waits until
	/// this reaches 1.
	/// </summary>
	private float _timeNextShow;

	/// <summary>
	/// Creates the screen list, notification helper and appear queue that Init and later calls
	/// expect, and marks every panel as shown with no tween running.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		_isActiveBottom = true;
		_isActiveMid = true;
		_isActiveLeftRight = true;
		_isPlayEffectTopLeft = false;
		_isPlayEffectTopRight = false;
		_isPlayEffectTopCenter = false;
		_isPlayEffectBottom = false;
		_isPlayEffectMid = false;
		_isPlayEffectMove = false;
		_isPlayEffectLeftRight = false;
		_isActiveTopLeft = true;
		_isActiveTopRight = true;
		_isActiveTopCenter = true;
		_listScreenStatus = new List<ScreenStatus>();
		_pushLocalNotification = new PushLocalNotification();
		_listAppear = new List<TypeAppear>(32);
	}

	/// <summary>
	/// Applies the safe-area inset only when DeviceSpecific.IphoneX() is true; otherwise the top
	/// panels keep their layout positions.
	/// </summary>
	private void Start()
	{
		_topLeftRight_X = 0f;
		if (DeviceSpecific.IphoneX())
		{
			_topLeftRight_X = 60f;
			_rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 0f);
			_rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 0f);
		}
	}

	/// <summary>
	/// Resets per-session flags, makes _MAINMENU the bottom of the screen stack and sets the
	/// default service icon, text and logo. When DeviceSpecific.IphoneX() is true it also moves and
	/// scales the side panels and in-run buttons. Ends by opening the appear queue gate.
	/// </summary>
	public void Init()
	{
		_addBuyIAP = false;
		_canTouchShop = true;
		_isPlayGame = false;
		_hasHudPlayGame = false;
		_charTelePort = -1;
		_varLike._state = 0;
		if (_dailyQuest == null)
		{
			_dailyQuest = new DailyQuest();
		}
		// Pushed first, so RemoveLastScreen's keep-one rule leaves _MAINMENU as the stack bottom.
		SetScreenStatus(ScreenStatus._MAINMENU);
		_isShowLoginFB = false;
		// Takes the saved notification preference, then removes anything scheduled earlier.
		// OnApplicationPause schedules again when the app is paused.
		_pushLocalNotification.isCanPush = SaveGame._this.dataSaveDetail.enabledNotify;
		_pushLocalNotification.ClearAllScheduleLocalNotification();
		_iconGameService.sprite = _iconGoogle;
		_textGameService.text = "Game Service";
		_iconGameService.SetNativeSize();
		_logoSky.GetComponent<Image>().sprite = _parkour;
		_logoSky.GetComponent<Image>().SetNativeSize();
		if (DeviceSpecific.IphoneX())
		{
			Vector2 leftPosition = _mainLeftHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				leftPosition.y = -40f;
				leftPosition.x = 66f;
				_mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainLeftHud.anchoredPosition = leftPosition;
			Vector2 rightPosition = _mainRightHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				rightPosition.y = -40f;
				rightPosition.x = -66f;
				_mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainRightHud.anchoredPosition = rightPosition;
			_btTimeShift.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140f, 110f);
			_btActiveCoin.GetComponent<RectTransform>().anchoredPosition = new Vector2(-290f, 110f);
			_btPause.transform.localPosition = new Vector2(0f, 17f);
		}
		// Clears _isPlayAppear and the 1-second spacing timer so UpdateAppear can show the first
		// queued pop-up.
		SetDoneAppear();
	}

	/// <summary>
	/// Starts the panel 200 units above its rest position at alpha 0 and moves it down to y 0 while
	/// fading in over 0.5 s. The active flag flips only when the fade completes.
	/// </summary>
	public void PlayIn_TopLeft()
	{
		if (!_isActiveTopLeft)
		{
			_isPlayEffectTopLeft = true;
			_rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 200f);
			_rectTopLeft.GetComponent<CanvasGroup>().alpha = 0f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopLeft, 0f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopLeft.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopLeft = true;
				_isPlayEffectTopLeft = false;
			});
		}
	}

	/// <summary>
	/// Reverse of PlayIn_TopLeft. It snaps to the rest position, then rises to y 200 while fading
	/// to 0.
	/// </summary>
	public void PlayOut_TopLeft()
	{
		if (_isActiveTopLeft)
		{
			_isPlayEffectTopLeft = true;
			_rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 0f);
			_rectTopLeft.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopLeft, 200f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopLeft.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopLeft = false;
				_isPlayEffectTopLeft = false;
			});
		}
	}

	/// <summary>
	/// Same as PlayIn_TopLeft, but the x offset is negated because this panel is anchored from the
	/// right.
	/// </summary>
	public void PlayIn_TopRight()
	{
		if (!_isActiveTopRight)
		{
			_isPlayEffectTopRight = true;
			_rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 200f);
			_rectTopRight.GetComponent<CanvasGroup>().alpha = 0f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopRight, 0f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopRight.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopRight = true;
				_isPlayEffectTopRight = false;
			});
		}
	}

	/// <summary>
	/// Reverse of PlayIn_TopRight, keeping the negated inset.
	/// </summary>
	public void PlayOut_TopRight()
	{
		if (_isActiveTopRight)
		{
			_isPlayEffectTopRight = true;
			_rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 0f);
			_rectTopRight.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopRight, 200f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopRight.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopRight = false;
				_isPlayEffectTopRight = false;
			});
		}
	}

	/// <summary>
	/// Centered panel, so x stays 0 whatever the inset.
	/// </summary>
	public void PlayIn_TopCenter()
	{
		if (!_isActiveTopCenter)
		{
			_isPlayEffectTopCenter = true;
			_rectTopCenter.anchoredPosition = new Vector2(0f, 200f);
			_rectTopCenter.GetComponent<CanvasGroup>().alpha = 0f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopCenter, 0f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopCenter.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopCenter = true;
				_isPlayEffectTopCenter = false;
			});
		}
	}

	/// <summary>
	/// Reverse of PlayIn_TopCenter.
	/// </summary>
	public void PlayOut_TopCenter()
	{
		if (_isActiveTopCenter)
		{
			_isPlayEffectTopCenter = true;
			_rectTopCenter.anchoredPosition = new Vector2(0f, 0f);
			_rectTopCenter.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosY(_rectTopCenter, 200f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_rectTopCenter.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveTopCenter = false;
				_isPlayEffectTopCenter = false;
			});
		}
	}

	/// <summary>
	/// Fades the middle panel out and slides the side panels out together. The weekly event HUD is
	/// told to leave too. The GameObject is turned off only after the 0.5 s fade, which is also
	/// when _isActiveMid becomes false.
	/// </summary>
	public void SetOutMidHud()
	{
		if (_isActiveMid)
		{
			PlayOutLeft_RightHud();
			_isPlayEffectMid = true;
			if (_hudWeeklyEvent != null)
			{
				_hudWeeklyEvent.OutHud(false);
			}
			ShortcutExtensions46.DOFade(_midHud.GetComponent<CanvasGroup>(), 0f, 0.5f).OnComplete(delegate
			{
				_midHud.gameObject.SetActive(false);
				_isPlayEffectMid = false;
				_isActiveMid = false;
			});
		}
	}

	/// <summary>
	/// Brings the side panels back, drops the weekly save-off HUD once its offer is marked bought,
	/// and re-enters the weekly event and ad widgets. It then fades the middle panel in.
	/// Screen-stack cleanup and re-enabling the start button wait for the fade to finish.
	/// </summary>
	public void SetInMidHud()
	{
		if (!_isActiveMid)
		{
			// Shows the dancer notification at most once, guarded by countNotiDancer.
			if (SaveGame._this.dataSaveDetail._notifyDancer && countNotiDancer == 0)
			{
				HudMainMenu.Instance._notifyDancer.gameObject.SetActive(true);
				countNotiDancer++;
			}
			_isPlayEffectMid = true;
			PlayInLeft_RightHud();
			// Stops the save-off HUD's own coroutine before destroying it, so the coroutine does
			// not keep running on a destroyed object.
			if ((_hudWeeklySaveOff != null) && (SaveGame._this.dataSaveDetail._weeklyEvent._bough || SaveGame._this.dataSaveDetail._weeklyEvent._bough))
			{
				if (_hudWeeklySaveOff._coroutine != null)
				{
					StopCoroutine(_hudWeeklySaveOff._coroutine);
				}
				if (_hudWeeklySaveOff != null)
				{
					UnityEngine.Object.Destroy(_hudWeeklySaveOff.gameObject);
					_hudWeeklySaveOff = null;
				}
			}
			if (_hudWeeklyEvent != null)
			{
				if (!_hudWeeklyEvent.gameObject.activeSelf)
				{
					_hudWeeklyEvent.gameObject.SetActive(true);
				}
				_hudWeeklyEvent.InHud(0.5f);
			}
			if (_hudWeldenexAds != null)
			{
				if (!_hudWeldenexAds.gameObject.activeSelf)
				{
					_hudWeldenexAds.gameObject.SetActive(true);
				}
				_hudWeldenexAds.InHud(0.5f);
			}
			// Must be reactivated before the fade, because SetOutMidHud turned it off at the end
			// of its fade-out.
			_midHud.gameObject.SetActive(true);
			ShortcutExtensions46.DOFade(_midHud.GetComponent<CanvasGroup>(), 1f, 0.5f).OnComplete(delegate
			{
				_isActiveMid = true;
				_isPlayEffectMid = false;
				// Pops _PLAYGAME only when it is on top, which ends the run entry after returning
				// to the menu.
				if (GetLastScreenStatus() == ScreenStatus._PLAYGAME)
				{
					RemoveLastScreen();
				}
				if (_hudDailyInfo != null)
				{
					// HasScreen looks through the whole list, but RemoveLastScreen removes the top
					// entry, whatever it is.
					if (HasScreen(ScreenStatus._VIEW_DAILY_REWARD))
					{
						RemoveLastScreen();
					}
					UnityEngine.Object.Destroy(_hudDailyInfo.gameObject);
					_hudDailyInfo = null;
				}
				CanStartGame(true);
			});
		}
	}

	/// <summary>
	/// Slides the left panel to x -250 and the right panel to x +250 while fading both to 0. Each
	/// object is deactivated when its own fade ends. _isActiveLeftRight is cleared only by the
	/// right panel's callback.
	/// </summary>
	private void PlayOutLeft_RightHud()
	{
		if (_isActiveLeftRight)
		{
			Vector2 leftPosition = _mainLeftHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				leftPosition.y = -40f;
				_mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainLeftHud.anchoredPosition = leftPosition;
			_mainLeftHud.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosX(_mainLeftHud, -250f, 0.5f, false).SetEase(Ease.InOutQuad);
			ShortcutExtensions46.DOFade(_mainLeftHud.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(delegate
			{
				_mainLeftHud.gameObject.SetActive(false);
			});
			Vector2 rightPosition = _mainRightHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				rightPosition.y = -40f;
				_mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainRightHud.anchoredPosition = rightPosition;
			_mainRightHud.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosX(_mainRightHud, 250f, 0.5f, false).SetEase(Ease.InOutQuad);
			ShortcutExtensions46.DOFade(_mainRightHud.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(delegate
			{
				_mainRightHud.gameObject.SetActive(false);
				_isActiveLeftRight = false;
			});
		}
	}

	/// <summary>
	/// Reactivates both side panels and places them off-screen at ±250 with alpha 0. It then tweens
	/// them to x 0, or to ±66 when DeviceSpecific.IphoneX() is true. _isActiveLeftRight becomes
	/// true when the right panel's fade ends.
	/// </summary>
	private void PlayInLeft_RightHud()
	{
		if (!_isActiveLeftRight)
		{
			_mainLeftHud.gameObject.SetActive(true);
			_mainLeftHud.anchoredPosition = new Vector2(-250f, _mainLeftHud.anchoredPosition.y);
			_mainLeftHud.GetComponent<CanvasGroup>().alpha = 0f;
			int leftTargetX = 0;
			Vector2 leftPosition = _mainLeftHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				leftPosition.y = -40f;
				leftTargetX = 66;
				_mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainLeftHud.anchoredPosition = leftPosition;
			ShortcutExtensions46.DOAnchorPosX(_mainLeftHud, leftTargetX, 0.5f, false).SetEase(Ease.InOutQuad);
			ShortcutExtensions46.DOFade(_mainLeftHud.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.InOutQuad);
			_mainRightHud.gameObject.SetActive(true);
			_mainRightHud.anchoredPosition = new Vector2(250f, _mainLeftHud.anchoredPosition.y);
			_mainRightHud.GetComponent<CanvasGroup>().alpha = 0f;
			int rightTargetX = 0;
			Vector2 rightPosition = _mainRightHud.anchoredPosition;
			if (DeviceSpecific.IphoneX())
			{
				rightPosition.y = -40f;
				rightTargetX = -66;
				_mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			_mainRightHud.anchoredPosition = rightPosition;
			ShortcutExtensions46.DOAnchorPosX(_mainRightHud, rightTargetX, 0.5f, false).SetEase(Ease.InOutQuad);
			ShortcutExtensions46.DOFade(_mainRightHud.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.InOutQuad).OnComplete(delegate
			{
				_isActiveLeftRight = true;
			});
		}
	}

	/// <summary>
	/// Snaps the bottom panel to y 0 and alpha 1, then moves it to y -200 while fading out over 0.5
	/// s.
	/// </summary>
	public void SetOutBottomHud()
	{
		if (_isActiveBottom)
		{
			_isPlayEffectBottom = true;
			_bottomHud.anchoredPosition = new Vector2(0f, 0f);
			_bottomHud.GetComponent<CanvasGroup>().alpha = 1f;
			ShortcutExtensions46.DOAnchorPosY(_bottomHud, -200f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_bottomHud.GetComponent<CanvasGroup>(), 0f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveBottom = false;
				_isPlayEffectBottom = false;
			});
		}
	}

	/// <summary>
	/// Starts from y -200 at alpha 0 and returns to y 0 while fading in.
	/// </summary>
	public void SetInBottomHud()
	{
		if (!_isActiveBottom)
		{
			_isPlayEffectBottom = true;
			_bottomHud.anchoredPosition = new Vector2(0f, -200f);
			_bottomHud.GetComponent<CanvasGroup>().alpha = 0f;
			ShortcutExtensions46.DOAnchorPosY(_bottomHud, 0f, 0.5f, false).SetEase(Ease.OutQuad);
			ShortcutExtensions46.DOFade(_bottomHud.GetComponent<CanvasGroup>(), 1f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				_isActiveBottom = true;
				_isPlayEffectBottom = false;
			});
		}
	}

	/// <summary>
	/// Slide-in used by the full-screen sub-HUDs. LeftToRight starts at x -300, any other direction
	/// at +300. The move to x 0 takes 0.4 s and the fade 0.5 s, so _isPlayEffectMove clears after
	/// the longer fade.
	/// </summary>
	private void PlayInHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform)
	{
		_isPlayEffectMove = true;
		Vector2 anchoredPosition = new Vector2(300f, rectTransform.anchoredPosition.y);
		if (typeMove == HudMainMenu.TypeMove.LeftToRight)
		{
			anchoredPosition.x = -300f;
		}
		rectTransform.anchoredPosition = anchoredPosition;
		canvas.alpha = 0f;
		ShortcutExtensions46.DOAnchorPosX(rectTransform, 0f, 0.4f, false).SetEase(Ease.OutQuart);
		ShortcutExtensions46.DOFade(canvas, 1f, 0.5f).SetEase(Ease.OutQuad).OnComplete(delegate
		{
			_isPlayEffectMove = false;
		});
	}

	/// <summary>
	/// Slide-out opposite to PlayInHud: LeftToRight leaves toward +300, otherwise toward -300. The
	/// HUD to deactivate is chosen from HudMainMenu._oldButton as read when the fade completes, not
	/// when this method is called.
	/// </summary>
	private void PlayOutHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform)
	{
		_isPlayEffectMove = true;
		float x = -300f;
		if (typeMove == HudMainMenu.TypeMove.LeftToRight)
		{
			x = 300f;
		}
		ShortcutExtensions46.DOAnchorPosX(rectTransform, x, 0.5f, false).SetEase(Ease.OutQuart);
		ShortcutExtensions46.DOFade(canvas, 0f, 0.4f).SetEase(Ease.OutQuad).OnComplete(delegate
		{
			_isPlayEffectMove = false;
			HudMainMenu.TypeButton oldButton = HudMainMenu.Instance._oldButton;
			switch (oldButton)
			{
			case HudMainMenu.TypeButton.BT_Dancers:
				_hudCharacterShop.InitOut();
				_hudCharacterShop.gameObject.SetActive(false);
				break;
			case HudMainMenu.TypeButton.BT_Upgrade:
				_hudUpgrade.InitOut();
				_hudUpgrade.gameObject.SetActive(false);
				break;
			case HudMainMenu.TypeButton.BT_Setting:
				_hudSetting.InitOut();
				_hudSetting.gameObject.SetActive(false);
				break;
			case HudMainMenu.TypeButton.BT_Shop:
				_hudShop.InitOut();
				_hudShop.gameObject.SetActive(false);
				break;
			case HudMainMenu.TypeButton.BT_None:
				break;
			}
			_isPlayEffectMove = false;
		});
	}

	/// <summary>
	/// Starts the slide-out of the sub-HUD tied to HudMainMenu._oldButton. Dancers and Upgrade also
	/// turn off the 3D model light. BT_None leaves everything as it is.
	/// </summary>
	public void OutHud()
	{
		HudMainMenu.TypeButton oldButton = HudMainMenu.Instance._oldButton;
		switch (oldButton)
		{
		case HudMainMenu.TypeButton.BT_Dancers:
			HudCharacter3dModel._this.OffLight();
			PlayOutHud(HudMainMenu.Instance._typeMove, _hudCharacterShop.GetComponent<CanvasGroup>(), _hudCharacterShop.GetComponent<RectTransform>());
			break;
		case HudMainMenu.TypeButton.BT_Upgrade:
			HudCharacter3dModel._this.OffLight();
			PlayOutHud(HudMainMenu.Instance._typeMove, _hudUpgrade.GetComponent<CanvasGroup>(), _hudUpgrade.GetComponent<RectTransform>());
			break;
		case HudMainMenu.TypeButton.BT_Setting:
			PlayOutHud(HudMainMenu.Instance._typeMove, _hudSetting.GetComponent<CanvasGroup>(), _hudSetting.GetComponent<RectTransform>());
			break;
		case HudMainMenu.TypeButton.BT_Shop:
			PlayOutHud(HudMainMenu.Instance._typeMove, _hudShop.GetComponent<CanvasGroup>(), _hudShop.GetComponent<RectTransform>());
			break;
		case HudMainMenu.TypeButton.BT_None:
			break;
		}
	}

	public void SetOut_Bottom_Left_Right()
	{
		SetOutBottomHud();
		PlayOutLeft_RightHud();
	}

	public void SetIn_Bottom_Left_Right()
	{
		SetInBottomHud();
		PlayInLeft_RightHud();
	}

	/// <summary>
	/// Hides the middle, bottom, side and top-center panels for a run. Top-left and top-right stay,
	/// and callers that need them hidden call PlayOut_TopLeft and PlayOut_TopRight themselves.
	/// </summary>
	public void SetOut_Enter_Game()
	{
		SetOutMidHud();
		SetOut_Bottom_Left_Right();
		PlayOut_TopCenter();
	}

	/// <summary>
	/// Restores every menu panel, including both top corners, after a run or an overlay.
	/// </summary>
	public void SetIn_Exit_Game()
	{
		SetInMidHud();
		SetIn_Bottom_Left_Right();
		PlayIn_TopCenter();
		PlayIn_TopLeft();
		PlayIn_TopRight();
	}

	/// <summary>
	/// Creates the character shop once under _opacityScreen and reuses it later. InitIn runs before
	/// InitShop(tag), and the slide-in follows HudMainMenu._typeMove.
	/// </summary>
	public void LoadCharacterShop(HudCharacterShop.Tag tag)
	{
		if (_hudCharacterShop == null)
		{
			_hudCharacterShop = UnityEngine.Object.Instantiate(prefabHUDCharacterShop, _opacityScreen.transform);
		}
		_hudCharacterShop.gameObject.SetActive(true);
		_hudCharacterShop.InitIn();
		_hudCharacterShop.InitShop(tag);
		PlayInHud(HudMainMenu.Instance._typeMove, _hudCharacterShop.GetComponent<CanvasGroup>(), _hudCharacterShop.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Same create-once pattern as LoadCharacterShop, with no tag set-up.
	/// </summary>
	public void LoadUpgrade()
	{
		if (_hudUpgrade == null)
		{
			_hudUpgrade = UnityEngine.Object.Instantiate(prefabHUDUpgrade, _opacityScreen.transform);
		}
		_hudUpgrade.gameObject.SetActive(true);
		_hudUpgrade.InitIn();
		PlayInHud(HudMainMenu.Instance._typeMove, _hudUpgrade.GetComponent<CanvasGroup>(), _hudUpgrade.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Same create-once pattern as LoadUpgrade.
	/// </summary>
	public void LoadShop()
	{
		if (_hudShop == null)
		{
			_hudShop = UnityEngine.Object.Instantiate(prefabHUDShop, _opacityScreen.transform);
		}
		_hudShop.gameObject.SetActive(true);
		_hudShop.InitIn();
		PlayInHud(HudMainMenu.Instance._typeMove, _hudShop.GetComponent<CanvasGroup>(), _hudShop.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Blurs the camera, hides the start button and every menu panel, then shows the daily-reward
	/// view and pushes _VIEW_DAILY_REWARD. SetInMidHud later destroys this view.
	/// </summary>
	public void LoadDailyInfo(float waite)
	{
		CameraControl._this.EnableBlurCamera();
		Instance.CanStartGame(false);
		SetOut_Enter_Game();
		PlayOut_TopLeft();
		PlayOut_TopRight();
		if (_hudDailyInfo == null)
		{
			_hudDailyInfo = UnityEngine.Object.Instantiate(prefabHUDDailyInfo, _opacityScreen.transform);
		}
		_hudDailyInfo.gameObject.SetActive(true);
		SetScreenStatus(ScreenStatus._VIEW_DAILY_REWARD);
	}

	private IEnumerator PlayLoadDailyInfo(float waite)
	{
		yield return null;
		if (_hudDailyInfo == null)
		{
			_hudDailyInfo = UnityEngine.Object.Instantiate(prefabHUDDailyInfo, _opacityScreen.transform);
		}
		_hudDailyInfo.gameObject.SetActive(true);
	}

	/// <summary>
	/// One HUD serves three uses. Pause calls Init(true, false). Normal opening calls Init(false,
	/// true). With instanceComplete no Init call is made and the completion text is set up. Pause
	/// and completion always slide in LeftToRight, whatever the menu direction.
	/// </summary>
	public void LoadChallenges(float waite, bool instanceComplete = false, bool isPause = false)
	{
		if (_hudChallenge == null)
		{
			_hudChallenge = UnityEngine.Object.Instantiate(prefabHUDChallenge, _opacityScreen.transform);
		}
		else
		{
			_hudChallenge.gameObject.SetActive(true);
		}
		_hudChallenge.InitIn();
		if (isPause)
		{
			_hudChallenge.Init(isPause, false);
		}
		else if (!instanceComplete)
		{
			if (!isPause)
			{
				_hudChallenge.Init(false, true);
			}
			else
			{
				_hudChallenge.Init(false, false);
			}
		}
		if (instanceComplete)
		{
			_hudChallenge.QuestHudManagerChallenge.InitTextCompete();
		}
		HudMainMenu.TypeMove typeMove = HudMainMenu.Instance._typeMove;
		if (instanceComplete || isPause)
		{
			typeMove = HudMainMenu.TypeMove.LeftToRight;
		}
		CanvasGroup canvas = _hudChallenge.GetComponent<CanvasGroup>();
		RectTransform rectTransform = _hudChallenge.GetComponent<RectTransform>();
		PlayInHud(typeMove, canvas, rectTransform);
	}

	/// <summary>
	/// With an authenticated service it pushes _GAME_SERVICE and opens the HUD. Otherwise it shows
	/// the loading overlay, tries a manual sign-in and saves the outcome in _signInGoogle. The HUD
	/// is not opened on that path, even when sign-in succeeds.
	/// </summary>
	public void LoadHudGameService(float waite)
	{
		if (GoogleService._this.IsAuthenticated())
		{
			SetScreenStatus(ScreenStatus._GAME_SERVICE);
			PlayLoadHudGameService(waite);
			return;
		}
		LoadingMini.Instance.SetInLoading(1f, null);
		GoogleService._this.SignInManual(delegate(bool complete)
		{
			if (complete)
			{
				LoadingMini.Instance.SetOutLoading();
				SaveGame._this.dataSaveDetail._signInGoogle = true;
			}
			else
			{
				LoadingMini.Instance.SetOutLoading();
				SaveGame._this.dataSaveDetail._signInGoogle = false;
			}
		});
	}

	/// <summary>
	/// Create-once under _opacityScreen, then InitIn. The waite argument is not read.
	/// </summary>
	private void PlayLoadHudGameService(float waite)
	{
		if (_hudGameService == null)
		{
			_hudGameService = UnityEngine.Object.Instantiate(prefabHUDGameService, _opacityScreen.transform);
		}
		_hudGameService.gameObject.SetActive(true);
		_hudGameService.InitIn();
	}

	public void LoadFreeGift(bool loadAsync)
	{
		StartCoroutine(PlayLoadFreeGift(loadAsync));
	}

	/// <summary>
	/// Loads the "Hud/FreeGift" prefab from Resources, asynchronously or in the same frame
	/// according to loadAsync. It is placed under the left panel with worldPositionStays false, so
	/// it takes the panel's local layout, and becomes the first sibling.
	/// </summary>
	private IEnumerator PlayLoadFreeGift(bool loadAsync)
	{
		string hudfreegift = "Hud/FreeGift";
		if (loadAsync)
		{
			ResourceRequest resoure = Resources.LoadAsync(hudfreegift);
			yield return resoure;
			if (resoure.isDone)
			{
				_hudFreeGift = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudFreeGift>();
			}
		}
		else
		{
			UnityEngine.Object obj = Resources.Load(hudfreegift);
			_hudFreeGift = UnityEngine.Object.Instantiate(obj as GameObject).GetComponent<HudFreeGift>();
		}
		_hudFreeGift.transform.SetParent(_mainLeftHud, false);
		_hudFreeGift.transform.SetAsFirstSibling();
		_hudFreeGift.Init(loadAsync);
	}

	public void LoadDailyFlow(bool loadAsync)
	{
		StartCoroutine(PlayDailyFlow(loadAsync));
	}

	/// <summary>
	/// Same loading pattern as PlayLoadFreeGift, but under the right panel as the last sibling.
	/// Init's second argument is true for the daily flow, matching ConfigValue(true) elsewhere.
	/// </summary>
	private IEnumerator PlayDailyFlow(bool loadAsync)
	{
		string hudfreeSpecialOffer = "Hud/DailyFlow";
		if (loadAsync)
		{
			ResourceRequest resoure = Resources.LoadAsync(hudfreeSpecialOffer);
			yield return resoure;
			if (resoure.isDone)
			{
				_hudDailyFlow = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudStartPack>();
			}
		}
		else
		{
			UnityEngine.Object obj = Resources.Load(hudfreeSpecialOffer);
			_hudDailyFlow = UnityEngine.Object.Instantiate(obj as GameObject).GetComponent<HudStartPack>();
		}
		_hudDailyFlow.transform.SetParent(_mainRightHud, false);
		_hudDailyFlow.transform.SetAsLastSibling();
		_hudDailyFlow.Init(loadAsync, true);
	}

	public void LoadRetentionFlow(bool loadAsync)
	{
		StartCoroutine(PlayRetentionFlow(loadAsync));
	}

	/// <summary>
	/// Shares the HudStartPack type with the daily flow. The false argument to Init and ConfigValue
	/// tells the two apart.
	/// </summary>
	private IEnumerator PlayRetentionFlow(bool loadAsync)
	{
		string hudfreeSpecialOffer = "Hud/RetentionFlow";
		if (loadAsync)
		{
			ResourceRequest resoure = Resources.LoadAsync(hudfreeSpecialOffer);
			yield return resoure;
			if (resoure.isDone)
			{
				_hudRetentionFlow = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudStartPack>();
			}
		}
		else
		{
			UnityEngine.Object obj = Resources.Load(hudfreeSpecialOffer);
			_hudRetentionFlow = UnityEngine.Object.Instantiate(obj as GameObject).GetComponent<HudStartPack>();
		}
		_hudRetentionFlow.transform.SetParent(_mainRightHud, false);
		_hudRetentionFlow.transform.SetAsLastSibling();
		_hudRetentionFlow.Init(loadAsync, false);
	}

	public void LoadHudWeeklyEvent(bool loadAsync)
	{
		StartCoroutine(PlayHudWeeklyEvent(loadAsync));
	}

	/// <summary>
	/// Waits one frame, then creates the weekly event HUD once under the middle panel and puts it
	/// last so it draws above the panel's other children.
	/// </summary>
	private IEnumerator PlayHudWeeklyEvent(bool loadAsync)
	{
		yield return null;
		if (_hudWeeklyEvent == null)
		{
			_hudWeeklyEvent = UnityEngine.Object.Instantiate(prefabHUDWeeklyEvent, _midHud);
		}
		_hudWeeklyEvent.transform.SetParent(_midHud.transform, false);
		_hudWeeklyEvent.gameObject.SetActive(true);
		_hudWeeklyEvent.transform.SetAsLastSibling();
		_hudWeeklyEvent.Init(loadAsync);
	}

	public void StartEvent(int mode)
	{
		StartCoroutine(PlayStartEvent(mode));
	}

	/// <summary>
	/// Waits until the loading overlay has finished appearing, removes the event HUD and its screen
	/// entry, switches segments, sun and clouds to the jungle map and waits 1.5 scaled seconds. It
	/// then hides the overlay and starts the run with playNow, bypassing the main-menu checks in
	/// StartGameClick.
	/// </summary>
	private IEnumerator PlayStartEvent(int mode)
	{
		LoadingMini.Instance.SetInLoading(1f, null);
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}
		if (_hudEventPlaying != null)
		{
			UnityEngine.Object.Destroy(_hudEventPlaying.gameObject);
			_hudEventPlaying = null;
		}
		RemoveLastScreen();
		SegmentManager._this.StartEventMode(mode);
		SunFollow._this.Init(TextureManager.WorldMap.Jungle_Map);
		SunFollow._this.SetFollow(false);
		CloudConfig.Instance.SwitchMap(TextureManager.WorldMap.Jungle_Map);
		yield return new WaitForSeconds(1.5f);
		LoadingMini.Instance.SetOutLoading();
		StartGameClick(true);
		HudCharacter3dModel._this.DestroyModel();
		HudCharacter3dModel._this.OffLight();
	}

	/// <summary>
	/// _SCREEN_EVENT is pushed at once, while the HUD appears only after the real-time delay and
	/// async load, so the back key can fire before the HUD exists and finds nothing to close.
	/// </summary>
	public void LoadHudEventPlaying(float waite = 0f)
	{
		SetScreenStatus(ScreenStatus._SCREEN_EVENT);
		StartCoroutine(PlayLoadHudEventPlaying(waite));
	}

	private IEnumerator PlayLoadHudEventPlaying(float waite)
	{
		yield return new WaitForSecondsRealtime(waite);
		string hudevent = "Hud/EventPlaying";
		ResourceRequest resoure = Resources.LoadAsync(hudevent);
		yield return resoure;
		if (resoure.isDone)
		{
			_hudEventPlaying = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudEventPlaying>();
			_hudEventPlaying.transform.SetParent(_fadeInOut.transform, false);
			_hudEventPlaying.transform.SetAsLastSibling();
		}
	}

	public void SetTypePlayEvent(TypePlayEvent type)
	{
		_typePlayEvent = type;
	}

	/// <summary>
	/// Logs analytics for the chosen play type. PLAY_STAR deducts star_price from the first row of
	/// the treasure-hunt parameter sheet. On the first play, unless the free state is FREEE, the
	/// next free play is scheduled and its countdown started. Then the event run starts.
	/// </summary>
	public void PlayEvent()
	{
		if (_typePlayEvent == TypePlayEvent.PLAY_FREE)
		{
			Firebase_Analytics.Analytics_free_start();
			Firebase_Analytics.Analytics_Play_Performance_Event("Play Free");
		}
		else if (_typePlayEvent == TypePlayEvent.PLAY_STAR)
		{
			Firebase_Analytics.Analytics_star_start();
			Firebase_Analytics.Analytics_spend_star_skip_event();
			Firebase_Analytics.Analytics_Play_Performance_Event("Play By Star");
			SaveGame._this.dataSaveDetail._star -= GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price;
		}
		SaveGame._this.dataSaveDetail._specialEvent._numPlay++;
		if (SaveGame._this.dataSaveDetail._specialEvent._numPlay == 1 && SaveGame._this.dataSaveDetail._specialEvent._stateFree != SaveGame.SpecialEvent.Status.FREEE)
		{
			SaveGame._this.dataSaveDetail._specialEvent.SetNextPlayFree();
			GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
		}
		HudCharacter3dModel._this.OffLight();
		StartEvent(2);
	}

	/// <summary>
	/// Create-once under the left panel, moved last and initialised with the caller's animation
	/// choice.
	/// </summary>
	public void LoadHudDailyRewardCollect(bool effectMove)
	{
		if (_hudDailyRewardCollect == null)
		{
			_hudDailyRewardCollect = UnityEngine.Object.Instantiate(prefabHUDDailyRewardCollect, _mainLeftHud);
		}
		_hudDailyRewardCollect.gameObject.SetActive(true);
		_hudDailyRewardCollect.transform.SetAsLastSibling();
		_hudDailyRewardCollect.Init(effectMove);
	}

	public void LoadWeldenexAds(bool loadAsync)
	{
		StartCoroutine(PlayLoadWeldenexAds(loadAsync));
	}

	/// <summary>
	/// Same loading pattern as PlayLoadFreeGift, placed first under the right panel.
	/// </summary>
	private IEnumerator PlayLoadWeldenexAds(bool loadAsync)
	{
		string hudfreegift = "Hud/WeldeNexAds";
		if (loadAsync)
		{
			ResourceRequest resoure = Resources.LoadAsync(hudfreegift);
			yield return resoure;
			if (resoure.isDone)
			{
				_hudWeldenexAds = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudWeldeNexAds>();
			}
		}
		else
		{
			UnityEngine.Object obj = Resources.Load(hudfreegift);
			_hudWeldenexAds = UnityEngine.Object.Instantiate(obj as GameObject).GetComponent<HudWeldeNexAds>();
		}
		_hudWeldenexAds.transform.SetParent(_mainRightHud, false);
		_hudWeldenexAds.transform.SetAsFirstSibling();
		_hudWeldenexAds.Init(loadAsync);
	}

	public void LoadLikeFB(bool loadAsync)
	{
		StartCoroutine(PlayLoadLikeFB(loadAsync));
	}

	/// <summary>
	/// Same loading pattern as PlayLoadWeldenexAds, also first under the right panel, so whichever
	/// loads later ends up in front of the other.
	/// </summary>
	private IEnumerator PlayLoadLikeFB(bool loadAsync)
	{
		string hudfreegift = "Hud/LikeFB";
		if (loadAsync)
		{
			ResourceRequest resoure = Resources.LoadAsync(hudfreegift);
			yield return resoure;
			if (resoure.isDone)
			{
				_hudLikeFB = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudLikeFB>();
			}
		}
		else
		{
			UnityEngine.Object obj = Resources.Load(hudfreegift);
			_hudLikeFB = UnityEngine.Object.Instantiate(obj as GameObject).GetComponent<HudLikeFB>();
		}
		_hudLikeFB.transform.SetParent(_mainRightHud, false);
		_hudLikeFB.transform.SetAsFirstSibling();
		_hudLikeFB.Init(loadAsync);
	}

	public void LoadSaveOff(bool loadAsync)
	{
		StartCoroutine(PlayLoadSaveOff(loadAsync));
	}

	/// <summary>
	/// Waits one frame, then creates the save-off HUD once under the right panel and places it
	/// last.
	/// </summary>
	private IEnumerator PlayLoadSaveOff(bool loadAsync)
	{
		yield return null;
		if (_hudWeeklySaveOff == null)
		{
			_hudWeeklySaveOff = UnityEngine.Object.Instantiate(prefabHUDWeeklySaveOff, _mainRightHud);
		}
		_hudWeeklySaveOff.gameObject.SetActive(true);
		_hudWeeklySaveOff.transform.SetAsLastSibling();
		_hudWeeklySaveOff.Init(loadAsync);
	}

	/// <summary>
	/// Create-once under _opacityScreen, opened on the Setting tag and slid in with the menu
	/// direction.
	/// </summary>
	public void LoadHudSetting(float waite)
	{
		if (_hudSetting == null)
		{
			_hudSetting = UnityEngine.Object.Instantiate(prefabHUDSetting, _opacityScreen.transform);
		}
		_hudSetting.gameObject.SetActive(true);
		_hudSetting.InitIn();
		_hudSetting.InitShop(HudSettingNew.Tag.Setting);
		PlayInHud(HudMainMenu.Instance._typeMove, _hudSetting.GetComponent<CanvasGroup>(), _hudSetting.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Called from OnApplicationPause when the app goes to the background with notifications
	/// enabled. It schedules each reminder as a delay from now.
	/// </summary>
	private void PushLocalNotify()
	{
		PushDailyReward();
		PushFreeGift();
		PushSpecialEvent();
	}

	/// <summary>
	/// For any CurrentIndex, a reminder is scheduled unless QuestState is Doing. The delay is
	/// TimeToReset minus now, so a reset 5 h 30 min away gives a 5:30:00 delay.
	/// </summary>
	private void PushDailyReward()
	{
		TimeSpan t = SaveGame._this.dataSaveDetail.dailyQuest.TimeToReset - DateTime.Now;
		TimeSpan c = new TimeSpan(4, 0, 0);
		switch (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
		{
		case 0:
			if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing)
			{
			}
			else
			{
				_pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", t);
			}
			break;
		case 1:
			if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing)
			{
			}
			else
			{
				_pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", t);
			}
			break;
		case 2:
			if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing)
			{
			}
			else
			{
				_pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", t);
			}
			break;
		case 3:
			if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing)
			{
			}
			else
			{
				_pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", t);
			}
			break;
		default:
			if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing)
			{
			}
			else
			{
				_pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", t);
			}
			break;
		}
	}

	private void PushWellcomeBonus()
	{
		if (SaveGame._this.dataSaveDetail.dailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Lock)
		{
			TimeSpan t = SaveGame._this.dataSaveDetail.dailyBonus._timeNextBonus - DateTime.Now;
			if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 1)
			{
				_pushLocalNotification.AddNotification("Your mystical dancer is ready! Hurry!", t);
			}
			else if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 2)
			{
				_pushLocalNotification.AddNotification("Your gold chest is ready! Hurry!", t);
			}
		}
	}

	/// <summary>
	/// Only during COOL_DOWN. The delay is _timeNext minus now, so the reminder arrives when the
	/// gift becomes available.
	/// </summary>
	private void PushFreeGift()
	{
		if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.COOL_DOWN)
		{
			TimeSpan value = SaveGame._this.dataSaveDetail._freeGift._timeNext - DateTime.Now;
			_pushLocalNotification.AddNotification("Free Gift is ready! Hurry!", value);
		}
	}

	/// <summary>
	/// Only while the event is CLOSE. The reminder is timed for _timeEnd.
	/// </summary>
	private void PushSpecialEvent()
	{
		if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
		{
			TimeSpan value = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;
			_pushLocalNotification.AddNotification("New Treasure Hunt Event Opens!", value);
		}
	}

	/// <summary>
	/// Acts only once, because isShowAskNotify is saved as true. Both flags are written to the save
	/// when notifications are enabled.
	/// </summary>
	public void AskPushNotification()
	{
		if (!SaveGame._this.dataSaveDetail.isShowAskNotify)
		{
			_pushLocalNotification.EnableLocalNotification();
			SaveGame._this.dataSaveDetail.enabledNotify = true;
			SaveGame._this.dataSaveDetail.isShowAskNotify = true;
		}
	}

	/// <summary>
	/// Only one reward HUD can exist at a time. While one is open, further calls are ignored and
	/// _typeOpenChest keeps the first type.
	/// </summary>
	public void LoadOpenReward(TypeOpenChest type, float waite)
	{
		if (!(_hudOpenReward != null))
		{
			_typeOpenChest = type;
			_hudOpenReward = UnityEngine.Object.Instantiate(prefabHUDOpenReward, base.transform);
			_hudOpenReward.transform.SetAsLastSibling();
			_hudOpenReward.Init(type);
		}
	}

	/// <summary>
	/// After a pause the challenges HUD closes into the resume countdown; otherwise the run is
	/// ended through HudManager.
	/// </summary>
	public void OutHudChallenge(bool isPause)
	{
		if (isPause)
		{
			OnButtonResume();
		}
		else
		{
			HudManager._this.SetEndGame();
			HudManager._this.IsEffectDoing = true;
		}
	}

	/// <summary>
	/// Pause sequence. It hides the in-run buttons and boosts, pauses the character's slow motion,
	/// marks the pause, hides the pause button, dims the screen, hides the top corners and opens
	/// the challenges HUD in pause mode. SetReadyEffectPrepare then stores the current time scale
	/// and freezes time.
	/// </summary>
	public void OnPauseRun()
	{
		if (HudRelicUnlockProcess.Instance.gameObject.activeSelf)
		{
			HudRelicUnlockProcess.Instance.SetRunOutRelicUnlock();
		}
		DisappearTimeShift();
		DisappearActiveCoin();
		MainCharacter._this.SetPauseSloMo();
		Instance._boostsActive.PlayOut();
		_isPauseGame = true;
		CharacterSoundPlay._this.PlaySoundButton();
		_touchPause = true;
		_btPause.gameObject.SetActive(false);
		_btPause.interactable = false;
		HudManager._this.OpenDarkScreen();
		PlayOut_TopLeft();
		PlayOut_TopRight();
		LoadChallenges(0f, false, true);
		EffectInstantGame.Instance.FakeOut(true);
		SetReadyEffectPrepare();
		CameraControl._this.EnableBlurCamera();
	}

	/// <summary>
	/// _touchPause stays true until the resume countdown ends, so extra taps cannot start a second
	/// pause.
	/// </summary>
	public void OnButtonPauseClick()
	{
		if (!_touchPause)
		{
			OnPauseRun();
		}
	}

	/// <summary>
	/// Restores the in-run buttons and corners and starts the countdown. _isPauseGame clears at
	/// once, but time stays frozen until the countdown finishes.
	/// </summary>
	public void OnButtonResume()
	{
		PlayIn_TopLeft();
		PlayIn_TopRight();
		HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();
		AppearTimeShift();
		AppearActiveCoin();
		_boostsActive.PlayIn();
		SetReadyEffectStart();
		_isPauseGame = false;
	}

	/// <summary>
	/// Stores the scale only when it is not already 0, so a second call while frozen keeps the real
	/// value. Example: 1.0 is stored, time is set to 0, and a repeat call still leaves 1.0 stored.
	/// </summary>
	public void SetReadyEffectPrepare()
	{
		if (Time.timeScale != 0f)
		{
			_lastTimeScalePrepare = Time.timeScale;
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Stops any countdown already running so two countdowns never drive Time.timeScale at once.
	/// </summary>
	public void SetReadyEffectStart()
	{
		if (ReadyEffectCoroutine != null)
		{
			StopCoroutine(ReadyEffectCoroutine);
		}
		HudManager._this.CloseDarkScreen();
		ReadyEffectCoroutine = StartCoroutine(PlayAnimReadyEffectStart());
	}

	/// <summary>
	/// Locks control and freezes time, then shows "3", "2", "1", "ready!". Each step takes 0.7 s
	/// plus 0.3 s of real time, about 4 s in all; real-time waits are used because timeScale is 0.
	/// It then restores the stored scale and re-enables control. Pause-specific UI returns only if
	/// _touchPause shows the countdown followed a pause.
	/// </summary>
	private IEnumerator PlayAnimReadyEffectStart()
	{
		MainCharacter._this._isCanControl = false;
		Time.timeScale = 0f;
		ReadyEffectPannel.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++)
		{
			if (i == 0)
			{
				ReadyEffectText.text = "3";
			}
			else if (i == 1)
			{
				ReadyEffectText.text = "2";
			}
			else if (i == 2)
			{
				ReadyEffectText.text = "1";
			}
			else if (i == 3)
			{
				ReadyEffectText.text = "ready!";
			}
			// Each step resets the text to world y 500 at half alpha, then tweens local y to 180
			// while fading in.
			ReadyEffectText.transform.position = new Vector3(ReadyEffectText.transform.position.x, 500f);
			ReadyEffectText.GetComponent<CanvasGroup>().alpha = 0.5f;
			ReadyEffectText.gameObject.transform.DOLocalMoveY(180f, 0.7f, false).SetEase(Ease.OutQuart);
			ShortcutExtensions46.DOFade(ReadyEffectText.GetComponent<CanvasGroup>(), 1f, 0.7f).SetEase(Ease.OutQuart);
			yield return new WaitForSecondsRealtime(0.7f);
			ShortcutExtensions46.DOFade(ReadyEffectText.GetComponent<CanvasGroup>(), 0f, 0.7f).SetEase(Ease.OutQuart);
			yield return new WaitForSecondsRealtime(0.3f);
		}
		Time.timeScale = _lastTimeScalePrepare;
		ReadyEffectPannel.gameObject.SetActive(false);
		HudManager._this.touchRevive = false;
		MainCharacter._this._isCanControl = true;
		MainCharacter._this.ResumePauseSlomo();
		if (_touchPause)
		{
			_touchPause = false;
			_btPause.gameObject.SetActive(true);
			_btPause.interactable = true;
			CameraControl._this.DisableBlurCamera();
			EffectInstantGame.Instance.FakeIn(false);
		}
	}

	public void LoadHudResult()
	{
		StartCoroutine(PlayHudHudResult());
	}

	/// <summary>
	/// Loads the result screen asynchronously and parents it under the in-run HUD before starting
	/// it.
	/// </summary>
	private IEnumerator PlayHudHudResult()
	{
		string hudresult = "Hud/HudResult";
		ResourceRequest resoure = Resources.LoadAsync(hudresult);
		yield return resoure;
		if (resoure.isDone)
		{
			_hudResult = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudResult>();
			_hudResult.transform.SetParent(_ingameHud, false);
			_hudResult.StartResult();
		}
	}

	/// <summary>
	/// Does nothing while the hint effect is already visible, so two hint coroutines never run
	/// together.
	/// </summary>
	public void SetActiveHint()
	{
		if (!_parTimeShift.activeSelf)
		{
			_timePlaySound = 0f;
			_timePlay = 0f;
			_playHint = StartCoroutine(PlayHintSlow());
		}
	}

	/// <summary>
	/// Shows the hint for 1 scaled second, then loops each frame until _timePlay passes
	/// _timeDelayHintSlo. The score sound plays whenever the repeat timer is 0, which happens every
	/// 1.5 s. With a 3 s limit it sounds at about 0, 1.5 and 3 s.
	/// </summary>
	private IEnumerator PlayHintSlow()
	{
		_parTimeShift.SetActive(true);
		yield return new WaitForSeconds(1f);
		while (_timePlay <= GameDesignParam.Instance._timeDelayHintSlo)
		{
			if (_timePlaySound == 0f)
			{
				CharacterSoundPlay._this.PlaySoundScore();
			}
			_timePlaySound += Time.deltaTime;
			_timePlay += Time.deltaTime;
			if (_timePlaySound >= 1.5f)
			{
				_timePlaySound = 0f;
			}
			yield return null;
		}
		yield return null;
		_parTimeShift.SetActive(false);
	}

	/// <summary>
	/// Spends one time-shift charge, starts the character's slow motion and stops the hint. The
	/// button is disabled once the count reaches 0, and the label is formatted with group
	/// separators.
	/// </summary>
	public void OnButtonTimeShift()
	{
		if (SaveGame._this.dataSaveDetail._numTimeShift > 0)
		{
			SaveGame._this.dataSaveDetail._numTimeShift--;
			if (SaveGame._this.dataSaveDetail._numTimeShift <= 0)
			{
				_btTimeShift.interactable = false;
			}
			_numbetTimeShift.text = SaveGame._this.dataSaveDetail._numTimeShift.ToString("n0");
			MainCharacter._this.StarSlow();
			if (_playHint != null)
			{
				StopCoroutine(_playHint);
				_parTimeShift.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only after the tutorial and only while the button is hidden. It stays non-interactable
	/// during the 0.5 s fade-in and is enabled at the end only if charges remain.
	/// </summary>
	public void AppearTimeShift()
	{
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete && !_btTimeShift.gameObject.activeSelf)
		{
			_btTimeShift.gameObject.SetActive(true);
			_btTimeShift.interactable = false;
			_btTimeShift.GetComponent<CanvasGroup>().alpha = 0f;
			_numbetTimeShift.text = SaveGame._this.dataSaveDetail._numTimeShift.ToString("n0");
			ShortcutExtensions46.DOFade(_btTimeShift.GetComponent<CanvasGroup>(), 1f, 0.5f).OnComplete(delegate
			{
				if (SaveGame._this.dataSaveDetail._numTimeShift > 0)
				{
					_btTimeShift.interactable = true;
				}
			});
		}
	}

	/// <summary>
	/// Disables input at once and deactivates the button after the fade, so AppearTimeShift can
	/// show it again later.
	/// </summary>
	public void DisappearTimeShift()
	{
		_btTimeShift.interactable = false;
		ShortcutExtensions46.DOFade(_btTimeShift.GetComponent<CanvasGroup>(), 0f, 0.5f).OnComplete(delegate
		{
			_btTimeShift.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Same charge pattern as OnButtonTimeShift, starting the coin magnet.
	/// </summary>
	public void OnButtonActiveCoin()
	{
		if (SaveGame._this.dataSaveDetail._numActiveCoin > 0)
		{
			SaveGame._this.dataSaveDetail._numActiveCoin--;
			if (SaveGame._this.dataSaveDetail._numActiveCoin <= 0)
			{
				_btActiveCoin.interactable = false;
			}
			_numberActiveCoin.text = SaveGame._this.dataSaveDetail._numActiveCoin.ToString("n0");
			MainCharacter._this.StarCoinMagnet();
		}
	}

	/// <summary>
	/// Like AppearTimeShift, but the button also stays hidden during special-event runs.
	/// </summary>
	public void AppearActiveCoin()
	{
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete && !_btActiveCoin.gameObject.activeSelf && !SegmentManager._this._isSpecialEvent)
		{
			_btActiveCoin.gameObject.SetActive(true);
			_btActiveCoin.interactable = false;
			_btActiveCoin.GetComponent<CanvasGroup>().alpha = 0f;
			_numberActiveCoin.text = SaveGame._this.dataSaveDetail._numActiveCoin.ToString("n0");
			ShortcutExtensions46.DOFade(_btActiveCoin.GetComponent<CanvasGroup>(), 1f, 0.5f).OnComplete(delegate
			{
				if (SaveGame._this.dataSaveDetail._numActiveCoin > 0)
				{
					_btActiveCoin.interactable = true;
				}
			});
		}
	}

	public void DisappearActiveCoin()
	{
		_btActiveCoin.interactable = false;
		ShortcutExtensions46.DOFade(_btActiveCoin.GetComponent<CanvasGroup>(), 0f, 0.5f).OnComplete(delegate
		{
			_btActiveCoin.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Works as a toggle: an existing friend-challenge HUD is destroyed, and otherwise one is
	/// loaded after the real-time delay and parented to this object.
	/// </summary>
	public void LoadFriendChallenge(float waite)
	{
		if (_hudFriendChallenge != null)
		{
			UnityEngine.Object.Destroy(_hudFriendChallenge.gameObject);
			_hudFriendChallenge = null;
		}
		else
		{
			StartCoroutine(PlayFriendChallenge(waite));
		}
	}

	private IEnumerator PlayFriendChallenge(float waite)
	{
		yield return new WaitForSecondsRealtime(waite);
		string hudfriendChallenge = "Hud/FriendChallenge";
		ResourceRequest resoure = Resources.LoadAsync(hudfriendChallenge);
		yield return resoure;
		if (resoure.isDone)
		{
			_hudFriendChallenge = UnityEngine.Object.Instantiate(resoure.asset as GameObject).GetComponent<HudFriendChallenge>();
			_hudFriendChallenge.transform.SetParent(base.transform, false);
		}
	}

	public void CanStartGame(bool val)
	{
		_btStartGame.gameObject.SetActive(val);
	}

	/// <summary>
	/// Appends the status only if it is not already in the list, so a repeated status does not move
	/// to the top. Example: [_MAINMENU, _SHOP] plus _MAINMENU stays unchanged with _SHOP on top.
	/// </summary>
	public void SetScreenStatus(ScreenStatus status)
	{
		bool found = false;
		for (int i = 0; i < _listScreenStatus.Count; i++)
		{
			if (_listScreenStatus[i] == status)
			{
				found = true;
				break;
			}
		}
		if (!found)
		{
			_listScreenStatus.Add(status);
		}
	}

	/// <summary>
	/// Removes the top entry only while more than one remains, so the bottom entry (normally
	/// _MAINMENU) survives.
	/// </summary>
	public void RemoveLastScreen()
	{
		if (_listScreenStatus.Count > 1)
		{
			_listScreenStatus.RemoveAt(_listScreenStatus.Count - 1);
		}
	}

	/// <summary>
	/// Reads the top screen, pops it (keeping the last entry), then closes that screen. On the main
	/// menu nothing is popped because only one entry remains, and the quit dialog is opened, which
	/// pushes _DIALOG. Shop, dancer, upgrade and setting send the matching button back to
	/// HudMainMenu.
	/// </summary>
	public void OnButtonAndroidBackKey()
	{
		ScreenStatus lastScreenStatus = GetLastScreenStatus();
		if (_listScreenStatus.Count > 1)
		{
			_listScreenStatus.RemoveAt(_listScreenStatus.Count - 1);
		}
		switch (lastScreenStatus)
		{
		case ScreenStatus._VIEW_DAILY_REWARD:
			if (_hudDailyInfo != null)
			{
				_hudDailyInfo.OnButtonExit();
			}
			break;
		case ScreenStatus._MAINMENU:
			InitDialog(Dialog.TypeDialog.Quit_Game, "Are you sure?", "Do you want to quit this game?", null, null, true, true, "No", "Yes");
			break;
		case ScreenStatus._SHOP:
			HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Shop);
			break;
		case ScreenStatus._DANCER:
			if (_hudCharacterShop != null)
			{
				HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
			}
			break;
		case ScreenStatus._UPGRADE:
			if (_hudUpgrade != null)
			{
				HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Upgrade);
			}
			break;
		case ScreenStatus._SETTING:
			if (_hudSetting != null)
			{
				HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
			}
			break;
		case ScreenStatus._GAME_SERVICE:
			if (_hudGameService != null)
			{
				_hudGameService.OnButtonTapOut();
			}
			break;
		case ScreenStatus._SCREEN_EVENT:
			if (_hudEventPlaying != null)
			{
				_hudEventPlaying.OnButtonOut();
			}
			break;
		// After the dialog is dismissed with No, the stack must again hold _PLAYGAME during a run
		// or _MAINMENU otherwise, so later back presses resolve to a real screen.
		case ScreenStatus._DIALOG:
			if (_dialog != null && _dialog.gameObject.activeSelf)
			{
				_dialog.OnButtonNo();
			}
			if (_isPlayGame)
			{
				if (!HasScreen(ScreenStatus._PLAYGAME))
				{
					SetScreenStatus(ScreenStatus._PLAYGAME);
				}
			}
			else if (!HasScreen(ScreenStatus._MAINMENU))
			{
				SetScreenStatus(ScreenStatus._MAINMENU);
			}
			break;
		case ScreenStatus._NONE:
		case ScreenStatus._WORLD:
		case ScreenStatus._PLAYGAME:
			break;
		}
	}

	public bool HasScreen(ScreenStatus screen)
	{
		for (int i = 0; i < _listScreenStatus.Count; i++)
		{
			if (_listScreenStatus[i] == screen)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With an empty list it reports _MAINMENU rather than failing.
	/// </summary>
	public ScreenStatus GetLastScreenStatus()
	{
		if (_listScreenStatus.Count > 0)
		{
			return _listScreenStatus[_listScreenStatus.Count - 1];
		}
		return ScreenStatus._MAINMENU;
	}

	/// <summary>
	/// From the third counted play onward, the start button opens the boost selection dialog
	/// instead of starting the run directly.
	/// </summary>
	public bool ShowSubMenu()
	{
		if (SaveGame._this.dataSaveDetail._countPlay >= 3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reuses one Dialog instance under this object, moves it to sibling index 3 each time, fills
	/// it and pushes _DIALOG.
	/// </summary>
	public void InitDialog(Dialog.TypeDialog type, string title, string desc = "", DialogInterface.BoxConfig config = null, object obj = null, bool No = true, bool Yes = true, string strNo = "No", string strYes = "Yes")
	{
		if (_dialog == null)
		{
			_dialog = UnityEngine.Object.Instantiate(prefabDialog, base.transform);
		}
		else
		{
			_dialog.gameObject.SetActive(true);
		}
		_dialog.transform.SetSiblingIndex(3);
		_dialog.InitDialog(type, title, desc, config, obj, No, Yes, strNo, strYes);
		SetScreenStatus(ScreenStatus._DIALOG);
	}

	public void StartHudQuest()
	{
		if (!TutorialControl._this.IsInTutorialState() && !SaveGame._this.CompleteGroupQuest())
		{
			HudQuestInGame.Instance.StartEffectQuestHud();
		}
	}

	/// <summary>
	/// Waits 0.5 scaled seconds for the enter-game tweens, then resets score and starts the run. A
	/// completed quest group is closed out and the multiplier reconfigured. Normal runs get the
	/// quest HUD, relic bar and analytics, while special events get the event road effect. After
	/// another 0.5 s it records hint and first-control flags.
	/// </summary>
	private IEnumerator PlayAnimStartGame()
	{
		yield return new WaitForSeconds(0.5f);
		_passFriendChalenge = false;
		MainCharacter._this.ResetScore();
		MainTopHud.Instance.Respawn();
		MainCharacter._this.StartGame();
		if (SaveGame._this.CompleteGroupQuest())
		{
			SaveGame._this.ComplateAllQuest();
			SaveGame._this.ConfigCurrentMultiScore();
		}
		if (!TutorialControl._this.IsInTutorialState() && !SaveGame._this.CompleteGroupQuest() && !SegmentManager._this._isSpecialEvent)
		{
			HudQuestInGame.Instance.StartEffectQuestHud();
		}
		HudCharacter3dModel._this.OffLight();
		MainTopHud.Instance.StartGame();
		SoundBackGroundManager._this.SetBackgroundMusicGamePlay();
		SetValueNewRun();
		if (!SegmentManager._this._isSpecialEvent)
		{
			StartCoroutine(WaiteStartHUD_Quest(false));
			HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();
			Firebase_Analytics.Analytics_Play_Performance_Normal(SaveGame._this.GetCurrentWorldPlay());
		}
		else
		{
			EffectInstantGame.Instance.AddSpecialEvent(SegmentManager._this._maxRoadEvent, true);
		}
		yield return new WaitForSeconds(0.5f);
		// The jump hint is marked as passed once more than 5 games have been counted.
		if (SaveGame._this.dataSaveDetail.countPlayGame > 5.0)
		{
			SaveGame._this.dataSaveDetail.passHintJump = true;
		}
		if (!GameManagerConrol.Instance._fullControl)
		{
			Firebase_Analytics.Analytics_Init_Game_State(7);
			GameManagerConrol.Instance._fullControl = true;
		}
		Firebase_Data.Instance.StopLoadFreind();
	}

	/// <summary>
	/// Boost flag 1 means auto-use: each run consumes one. When the count drops below 0 it is
	/// clamped to 0 and the flag set to 2. Example: with one charge, the run leaves 0 and the flag
	/// stays 1. The next run gives -1, then 0 with flag 2. Double score is not consumed in special
	/// events, while head start is.
	/// </summary>
	public void SetValueNewRun()
	{
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
		{
			if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1 && !SegmentManager._this._isSpecialEvent)
			{
				SaveGame._this.dataSaveDetail._numDoubleScore--;
				if (SaveGame._this.dataSaveDetail._numDoubleScore < 0)
				{
					SaveGame._this.dataSaveDetail._numDoubleScore = 0;
					SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
				}
			}
			if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
			{
				SaveGame._this.dataSaveDetail._numHeadStart--;
				if (SaveGame._this.dataSaveDetail._numHeadStart < 0)
				{
					SaveGame._this.dataSaveDetail._numHeadStart = 0;
					SaveGame._this.dataSaveDetail._autoHeadStart = 2;
				}
			}
		}
		SaveGame._this.dataSaveDetail.countPlayGame++;
		SaveGame._this.dataSaveDetail._countRun++;
		// Counts runs toward a chest only outside special events, while no chest is pending and
		// while fewer chests than the spawn list's rows have been collected today. Reaching the
		// sheet's threshold marks a chest pending and preloads a rewarded video if none is ready.
		if (!SegmentManager._this._isSpecialEvent && !_isSpawnChest && SaveGame._this.dataSaveDetail._chestCollectInDay < GameDesign.Instance._FileSkyDance_ChestInGame._Sheetspawn_list.totalData)
		{
			SaveGame._this.dataSaveDetail._numRunCollectChest++;
			if (SaveGame._this.dataSaveDetail._numRunCollectChest >= GameDesign.Instance._FileSkyDance_ChestInGame._Sheetparam._propertyDetail[0].play_time_to_spawn_chest)
			{
				if (!AdsManagerController.Instance.HasVideoAds())
				{
					AdsManagerController.Instance._admobController.LoadAdsVideoReward();
				}
				_isSpawnChest = true;
			}
		}
		SaveGame._this.dataSaveDetail._dayLogin.SetDayLogin();
		MainCharacter._this.StartBoost();
	}

	public bool IsPlayEffect()
	{
		if (MainTopHud.Instance._isEfffectHighScore)
		{
			return true;
		}
		if (HudQuestInGame.Instance._isPlayEffect)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Waits one frame, then adds the daily-challenge effect. The friend challenge is added only
	/// when no daily-challenge effect was added.
	/// </summary>
	private IEnumerator WaiteStartHUD_Quest(bool hasQ)
	{
		yield return null;
		EffectInstantGame.Instance.AddDailyChallenge(SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex, true);
		if (!EffectInstantGame.Instance.HasEffect(EffectInstantGame.TypeEffectInstant._DailyChallenge))
		{
			EffectInstantGame.Instance.AddFriendChallenge(true);
		}
	}

	/// <summary>
	/// Returns from a run to the menu: restores panels, refreshes coins and score colours, queues
	/// the post-run pop-ups, then pops the run's screen entry.
	/// </summary>
	public void InHudAfterGame()
	{
		_hasLoginShow = false;
		_isPlayGame = false;
		SetIn_Exit_Game();
		MainTopHud.Instance.UpdateCoin();
		MainTopHud.Instance._strHighScore.color = MainTopHud.Instance.colorStarHighScore;
		MainTopHud.Instance._strScore.color = MainTopHud.Instance.colorStarScore;
		MainTopHud.Instance.StopBlinking();
		MainTopHud.Instance.PlayOnHighScore();
		if (!_isShowLoginFB && !SaveGame._this.dataSaveDetail._isLoginFB && SaveGame._this.dataSaveDetail._countPlay > 1 && !HudManager._this._isEndEvent)
		{
			_hasLoginShow = false;
		}
		InitMidHudAfterRun();
		RemoveLastScreen();
	}

	/// <summary>
	/// After the tutorial, queues pop-ups for features whose HUD does not exist yet and refreshes
	/// the flow widgets already shown. It then advances the like and top-box ad states and finally
	/// queues dialogs through SetAppearDialog.
	/// </summary>
	public void InitMidHudAfterRun()
	{
		MainCharacter._this.SetIde();
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
		{
			if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable() && _hudDailyRewardCollect == null)
			{
				ShowAppear(TypeAppear.Daily_Reaward);
			}
			if (SaveGame._this.dataSaveDetail._freeGift.IsEnable() && _hudFreeGift == null)
			{
				ShowAppear(TypeAppear.Free_Gift);
			}
			if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable() && _hudWeeklySaveOff == null)
			{
				ShowAppear(TypeAppear.Save_Off);
			}
			if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
			{
				if (_hudDailyFlow == null)
				{
					LoadDailyFlow(true);
				}
				else if (_hudDailyFlow.gameObject.activeSelf)
				{
					_hudDailyFlow.ConfigValue(true);
				}
			}
			if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
			{
				if (_hudRetentionFlow == null)
				{
					LoadRetentionFlow(true);
				}
				else if (_hudRetentionFlow.gameObject.activeSelf)
				{
					_hudRetentionFlow.ConfigValue(false);
				}
			}
			if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable() && _hudWeeklyEvent == null)
			{
				ShowAppear(TypeAppear.Event_Main);
			}
			// From daily quest index 3, the like prompt is offered once (state 0 to 1) while the
			// character at index 14 is locked. If that character is unlocked, the state jumps to
			// 2.
			if (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex >= 3)
			{
				if (SaveGame._this.dataSaveDetail.listCharacterShop[14].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
				{
					if (SaveGame._this.dataSaveDetail._stateLikeFB == 0)
					{
						SaveGame._this.dataSaveDetail._stateLikeFB = 1;
						if (_hudLikeFB == null)
						{
							LoadLikeFB(true);
						}
					}
				}
				else
				{
					SaveGame._this.dataSaveDetail._stateLikeFB = 2;
				}
			}
			// The ad widget needs the ads flag from GameManagerConrol and a like state of 2, and
			// never appears once the top-box state is 2. A state of 0 is moved to 1 first.
			if (GameManagerConrol.Instance._weldenexAdsComplete && SaveGame._this.dataSaveDetail._stateLikeFB == 2 && SaveGame._this.dataSaveDetail._stateTopboxAds != 2)
			{
				if (SaveGame._this.dataSaveDetail._stateTopboxAds == 0)
				{
					SaveGame._this.dataSaveDetail._stateTopboxAds = 1;
				}
				if (_hudWeldenexAds == null)
				{
					LoadWeldenexAds(true);
				}
			}
			_hasHudPlayGame = false;
			SetAppearDialog();
		}
	}

	/// <summary>
	/// Startup path: with the tutorial done, each enabled feature's HUD is loaded in the same frame
	/// (loadAsync false). Countdown timers for star rule, save-off, offers, VIP, daily reward and
	/// the special event start whether or not the tutorial is done. The test-ads button is always
	/// hidden.
	/// </summary>
	public void InitMidHud()
	{
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
		{
			if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable())
			{
				LoadHudDailyRewardCollect(false);
			}
			if (SaveGame._this.dataSaveDetail._freeGift.IsEnable())
			{
				LoadFreeGift(false);
			}
			if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
			{
				LoadSaveOff(false);
			}
			if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
			{
				LoadDailyFlow(false);
			}
			if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
			{
				LoadRetentionFlow(false);
			}
			if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
			{
				LoadHudWeeklyEvent(false);
			}
			// A like prompt left in state 1 from an earlier session is reloaded only while the
			// character at index 14 is still locked.
			if (SaveGame._this.dataSaveDetail._stateLikeFB == 1)
			{
				if (SaveGame._this.dataSaveDetail.listCharacterShop[14].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
				{
					LoadLikeFB(false);
				}
				else
				{
					SaveGame._this.dataSaveDetail._stateLikeFB = 2;
				}
			}
		}
		if (SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
		{
			GameManagerConrol.Instance.StartUpdateTimeStarRule();
		}
		if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateSaveOff();
		}
		if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateSpecialOffer();
		}
		_vip14.SetActive(false);
		if (SaveGame._this.dataSaveDetail._dailyReward.IsEnableVip())
		{
			_vip14.SetActive(true);
			GameManagerConrol.Instance.StartUpdateVip14();
		}
		if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateDailyReward();
		}
		if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateTimeSpecialEvent();
			if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
			{
				GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
			}
		}
		testAds.gameObject.SetActive(false);
	}

	/// <summary>
	/// Polls each frame until the ads flag is set, then loads the ad widget only if the top-box
	/// state is 1.
	/// </summary>
	public IEnumerator WaiteWeldenexAdsComptete()
	{
		while (!GameManagerConrol.Instance._weldenexAdsComplete)
		{
			yield return null;
		}
		if (SaveGame._this.dataSaveDetail._stateTopboxAds == 1)
		{
			LoadWeldenexAds(true);
		}
	}

	/// <summary>
	/// Moves auto-use from 1 to 2 for both boosts, matching the state SetValueNewRun uses once
	/// charges run out.
	/// </summary>
	public void SetOffBoost()
	{
		if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
		{
			SaveGame._this.dataSaveDetail._autoHeadStart = 2;
		}
		if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1)
		{
			SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
		}
	}

	public void OnButtonRevice()
	{
		HudManager._this.OnButtonReviveCoin();
	}

	/// <summary>
	/// Stops the revive countdown and marks the revive as ad-based before the video starts, so the
	/// countdown cannot expire while the ad is showing.
	/// </summary>
	public void OnButtonReviceAds()
	{
		HudManager._this._buttonCoolDown.Stop();
		HudManager._this._isReviveAds = true;
		ShowVideoAds(TypeAds.Revive);
	}

	public void OnButtonSkipRevice()
	{
		HudManager._this.OnButtonTapToSkip();
	}

	/// <summary>
	/// Clears the event and restart flags before showing the boost dialog, so the dialog's confirm
	/// path sees a plain new run.
	/// </summary>
	public void OnButtonStartClick()
	{
		if (ShowSubMenu())
		{
			CameraControl._this.EnableBlurCamera();
			_playEvent = false;
			_isRestartGame = false;
			InitDialog(Dialog.TypeDialog.Sellect_Run, "Select Boosts", string.Empty, null, null, true, true, "No", "Yes");
		}
		else
		{
			StartGameClick(true);
		}
	}

	/// <summary>
	/// A normal start needs the start button visible, _MAINMENU on top and CheckDoneEffecctMainMenu
	/// passing, which includes an empty pop-up queue. playNow skips all three. Before the tutorial
	/// is done the HUD tweens are skipped and pausing stays disabled.
	/// </summary>
	public void StartGameClick(bool playNow = false)
	{
		if ((_btStartGame.gameObject.activeSelf && GetLastScreenStatus() == ScreenStatus._MAINMENU && CheckDoneEffecctMainMenu(true)) || playNow)
		{
			_btStartGame.gameObject.SetActive(false);
			SaveGame._this.dataSaveDetail.ActionPlay++;
			CameraControl._this.DisableBlurCamera();
			if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
			{
				SetOut_Enter_Game();
				PlayIn_TopLeft();
				PlayIn_TopRight();
			}
			_isPlayGame = true;
			if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
			{
				_canPause = true;
			}
			StartCoroutine(PlayAnimStartGame());
		}
	}

	public void OnTestAdsBtnClick()
	{
		hudTestAds.OpenPopup();
	}

	/// <summary>
	/// Scans the IAP sheet for "coin" rows, remembering the latest one and stopping at the first
	/// whose value covers the shortfall. Example: 1,500 short with packs of 1,000, 5,000 and 20,000
	/// picks 5,000. If none is enough, the last coin row is used. If there are no coin rows, index
	/// 3. The store price replaces "$0.99" when product metadata exists.
	/// </summary>
	public void PopupDialogCoin(double coin)
	{
		double missingCoin = coin - SaveGame._this.dataSaveDetail.currentCoin;
		int packIndex = 3;
		for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
		{
			GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
			if (propertyDetail.type.Equals("coin"))
			{
				packIndex = i;
				if (missingCoin <= propertyDetail.value)
				{
					break;
				}
			}
		}
		GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail propertyDetail2 = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[packIndex];
		int value = propertyDetail2.value;
		string text = "$0.99";
		UnityEngine.Purchasing.ProductMetadata productMetaData = IAPPurchasing._this.GetProductMetaData(propertyDetail2.Store_ID);
		if (productMetaData != null)
		{
			text = productMetaData.localizedPriceString;
		}
		string title = "Not enough coins!";
		string desc = "You need " + missingCoin.ToString("n0") + " more coins. Buy " + value.ToString("n0") + " for " + text + " ?";
		// The chosen row index is passed as the dialog's object argument.
		InitDialog(Dialog.TypeDialog.Buy_More_Coin, title, desc, null, packIndex);
	}

	/// <summary>
	/// Same selection as PopupDialogCoin over "star" rows, falling back to row 6 when there are
	/// none.
	/// </summary>
	public void PopupDialogStar(double star)
	{
		double missingStar = star - SaveGame._this.dataSaveDetail._star;
		int packIndex = 6;
		for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
		{
			GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
			if (propertyDetail.type.Equals("star"))
			{
				packIndex = i;
				if (missingStar <= propertyDetail.value)
				{
					break;
				}
			}
		}
		GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail propertyDetail2 = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[packIndex];
		int value = propertyDetail2.value;
		string text = "$0.99";
		UnityEngine.Purchasing.ProductMetadata productMetaData = IAPPurchasing._this.GetProductMetaData(propertyDetail2.Store_ID);
		if (productMetaData != null)
		{
			text = productMetaData.localizedPriceString;
		}
		string title = "Not enough stars!";
		string desc = "You need " + missingStar.ToString("n0") + " more stars. Buy " + value.ToString("n0") + " for " + text + " ?";
		InitDialog(Dialog.TypeDialog.Buy_More_Star, title, desc, null, packIndex);
	}

	/// <summary>
	/// Hides the menu and top-left panel, plays the teleport effect until it reports done, clears
	/// one-shot chest types, then brings the menu back.
	/// </summary>
	public IEnumerator WaiteEffectTelePort()
	{
		SetOut_Enter_Game();
		PlayOut_TopLeft();
		EffectTeleport._this.StartEffect(Instance._charTelePort);
		while (EffectTeleport._this.IsEffectDoing())
		{
			yield return null;
		}
		if (_typeOpenChest == TypeOpenChest._Daily_Reward || _typeOpenChest == TypeOpenChest._Character_LikeFB || _typeOpenChest == TypeOpenChest._Character_LoginFB)
		{
			_typeOpenChest = TypeOpenChest._None;
		}
		SetIn_Exit_Game();
	}

	/// <summary>
	/// Run when the app resumes. It recomputes the values of each timer HUD that exists and
	/// restarts the countdowns GameManagerConrol drives, since time passed while paused.
	/// </summary>
	public void ResetTime()
	{
		if (_hudFreeGift != null)
		{
			_hudFreeGift.ConfigValue();
		}
		if (_hudDailyRewardCollect != null)
		{
			_hudDailyRewardCollect.ConfigValue();
		}
		if (_hudWeeklyEvent != null)
		{
			_hudWeeklyEvent.ConfigValue();
		}
		if (_hudWeeklySaveOff != null)
		{
			_hudWeeklySaveOff.ConfigValue();
		}
		if (_hudDailyFlow != null)
		{
			_hudDailyFlow.ConfigValue(true);
		}
		if (_hudRetentionFlow != null)
		{
			_hudRetentionFlow.ConfigValue(false);
		}
		if (_dailyQuest != null)
		{
			_dailyQuest.ConfigValue();
		}
		if (SaveGame._this.dataSaveDetail._starRule != null && SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
		{
			GameManagerConrol.Instance.StartUpdateTimeStarRule();
		}
		if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateSaveOff();
		}
		if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateSpecialOffer();
		}
		if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._COUNT_DOWN)
		{
			GameManagerConrol.Instance.StartUpdateDailyReward();
		}
		if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
		{
			GameManagerConrol.Instance.StartUpdateTimeSpecialEvent();
			if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
			{
				GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
			}
		}
	}

	/// <summary>
	/// Order matters: the like and rating checks run first, then timers refresh on resume, then
	/// notifications are scheduled on pause and cleared on resume. After that it returns early
	/// during the tutorial hint, the countdown, early hint passes or an open dialog. A live run
	/// auto-pauses when the app leaves; resuming on the idle menu opens the quit dialog.
	/// </summary>
	private void OnApplicationPause(bool isPause)
	{
		ProcessingLikeKong(isPause);
		ProcessingRatting(isPause);
		if (!isPause)
		{
			ResetTime();
		}
		if (SaveGame._this.dataSaveDetail.enabledNotify)
		{
			if (isPause)
			{
				PushLocalNotify();
			}
			else
			{
				_pushLocalNotification.ClearAllScheduleLocalNotification();
			}
		}
		if (HudManager._this.TutorialHintHighJumpAll.gameObject.activeSelf || ReadyEffectPannel.gameObject.activeSelf || SegmentManager._this.CurrentHintHighJumpPass <= 1 || (_dialog != null && _dialog.gameObject.activeSelf))
		{
			return;
		}
		if (_isPlayGame && !MainCharacter._this.IsDie())
		{
			if (isPause)
			{
				OnButtonPauseClick();
			}
		}
		else if (!isPause && !_isPlayGame && !_isPauseGame && !_hasHudPlayGame)
		{
			InitDialog(Dialog.TypeDialog.Quit_Game, "Are you sure?", "Do you want to quit this game?", null, null, true, true, "No", "Yes");
		}
	}

	/// <summary>
	/// Acts only while _stateLikeFB is 1. An armed state (1) is stamped on pause and set to 2. On
	/// resume, more than 3 seconds away shows the thank-you, and the state returns to 0 either way.
	/// </summary>
	private void ProcessingLikeKong(bool isPause)
	{
		if (SaveGame._this.dataSaveDetail._stateLikeFB != 1)
		{
			return;
		}
		if (_varLike._state == 1 && isPause)
		{
			_varLike._timePressYes = DateTime.UtcNow;
			_varLike._state = 2;
		}
		else if (_varLike._state == 2 && !isPause)
		{
			if (DateTime.UtcNow.Subtract(_varLike._timePressYes).TotalSeconds > 3.0)
			{
				Dialog.Instance.ThankforRate();
			}
			_varLike._state = 0;
		}
	}

	/// <summary>
	/// Shares _varLike with ProcessingLikeKong, which runs first. When both apply, the first one
	/// advances the state, so this one sees the new value and does nothing. Otherwise a return
	/// after more than 3 seconds sets RatingState to -1 and closes the dialog.
	/// </summary>
	private void ProcessingRatting(bool isPause)
	{
		if (SaveGame._this.dataSaveDetail.RatingState <= 0)
		{
			return;
		}
		if (_varLike._state == 1 && isPause)
		{
			_varLike._timePressYes = DateTime.UtcNow;
			_varLike._state = 2;
		}
		else if (_varLike._state == 2 && !isPause)
		{
			if (DateTime.UtcNow.Subtract(_varLike._timePressYes).TotalSeconds > 3.0)
			{
				SaveGame._this.dataSaveDetail.RatingState = -1;
				Dialog.Instance.CloseDialog(false);
			}
			_varLike._state = 0;
		}
	}

	/// <summary>
	/// Finds the first sheet row whose Store_ID matches and grants it: coins or stars are added,
	/// the three pack types set the three bonus flags, and "remove" sets premium. The store
	/// refresh, ActionPlay increment and coin update run even when no row matches.
	/// </summary>
	public void BuyIAPProduct(string id)
	{
		for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
		{
			GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
			if (propertyDetail.Store_ID.Equals(id))
			{
				if (propertyDetail.type.Equals("coin"))
				{
					SaveGame._this.dataSaveDetail.currentCoin += GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i].value;
				}
				else if (propertyDetail.type.Equals("star"))
				{
					SaveGame._this.dataSaveDetail._star = SaveGame._this.dataSaveDetail._star + GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i].value;
				}
				else if (propertyDetail.type.Equals("triple_coin"))
				{
					SaveGame._this.dataSaveDetail.isDoubleCoin = true;
					SaveGame._this.dataSaveDetail._isDoubleStar = true;
					SaveGame._this.dataSaveDetail._isCollector = true;
				}
				else if (propertyDetail.type.Equals("double_star"))
				{
					SaveGame._this.dataSaveDetail.isDoubleCoin = true;
					SaveGame._this.dataSaveDetail._isDoubleStar = true;
					SaveGame._this.dataSaveDetail._isCollector = true;
				}
				else if (propertyDetail.type.Equals("collector"))
				{
					SaveGame._this.dataSaveDetail.isDoubleCoin = true;
					SaveGame._this.dataSaveDetail._isDoubleStar = true;
					SaveGame._this.dataSaveDetail._isCollector = true;
					Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Collector_Nor);
				}
				else if (propertyDetail.type.Equals("remove"))
				{
					SaveGame._this.dataSaveDetail.isPremium = true;
					Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Remove_Ads_Nor);
				}
				break;
			}
		}
		if (HudStore.Instance != null && HudStore.Instance.gameObject.activeSelf)
		{
			HudStore.Instance.LoadInfoStore();
		}
		SaveGame._this.dataSaveDetail.ActionPlay++;
		MainTopHud.Instance.UpdateCoin();
	}

	/// <summary>
	/// Resets the ad timer only once it has reached the threshold, while the daily count always
	/// increases.
	/// </summary>
	private void ResetTimeShowPopup()
	{
		if (SaveGame._this.dataSaveDetail._timeShowAds >= GameDesignParam.Instance._timeShowAdsAfterGame)
		{
			SaveGame._this.dataSaveDetail._timeShowAds = 0f;
		}
		SaveGame._this.dataSaveDetail._numAdsShowInDay++;
	}

	/// <summary>
	/// Returns false without showing anything while pop-ups are queued, for premium users, when the
	/// saved new-user flag is off, or once the daily count reaches the remote limit (default 30).
	/// True only means the check passed: the coroutine may still decide not to show an ad and
	/// report failure.
	/// </summary>
	public bool ShowAdsPopup()
	{
		if (_listAppear.Count > 0)
		{
			Debug.Log("<==##==> Don't show _listAppear.Count");
			return false;
		}
		if (SaveGame._this.dataSaveDetail.isPremium)
		{
			Debug.Log("<==##==> Don't show isPremium");
			return false;
		}
		if (!SaveGame._this.dataSaveDetail.isNewUserApr2017)
		{
			Debug.Log("<==##==> Don't show isNewUserApr2017");
			return false;
		}
		int maxAdsInDay = RemoteSettings.GetInt(RemoteConfigConstant.MAX_ADS_IN_DAY, 30);
		if (SaveGame._this.dataSaveDetail._numAdsShowInDay >= maxAdsInDay)
		{
			Debug.Log("<==##==> Don't show " + SaveGame._this.dataSaveDetail._numAdsShowInDay);
			return false;
		}
		Debug.Log("<==##==> ShowAdsPopup <==##==>");
		StartCoroutine(WaiteShowAdsPopup());
		return true;
	}

	public void FreeMemShowAds()
	{
		StartCoroutine(PlayFreeMemShowAds());
	}

	/// <summary>
	/// Waits 0.5 s, then forces a collection and unloads unused assets to recover memory after an
	/// ad.
	/// </summary>
	private IEnumerator PlayFreeMemShowAds()
	{
		yield return new WaitForSeconds(0.5f);
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// After 0.5 real seconds, shows the popup only if the accumulated ad timer has reached
	/// _timeShowAdsAfterGame and an ad is loaded. Every other path reports failure so the callback
	/// still fires.
	/// </summary>
	private IEnumerator WaiteShowAdsPopup()
	{
		yield return new WaitForSecondsRealtime(0.5f);
		float timeplay = SaveGame._this.dataSaveDetail._timeShowAds;
		if (timeplay >= GameDesignParam.Instance._timeShowAdsAfterGame)
		{
			Debug.Log("<==##==> ShowAdsPopup <==##==>");
			if (AdsManagerController.Instance.IsHaveAdsPopup())
			{
				AdsManagerController.Instance.ShowAdsPopup(ShowAdsComplete, ShowAdsCompleteFail, null);
			}
			else
			{
				ShowAdsCompleteFail();
			}
		}
		else
		{
			ShowAdsCompleteFail();
		}
	}

	/// <summary>
	/// Restarts the ad timer and daily count, loads the next popup and fires the one-shot callback
	/// with true.
	/// </summary>
	private void ShowAdsComplete()
	{
		Debug.Log("<== Show Popup Ads ==> COMPLETE");
		ResetTimeShowPopup();
		AdsManagerController.Instance.LoadAdsPopup();
		if (ActionWhenShowAdsComplete != null)
		{
			ActionWhenShowAdsComplete(true);
			ActionWhenShowAdsComplete = null;
		}
	}

	/// <summary>
	/// Fires the one-shot callback with false and still loads the next popup.
	/// </summary>
	private void ShowAdsCompleteFail()
	{
		Debug.Log("<== Show Popup Ads ==> FAIL");
		if (ActionWhenShowAdsComplete != null)
		{
			ActionWhenShowAdsComplete(false);
			ActionWhenShowAdsComplete = null;
		}
		AdsManagerController.Instance.LoadAdsPopup();
	}

	public void ShowVideoAds(TypeAds type)
	{
		if (showads != null)
		{
			StopCoroutine(showads);
		}
		showads = StartCoroutine(WaiteShowAds(type));
	}

	/// <summary>
	/// Waits for the loading overlay, then requests a video. state starts at 0 and becomes 1 only
	/// when the video was fully watched; timeout, cancel and failure set it to 2. The loop also
	/// ends when the ad reports closed while state is still 0, and that case counts as a cancel.
	/// The result goes out only after the overlay has hidden.
	/// </summary>
	private IEnumerator WaiteShowAds(TypeAds type)
	{
		LoadingMini.Instance.SetInLoading(0.9f, null);
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}
		int state = 0;
		AdsManagerController.Instance.LoadVideoAds(delegate
		{
			Debug.Log("<== Show Video Ads ==> TIME OUT");
			state = 2;
			AdsManagerController.Instance._admobController._isCloseAds = true;
		}, delegate(float rewardAmount, bool isWatchedRewardVideo)
		{
			if (isWatchedRewardVideo)
			{
				Debug.Log("<== Show Video Ads ==> COMPLETE");
				AdsManagerController.Instance._admobController._isCloseAds = true;
				state = 1;
			}
			else
			{
				Debug.Log("<== Show Video Ads ==> CANCEL");
				state = 2;
				AdsManagerController.Instance._admobController._isCloseAds = true;
			}
		}, delegate
		{
			Debug.Log("<== Show Video Ads ==> FALIE");
			state = 2;
			AdsManagerController.Instance._admobController._isCloseAds = true;
		}, null, null);
		while (state == 0)
		{
			if (AdsManagerController.Instance.IsCloseAds())
			{
				break;
			}
			yield return null;
		}
		LoadingMini.Instance.SetOutLoading();
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}
		if (state == 1)
		{
			CompleteViewAds(type);
		}
		else
		{
			CancelViewAds(type);
		}
		FreeMemShowAds();
	}

	/// <summary>
	/// Double and ChestInGame both go to the open-reward HUD, which must still exist.
	/// </summary>
	private void CompleteViewAds(TypeAds type)
	{
		switch (type)
		{
		case TypeAds.FreeGift:
			if (_hudFreeGift != null)
			{
				_hudFreeGift.CompleteViewAds();
			}
			break;
		case TypeAds.Revive:
			HudManager._this.CompleteViewAds();
			break;
		case TypeAds.Double:
			if (_hudOpenReward != null)
			{
				_hudOpenReward.CompleteViewAds();
			}
			break;
		case TypeAds.ChestInGame:
			if (_hudOpenReward != null)
			{
				_hudOpenReward.CompleteViewAds();
			}
			break;
		}
	}

	private void CancelViewAds(TypeAds type)
	{
		switch (type)
		{
		case TypeAds.FreeGift:
			if (_hudFreeGift != null)
			{
				_hudFreeGift.CancelViewAds();
			}
			break;
		case TypeAds.Revive:
			HudManager._this.CancelViewAds();
			break;
		case TypeAds.Double:
			if (_hudOpenReward != null)
			{
				_hudOpenReward.CancelViewAds();
			}
			break;
		}
	}

	/// <summary>
	/// Behind the loading overlay, loads the current world's segments, sun and clouds, frees
	/// memory, then opens the dancers screen. The overlay is removed after a further 2 scaled
	/// seconds.
	/// </summary>
	public IEnumerator ChangeWorld()
	{
		LoadingMini.Instance.SetInLoading(1f, null);
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		SegmentManager._this.LoadSegmentWorldConfig(SaveGame._this.GetCurrentWorldPlay(), true);
		SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());
		CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());
		if (CameraControl._this.RockMonkey.activeSelf)
		{
			CameraControl._this.SetActiceRockMonkey();
		}
		GC.Collect();
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(1f);
		HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
		yield return new WaitForSeconds(2f);
		LoadingMini.Instance.SetOutLoading();
	}

	/// <summary>
	/// Queues the reward claim when the daily reward is active and the run was not an event.
	/// Because of the else-if, at most one promotion is set up per call: the retention flow first,
	/// from the remote play count (default 4), otherwise the daily flow (default 8), each only if
	/// its set-up picks a promotion. Unlock and login dialogs are queued once, and _isEndEvent is
	/// cleared.
	/// </summary>
	private void SetAppearDialog()
	{
		if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE && !HudManager._this._isEndEvent)
		{
			ShowAppear(TypeAppear.Claim_Reaward);
		}
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
		{
			if (SaveGame._this.dataSaveDetail._retentionFlow._typePromo == PromotionConfig.Promotion.None && SaveGame._this.dataSaveDetail._countPlay >= RemoteSettings.GetInt(RemoteConfigConstant.COUNT_PLAY_SHOW_PROMO_1, 4))
			{
				SaveGame._this.dataSaveDetail._retentionFlow.SetRetensionFlow();
				if (SaveGame._this.dataSaveDetail._retentionFlow._typePromo != PromotionConfig.Promotion.None)
				{
					SaveGame._this.dataSaveDetail._notifyPromo = true;
					_typePromo = SaveGame._this.dataSaveDetail._retentionFlow._typePromo;
					GameManagerConrol.Instance.AddTimePromo(_typePromo, SaveGame._this.dataSaveDetail._retentionFlow._timeEnd);
					GameManagerConrol.Instance.StartUpdateSpecialOffer();
					ShowAppear(TypeAppear.Promotion);
				}
			}
			else if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo == PromotionConfig.Promotion.None && SaveGame._this.dataSaveDetail._countPlay >= RemoteSettings.GetInt(RemoteConfigConstant.COUNT_PLAY_SHOW_PROMO_2, 8))
			{
				SaveGame._this.dataSaveDetail._dailyFlow.SetDailyFlow();
				if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo != PromotionConfig.Promotion.None)
				{
					SaveGame._this.dataSaveDetail._notifyPromo = true;
					_typePromo = SaveGame._this.dataSaveDetail._dailyFlow._typePromo;
					GameManagerConrol.Instance.AddTimePromo(_typePromo, SaveGame._this.dataSaveDetail._dailyFlow._timeEnd);
					GameManagerConrol.Instance.StartUpdateSpecialOffer();
					ShowAppear(TypeAppear.Promotion);
				}
			}
		}
		if (SaveGame._this.dataSaveDetail._isNewUnlockMode)
		{
			ShowAppear(TypeAppear.Dialog_Unlock_Mode);
			SaveGame._this.dataSaveDetail._isNewUnlockMode = false;
		}
		if (_hasLoginShow)
		{
			_hasLoginShow = false;
			_isShowLoginFB = true;
			ShowAppear(TypeAppear.Dialog_Login);
		}
		HudManager._this._isEndEvent = false;
	}

	/// <summary>
	/// Appends the item. With addFirst it swaps the new item with the head, so the old head moves
	/// to the end. Example: [A, B, C] plus D gives [D, B, C, A]. Duplicates are allowed.
	/// </summary>
	public void ShowAppear(TypeAppear type, bool addFirst = false)
	{
		_listAppear.Add(type);
		if (addFirst)
		{
			TypeAppear value = _listAppear[0];
			_listAppear[0] = _listAppear[_listAppear.Count - 1];
			_listAppear[_listAppear.Count - 1] = value;
		}
	}

	/// <summary>
	/// With checkTouch false the queue itself is ignored, which lets UpdateAppear use this check
	/// while items are waiting. Returns false during any panel tween, a showing pop-up, a run, the
	/// teleport effect or a menu effect.
	/// </summary>
	public bool CheckDoneEffecctMainMenu(bool checkTouch = true)
	{
		if (_listAppear.Count > 0 && checkTouch)
		{
			return false;
		}
		if (_isPlayAppear)
		{
			return false;
		}
		if (_isPlayEffectTopLeft || _isPlayEffectTopRight || _isPlayEffectTopCenter || _isPlayEffectBottom || _isPlayEffectLeftRight || _isPlayEffectMid || _isPlayEffectMove || _isPlayGame)
		{
			return false;
		}
		if (EffectTeleport._this.IsEffectDoing())
		{
			return false;
		}
		if (HudMainMenu.Instance._playingEffect)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Until this runs, UpdateAppear shows nothing more because _isPlayAppear stays true. It also
	/// restarts the 1-second spacing before the next item.
	/// </summary>
	public void SetDoneAppear()
	{
		_currentTypeAppear = TypeAppear.None;
		_isPlayAppear = false;
		_timeNextShow = 0f;
	}

	/// <summary>
	/// Meant to be called every frame. When the queue is not empty, nothing is showing, at least 1
	/// s has passed and no effect is running, it shows the head item, marks it showing and removes
	/// it. The next item waits for SetDoneAppear.
	/// </summary>
	public void UpdateAppear()
	{
		if (_listAppear == null)
		{
			return;
		}
		_timeNextShow += Time.deltaTime;
		if (_listAppear.Count > 0 && !_isPlayAppear && _timeNextShow >= 1f && CheckDoneEffecctMainMenu(false))
		{
			_currentTypeAppear = _listAppear[0];
			switch (_currentTypeAppear)
			{
			case TypeAppear.Daily_Reaward:
				LoadHudDailyRewardCollect(true);
				break;
			case TypeAppear.Claim_Reaward:
				LoadDailyInfo(0f);
				break;
			case TypeAppear.Free_Gift:
				LoadFreeGift(true);
				break;
			case TypeAppear.Promotion:
				// Along with the promotion dialog, the flow widgets are loaded or refreshed so the
				// new offer also shows on the right panel.
				InitDialog(Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
				if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
				{
					if (_hudDailyFlow == null)
					{
						LoadDailyFlow(true);
					}
					else if (_hudDailyFlow.gameObject.activeSelf)
					{
						_hudDailyFlow.ConfigValue(true);
					}
				}
				if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
				{
					if (_hudRetentionFlow == null)
					{
						LoadRetentionFlow(true);
					}
					else if (_hudRetentionFlow.gameObject.activeSelf)
					{
						_hudRetentionFlow.ConfigValue(false);
					}
				}
				break;
			case TypeAppear.Save_Off:
				LoadSaveOff(true);
				break;
			case TypeAppear.Event_Main:
				LoadHudWeeklyEvent(true);
				break;
			case TypeAppear.Event_Play:
				break;
			case TypeAppear.Dialog_Unlock_Mode:
			{
				DialogInterface.BoxConfig config = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0f, 0f, 0f, StaticFunction.GetValueColor(50)));
				Instance.InitDialog(Dialog.TypeDialog.Comfirm, "AWESOME!", "You're ready to take a higher!", config, null, true, false, "OK", "OK");
				break;
			}
			case TypeAppear.Dialog_Login:
				InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!", string.Empty, null, null, false, false, string.Empty, string.Empty);
				break;
			case TypeAppear.Dialog_Ask_Notify:
			{
				DialogInterface.BoxConfig config2 = new DialogInterface.BoxConfig(650, 380, 28, 25, new Color(0f, 0f, 0f, StaticFunction.GetValueColor(50)));
				Instance.InitDialog(Dialog.TypeDialog.Ask_Push_Notify, "Notification!", "Would you like to be notified about free gifts?", config2, null, true, true, "No", "Yes");
				break;
			}
			}
			_isPlayAppear = true;
			_listAppear.RemoveAt(0);
		}
	}
}
