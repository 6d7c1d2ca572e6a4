/*
 * Drives a reward popup that shows one or more chests, rolls each reward from the design sheets,
 * optionally doubles it through a video ad, credits it to the save data and then shows the next
 * chest or tears down. Init sets the mode and chest count and starts an intro; opening flows
 * through StartOpen, EnablePartical, EndOpen and PlayResult, whose GetReward fills the reward
 * fields. Exit buttons lead to AddReward and PlayOut, and the last chest ends in SetEndEffect.
 * _numChest counts remaining chests, zero meaning last, and _playingEffect locks the buttons while
 * animations run.
 */
using DG.Tweening;
using Pine.Unity;
using Pine.Util;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class HudOpenReward : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so when several instances exist the last one to wake is the one held
    /// here.
    /// </summary>
    public static HudOpenReward Instance;
	/// <summary>
	/// Reward kind chosen by GetReward; it selects the result panel, the text in UpdateDoubleReval,
	/// the save field AddReward credits and which collect animation PlayOut runs. _ChartoStar and
	/// _PettoStar are the star payouts GetRewardDaily gives in place of a character or pet the
	/// player already owns.
	/// </summary>
	public enum TypeReward
	{
		_None,
		_Coin,
		_Star,
		_ChartoStar,
		_PettoStar,
		_Vip,
		_Slow,
		_CoinMagnet,
		_UnlockChar,
		_UnlockRelic,
		_UnlockPet,
		_HeadStart,
		_DoubleScore,
        _BigCoin,
        _ShardChar
    }

	[Header("Open")]
	public GameObject _ChestModel;

	public Light _light;

	public CanvasGroup _canvas;

	public RectTransform _rectOpen;

	public RectTransform _chest2D;

	public GameObject _parOpen;

	/// <summary>
	/// Runtime clone of one of the Chest Data prefabs, destroyed and recloned each time DafultValue
	/// runs, so each chest in a multi-chest run can use a different prefab.
	/// </summary>
	[HideInInspector]
	public Animator _animChest;

	public Button _btOpen;

    public Button _btClickChestOpen;

	public Button _btOpenViewAds;

    public Button _btnOpenViewAdsChest;

	/// <summary>
	/// Fill bar drained by OnButtonContinueViewAds; the chest is skipped once it reaches 0.
	/// </summary>
	public Image _coolDownOpenViewAds;

	/// <summary>
	/// Current intensity of _light, shared by StartLight and OffLight so each tween starts where
	/// the other left off; Init zeroes it before StartLight.
	/// </summary>
	private float _val;

	/// <summary>
	/// Chests still to open in this run. Init sets it between 0 and 3, StartOpen and the skip paths
	/// decrement it, and PlayOut and the collect coroutines treat 0 as the last chest and close the
	/// popup.
	/// </summary>
	private int _numChest;

	/// <summary>
	/// Holder the chest clone is parented to; DafultValue scales it to 2 for event chests and 1.7
	/// for the normal chest.
	/// </summary>
	[Header("Chest Data")]
	public GameObject _parentTranform;

	public Animator _ChestNormal;

	public Animator _ChestEventNormal;

	public Animator _ChestEventHard;

	public Animator _ChestEventInsane;

	[Header("Result")]
	public RectTransform _rectResult;

	public RectTransform _loading;

	public Button _btTapToContinue;

	public Text _strTapContinue;

	/// <summary>
	/// Radial fill for the 5-second double-reward offer run by StartCoolDown.
	/// </summary>
	public Image _coolDown;

	public Text _txtTitle;

	public Text _txtTreasure;

	public RectTransform _glReward;

	/// <summary>
	/// Flying icon effect; GetReward configures it and the collect coroutines spawn its icons and
	/// wait for it to report completion.
	/// </summary>
	public EffectFlyingCoin _effectFlying;

	[Header("Reward Coin")]
	public RectTransform _rewardCoin;

	public Text _strValueReward;

	[Header("Reward Character")]
	public RectTransform _rewardCharacter;

	public Text _strCharName;

	public RectTransform _rectButtonChar;

	public RectTransform _rectButtonDouble;

    [Header("Reward ShardChar")]
    public RectTransform _rewardShardChar;

    public Text _strShardCharName;

    public Text _strShardDescp;

    public Image _imgShard;

    public Text _strShardValue;


    [Header("Reward Relic")]
	public RectTransform _rewardRelic;

	public Image _imgRelicName;

	public Text _strRelicValue;

	[Header("Vip")]
	public RectTransform _rectVip;

	public Text _vipCoin;

	public Text _vipStar;

	/// <summary>
	/// Timer behind the in-game-chest skip countdown; PlayApearHud starts it, CheckCoolDown polls
	/// it, and the open and ad handlers stop it.
	/// </summary>
	public ButtonCoolDownManager _buttonCoolDown;

	/// <summary>
	/// Running coin and star totals shown on the top bar while a VIP reward counts up; GetReward
	/// seeds them with the saved totals and CollectCoinStarReward tweens them up by the VIP
	/// amounts.
	/// </summary>
	private float _addVipCoin;

	private float _addVipStar;

	/// <summary>
	/// Per-claim VIP payout computed by GetRewardVip and credited by AddReward.
	/// </summary>
	private float _valueVipCoin;

	private float _valueVipStar;

	/// <summary>
	/// Running coin or star total shown on the top bar during CollectCoinReward. GetReward seeds it
	/// with the saved total for coin and star rewards and with 0 for the other collectible kinds.
	/// </summary>
	private float _addValue;

	/// <summary>
	/// Amount of the current reward: coins, stars, booster count, shard count or big-coin count
	/// depending on _typeReward. DoubleReward rewrites it through UpdateDoubleReval, so AddReward
	/// credits the doubled amount.
	/// </summary>
	private float _valueReward;

	private TypeReward _typeReward;

	/// <summary>
	/// Lock set while an intro, result or collect animation runs; the guarded button handlers
	/// ignore taps while it is true.
	/// </summary>
	private bool _playingEffect;

	/// <summary>
	/// True after the player asked for the chest-opening ad; Update then keeps the ad buttons
	/// disabled until the ad closes, and OnButtonContinueViewAds uses it to empty the skip bar in
	/// one tap.
	/// </summary>
	private bool _hasClickViewAds;

	/// <summary>
	/// Set when an ad closes, completes or is cancelled; once true, Update no longer forces the ad
	/// buttons off.
	/// </summary>
	private bool _adEnd;

	/// <summary>
	/// Second set of button references, toggled alongside the underscore-named ones by
	/// switchButtonAdsOn and switchButtonAdsOff.
	/// </summary>
	public Button btnTapToContinue;

	public Button btnOpenViewAds;

    public Button btnOpenViewAdsChest;

    /// <summary>
    /// Remote-config flag read in Init; when false the clickable chest button is hidden and
    /// switchButtonAdsOn keeps btnOpenViewAdsChest disabled.
    /// </summary>
    bool canClickChest = false;

    private void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// Polls the ad manager every frame: while an ad is reported closed the ad and continue buttons
	/// are re-enabled, and while the player's requested ad is still pending they are forced off, so
	/// a tap during the ad cannot open or skip the chest.
	/// </summary>
	private void Update()
	{
		if (AdsManagerController.Instance.IsCloseAds())
		{
            switchButtonAdsOn();
			_adEnd = true;
		}
		else if (_hasClickViewAds && !_adEnd)
		{
			switchButtonAdsOff();
		}
	}

    /// <summary>
    /// Handle of the running CheckCoolDown coroutine so the open and ad handlers can stop the skip
    /// countdown.
    /// </summary>
    Coroutine _checkCoolDown = null;
    /// <summary>
    /// Runs once per frame until the skip timer finishes. Whenever the timer accepts a touch it
    /// plays the button sound and blocks further touches for 0.75 s. When the timer completes the
    /// chest counts as skipped: one chest is consumed and PlayOut runs with noReward true, without
    /// GetReward or AddReward for that chest.
    /// </summary>
    IEnumerator CheckCoolDown()
    {
        Debug.Log("CHECK COOL DOWN");
        while (!_buttonCoolDown.IsComplete())
        {
            if (_buttonCoolDown.CanTouch())
            {
                CharacterSoundPlay._this.PlaySoundButton();
                _buttonCoolDown.SetTouch(false);
                _buttonCoolDown.SetTimer(0.75f);
            }

            yield return null;
        }

        if(_buttonCoolDown.IsComplete())
        {
            Debug.Log("_buttonCoolDown.IsComplete()");

            _numChest--;
            Firebase_Analytics.Analytics_Ads_Chest_In_Game_Skip();
            StartCoroutine(PlayOut(true));
        }
    }

    /// <summary>
    /// Entry point for every opening mode. It resets the skip timer and ad state, sets the chest
    /// count, resets the UI through DafultValue, then starts either the chest intro or the
    /// chest-less loading path. Special events give 3, 2 or 1 chests depending on which _pas flag
    /// is set, checked in that order; daily quests give 1 at CurrentIndex 0–1, 2 at 2–3 and 3 from
    /// 4 on; modes other than daily quest, shop, in-game chest and special event get 0 chests and
    /// go straight to the result.
    /// </summary>
    public void Init(HudController.TypeOpenChest typeOpen)
	{
        _checkCoolDown = null;
        _buttonCoolDown.Reset();
        _hasClickViewAds = false;
        canClickChest = RemoteSettings.GetBool(RemoteConfigConstant.enable_chest_click);
        _btClickChestOpen.interactable= canClickChest;
        _btClickChestOpen.gameObject.SetActive(canClickChest);

		_canvas.alpha = 0f;
		_val = 0f;
		_playingEffect = false;
		_typeOpenChest = typeOpen;
		// Default of one chest; only the special-event and daily-quest branches raise it, and the
		// fallback branch lowers it to 0.
		_numChest = 1;
		if (_typeOpenChest == HudController.TypeOpenChest._Special_Event)
		{
			if (MainCharacter._this._pasIn)
			{
				_numChest = 3;
			}
			else if (MainCharacter._this._pasHa)
			{
				_numChest = 2;
			}
			else if (MainCharacter._this._pasNo)
			{
				_numChest = 1;
			}
		}
		// DafultValue reads _numChest and _typeOpenChest to pick the chest prefab, so both must be
		// set before this call; PlayApearHud and PlayApearWithOutChest run it again when they
		// start.
		DafultValue();
		Color color = Color.black;
		color.a = StaticFunction.GetValueColor(0);
		if (_typeOpenChest == HudController.TypeOpenChest._Daily_Quest)
		{
			if (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex == 2 || SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex == 3)
			{
				_numChest = 2;
			}
			else if (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex >= 4)
			{
				_numChest = 3;
			}
			StartCoroutine(PlayApearHud());
		}
		else if (_typeOpenChest == HudController.TypeOpenChest._Buy_Shop || _typeOpenChest == HudController.TypeOpenChest._Chest_In_Game || _typeOpenChest == HudController.TypeOpenChest._Special_Event)
		{
			color.a = StaticFunction.GetValueColor(0);
			StartCoroutine(PlayApearHud());
		}
		else
		{
			// No chest: _numChest 0 makes the first PlayOut the last one, closing the popup after
			// this single reward.
			_numChest = 0;
			StartCoroutine(PlayApearWithOutChest());
		}
		// Outside the daily-reward mode, opening from the main menu or outside gameplay blurs the
		// camera and brings in the top bars; SetEndEffect reverses this with DisableBlurCamera and
		// SetIn_Exit_Game.
		if (_typeOpenChest != HudController.TypeOpenChest._Daily_Reward)
		{
			if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU || !HudController.Instance._isPlayGame)
			{
				CameraControl._this.EnableBlurCamera();
				HudController.Instance.SetOut_Enter_Game();
				HudController.Instance.PlayIn_TopLeft();
				HudController.Instance.PlayIn_TopRight();
				HudController.Instance.CanStartGame(false);
			}
		}
		// The open counter is incremented before the reward is rolled, so the analytics event
		// receives the count including this opening.
		if (_typeOpenChest == HudController.TypeOpenChest._Free_Gift)
		{
			SaveGame._this.dataSaveDetail._freeGift._countOpen++;
			Firebase_Analytics.Analytics_Gift_Tracking(SaveGame._this.dataSaveDetail._freeGift._countOpen);
		}
		GetComponent<Image>().color = color;
		// Fades the chest light up from 0, since _val was zeroed above, and keeps the main
		// character light off meanwhile.
		StartLight();
		HudController.Instance._opacityScreen.DOFade(0f, 0.5f);
	}

	/// <summary>
	/// Resets every panel, button and text of the popup to the closed-chest state and clones a
	/// fresh chest. For special events the prefab and _modeEvent follow the remaining chest count
	/// so successive chests escalate: with _pasIn, 3 remaining gives the normal event chest (mode
	/// 0), 2 the hard one (mode 1), 1 the insane one (mode 2); with _pasHa, 2 then 1 give normal
	/// then hard. _modeEvent later picks the rows GetRewardSpecial rolls from.
	/// </summary>
	private void DafultValue()
	{
        bool enable_chest_click = RemoteSettings.GetBool(RemoteConfigConstant.enable_chest_click);
        _btClickChestOpen.interactable = enable_chest_click;
        _btClickChestOpen.gameObject.SetActive(enable_chest_click);

        // Destroying the previous clone first keeps a single chest under the holder when the next
        // chest of a run is shown.
        if (_animChest != null)
		{
			UnityEngine.Object.Destroy(_animChest.gameObject);
			_animChest = null;
		}
		if (_animChest == null)
		{
			if (_typeOpenChest == HudController.TypeOpenChest._Special_Event)
			{
				if (MainCharacter._this._pasIn)
				{
					switch (_numChest)
					{
					case 3:
						_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventNormal);
						_modeEvent = 0;
						break;
					case 2:
						_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventHard);
						_modeEvent = 1;
						break;
					case 1:
						_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventInsane);
						_modeEvent = 2;
						break;
					}
				}
				else if (MainCharacter._this._pasHa)
				{
					switch (_numChest)
					{
					case 2:
						_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventNormal);
						_modeEvent = 0;
						break;
					case 1:
						_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventHard);
						_modeEvent = 1;
						break;
					}
				}
				else if (MainCharacter._this._pasNo)
				{
					_modeEvent = 0;
					_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestEventNormal);
				}
				_parentTranform.transform.localScale = new Vector3(2f, 2f, 2f);
			}
			else
			{
				_animChest = UnityEngine.Object.Instantiate<Animator>(_ChestNormal);
				_parentTranform.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
			}
			_animChest.transform.SetParent(_parentTranform.transform, false);
		}
		// Held true until PlayApearHud finishes its intro, so the open button cannot act
		// mid-animation.
		_playingEffect = true;
		_rectOpen.gameObject.SetActive(true);
		_rectResult.gameObject.SetActive(false);
		_rectResult.GetComponent<CanvasGroup>().alpha = 1f;
		_btOpen.gameObject.SetActive(false);
		_btOpen.interactable = false;
		_btOpen.GetComponent<CanvasGroup>().alpha = 0f;
		_parOpen.gameObject.SetActive(false);
		// Panels and buttons are hidden or zeroed in alpha here and faded back in later by
		// PlayApearHud, PlayResult or StartCoolDown.
		_animChest.Play("closeIdle");
		_chest2D.GetComponent<CanvasGroup>().alpha = 0f;
		_loading.gameObject.SetActive(false);
		_loading.GetComponent<CanvasGroup>().alpha = 0f;
		_rectButtonDouble.GetComponent<CanvasGroup>().interactable = false;
		_rectButtonDouble.GetComponent<CanvasGroup>().alpha = 0f;
		_coolDown.fillAmount = 1f;
		_btTapToContinue.interactable = false;
		_strTapContinue.gameObject.SetActive(false);
		_strTapContinue.GetComponent<CanvasGroup>().alpha = 0f;
		_rewardCoin.gameObject.SetActive(false);
		_rewardRelic.gameObject.SetActive(false);
		_rewardCharacter.gameObject.SetActive(false);
		_rectButtonChar.gameObject.SetActive(false);
        _rewardShardChar.gameObject.SetActive(false);
        _rectVip.gameObject.SetActive(false);
        _btOpenViewAds.gameObject.SetActive(false);
        _btnOpenViewAdsChest.gameObject.SetActive(false);
        _txtTitle.gameObject.SetActive(true);
		_light.enabled = true;
		_light.intensity = 0.75f;
		_txtTreasure.gameObject.SetActive(false);
		// _txtTreasure is shown only for in-game chests and hidden again by GetChestInGameReward
		// once the result appears.
		if (_typeOpenChest == HudController.TypeOpenChest._Chest_In_Game)
		{
			_txtTreasure.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Intro for one chest: fades the canvas and the 2D chest in over 0.75 s while sliding the
	/// chest down from 300 units above, then fades in the open button. Non-premium players opening
	/// an in-game chest get the ad buttons instead, with the skip countdown started. _playingEffect
	/// is cleared only at the end, which is what unlocks OnButtonOpen.
	/// </summary>
	private IEnumerator PlayApearHud()
	{
		DafultValue();
		float time = 0.75f;
        LeanTween.alphaCanvas(_canvas, 1f, time).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_chest2D.GetComponent<CanvasGroup>(), 1f, time).setEase(LeanTweenType.easeOutQuart);
		Vector2 vector = _chest2D.anchoredPosition;
		vector.y += 300f;
		_chest2D.anchoredPosition = vector;
		// The tween runs from the raised position to anchored y 0, not back to the original y, so
		// the chest always comes to rest at y 0; starting from 0 it runs 300 → 0.
		LeanTween.value(_chest2D.gameObject, _chest2D.anchoredPosition.y, 0f, time).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate(float val)
		{
			vector = new Vector3(_chest2D.anchoredPosition.x, val);
			_chest2D.anchoredPosition = vector;
		});
		yield return new WaitForSeconds(time);
		_btOpen.gameObject.SetActive(true);
		LeanTween.alphaCanvas(_btOpen.GetComponent<CanvasGroup>(), 1f, 0.25f).setEase(LeanTweenType.easeOutQuart).setOnComplete((Action)delegate
		{
			_btOpen.interactable = true;
		});
        // Premium players keep the plain open button in every mode; only non-premium in-game
        // chests swap it for the ad-gated open and the skip countdown.
        if (SaveGame._this.dataSaveDetail.isPremium)
        {
			_btOpen.gameObject.SetActive(true);
		}
		else if (_typeOpenChest == HudController.TypeOpenChest._Chest_In_Game)
		{
			_btOpen.gameObject.SetActive(false);
			_btOpenViewAds.gameObject.SetActive(true);
            _btnOpenViewAdsChest.gameObject.SetActive(true);
			_coolDownOpenViewAds.fillAmount = 1f;
			_checkCoolDown = null;
			_buttonCoolDown.Reset();
			// Arguments are passed as they stand to the cooldown manager; CheckCoolDown then waits
			// for it to report completion.
			_buttonCoolDown.SetStartTime(5, 1);
			if (_checkCoolDown != null)
			{
				StopCoroutine(_checkCoolDown);
			}
			_checkCoolDown = StartCoroutine(CheckCoolDown());
		}
		_playingEffect = false;
	}

	/// <summary>
	/// Chest-less path: fades in the canvas and the loading overlay over 0.75 s and goes straight
	/// to PlayResult, whose loop waits for that overlay to reach full alpha.
	/// </summary>
	private IEnumerator PlayApearWithOutChest()
	{
		DafultValue();
		float time = 0.75f;
		_playingEffect = true;
		_loading.gameObject.SetActive(true);
        LeanTween.alphaCanvas(_canvas, 1f, time).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_loading.GetComponent<CanvasGroup>(), 1f, time);
		yield return new WaitForSeconds(time);
		StartCoroutine(PlayResult());
	}

	/// <summary>
	/// Disables the ad and continue buttons in both reference sets while an ad request or an
	/// opening is in progress; switchButtonAdsOn undoes it.
	/// </summary>
	public void switchButtonAdsOff()
	{
        Debug.Log("switchButtonAdsOff");
        btnOpenViewAds.interactable = false;
        btnOpenViewAdsChest.interactable= false;
        btnTapToContinue.interactable = false;
		_btOpenViewAds.interactable = false;
		_btTapToContinue.interactable = false;
	}

    /// <summary>
    /// Opens the current chest unless an animation holds the lock. Stopping the skip coroutine and
    /// timer first matters: otherwise CheckCoolDown could complete during the opening and run
    /// PlayOut as a skip. CompleteViewAds also calls this after a finished chest ad.
    /// </summary>
    public void OnButtonOpen()
	{
		if (!_playingEffect)
		{
			_playingEffect = true;
            if (_checkCoolDown != null)
            {
                StopCoroutine(_checkCoolDown);
            }
            _buttonCoolDown.Stop();
			switchButtonAdsOff();
			CharacterSoundPlay._this.PlaySoundButton();
			StartOpen();
		}
	}


	/// <summary>
	/// Re-enables the buttons turned off by switchButtonAdsOff, except that the chest-click ad
	/// button follows canClickChest.
	/// </summary>
	private void switchButtonAdsOn()
	{
        Debug.Log("switchButtonAdsOn");
        btnOpenViewAds.interactable = true;
        if (canClickChest)
        {
            btnOpenViewAdsChest.interactable = true;
        }
        else
        {
            btnOpenViewAdsChest.interactable = false;
        }
        btnTapToContinue.interactable = true;
        _btTapToContinue.interactable = true;
        _btOpenViewAds.interactable = true;
	}

    /// <summary>
    /// Requests the chest-opening video ad. It stops the skip countdown, disables the ad buttons
    /// and records _hasClickViewAds so Update keeps them off until the ad closes; the outcome comes
    /// back through CompleteViewAds or CancelViewAds. _playingEffect is not set here, so
    /// OnButtonOpen still works when the ad completes.
    /// </summary>
    public void OnButtonOpenViewAds()
    {
		if (!_playingEffect)
		{
            if (_checkCoolDown != null)
            {
                StopCoroutine(_checkCoolDown);
            }
            _buttonCoolDown.Stop();
            switchButtonAdsOff();
			_hasClickViewAds = true;
            CharacterSoundPlay._this.PlaySoundButton();
            LeanTween.cancel(_coolDownOpenViewAds.gameObject);
            HudController.Instance.ShowVideoAds(HudController.TypeAds.ChestInGame);
        }
    }

	/// <summary>
	/// Consumes one chest before the animation, so by the time PlayOut checks _numChest, 0 already
	/// means this was the last chest.
	/// </summary>
	private void StartOpen()
	{
		_btOpen.interactable = false;
		_numChest--;
		StartCoroutine(PlayOpen());
	}

	/// <summary>
	/// Waits the inspector delay timePlayOpen before playing the chest's open animation.
	/// </summary>
	private IEnumerator PlayOpen()
	{
		yield return new WaitForSeconds(timePlayOpen);
		_animChest.Play("open");
	}


	/// <summary>
	/// Public step invoked from outside this class during the opening: shows the particles and
	/// activates the loading overlay, whose fade-in PlayEnablePartical starts after 0.5 s;
	/// PlayResult waits for that fade to finish.
	/// </summary>
	public void EnablePartical()
	{
		_parOpen.gameObject.SetActive(true);
		_loading.gameObject.SetActive(true);
		StartCoroutine(PlayEnablePartical());
	}

	private IEnumerator PlayEnablePartical()
	{
		CharacterSoundPlay._this.PlaySoundOpenChest();
		yield return new WaitForSeconds(0.5f);
		LeanTween.alphaCanvas(_loading.GetComponent<CanvasGroup>(), 1f, 0.5f);
	}

	/// <summary>
	/// Public step invoked from outside this class when the opening ends; it locks the buttons and
	/// hands over to PlayResult.
	/// </summary>
	public void EndOpen()
	{
		_playingEffect = true;
		StartCoroutine(PlayResult());
	}

    /// <summary>
    /// Switches from the opening view to the result view. It waits for the loading overlay to be
    /// fully opaque, resets the chest animation, swaps panels and calls GetReward, then fades the
    /// overlay out over 0.75 s. Afterwards the tap-to-continue text appears at once for free gift,
    /// in-game chest, daily quest, daily reward and big-coin modes; in other modes a coin, star or
    /// booster reward starts the double-reward offer, and remaining kinds only get the tap button
    /// enabled here.
    /// </summary>
    private IEnumerator PlayResult()
    {
        while (_loading.GetComponent<CanvasGroup>().alpha < 1f)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.25f);
        _animChest.Play("closeIdle");
        yield return null;

        _rectOpen.gameObject.SetActive(false);
        _rectResult.gameObject.SetActive(true);

        GetReward();

        // When opened from the daily-reward screen the top-left bar is brought back, except for
        // character and pet unlocks.
        if ((HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._VIEW_DAILY_REWARD) && (_typeReward != TypeReward._UnlockChar && _typeReward != TypeReward._UnlockPet))
        {
            HudController.Instance.PlayIn_TopLeft();
        }

        LeanTween.alphaCanvas(_loading.GetComponent<CanvasGroup>(), 0f, 0.75f);
        yield return new WaitForSeconds(0.75f);
        _loading.gameObject.SetActive(false);
        _playingEffect = false;
        _btTapToContinue.interactable = true;
        if (_typeOpenChest == HudController.TypeOpenChest._Free_Gift || _typeOpenChest == HudController.TypeOpenChest._Chest_In_Game || _typeOpenChest == HudController.TypeOpenChest._Daily_Quest || _typeOpenChest == HudController.TypeOpenChest._Daily_Reward || _typeOpenChest == HudController.TypeOpenChest._Big_coin)
        {
            _rectButtonDouble.gameObject.SetActive(false);
            _strTapContinue.gameObject.SetActive(true);
            _strTapContinue.GetComponent<CanvasGroup>().alpha = 1f;
        }
        else if (_typeReward == TypeReward._Coin || _typeReward == TypeReward._Star || _typeReward == TypeReward._HeadStart || _typeReward == TypeReward._DoubleScore ||
                 _typeReward == TypeReward._CoinMagnet || _typeReward == TypeReward._Slow)
        {
            StartCoolDown();
        }

        yield return new WaitForSeconds(0.2f);
        _playingEffect = false;
    }

	/// <summary>
	/// Offers the double-reward ad for 5 seconds. The radial _coolDown fill tweens from 1 to 0;
	/// OnButtonDouble or OnButtonNoThanks cancel that tween, and if it runs out the double button
	/// fades away and tap-to-continue is enabled. The continue button stays disabled for the whole
	/// window, so the player must choose or wait.
	/// </summary>
	private void StartCoolDown()
	{
		_btTapToContinue.interactable = false;
		if (_typeOpenChest == HudController.TypeOpenChest._Special_Event)
		{
			Firebase_Analytics.Analytics_video_ads_double_event_init();
		}
		_rectButtonDouble.gameObject.SetActive(value: true);
		LeanTween.alphaCanvas(_rectButtonDouble.GetComponent<CanvasGroup>(), 1f, 0.2f).setOnComplete((Action)delegate
		{
			_rectButtonDouble.GetComponent<CanvasGroup>().interactable = true;
		});
		_coolDown.fillAmount = 1f;
		LeanTween.value(_coolDown.gameObject, _coolDown.fillAmount, 0f, 5f).setOnUpdate(delegate (float val)
		{
			_coolDown.fillAmount = val;
		})
			.setOnComplete((Action)delegate
		{
			_rectButtonDouble.GetComponent<CanvasGroup>().interactable = false;
			LeanTween.alphaCanvas(_rectButtonDouble.GetComponent<CanvasGroup>(), 0f, 0.2f).setOnComplete((Action)delegate
			{
				_rectButtonDouble.gameObject.SetActive(value: false);
			});
			_strTapContinue.gameObject.SetActive(value: true);
			LeanTween.alphaCanvas(_strTapContinue.GetComponent<CanvasGroup>(), 1f, 0.5f);
			_btTapToContinue.interactable = true;
		});
	}

	/// <summary>
	/// Callback for a finished video ad. For in-game chests the ad paid for the opening, so the ad
	/// buttons are hidden and the chest opens through OnButtonOpen; in every other mode the ad paid
	/// for the double, handled by DoubleReward.
	/// </summary>
	public void CompleteViewAds()
	{
		HudManager._this.SetShowAdsPopup(false);
		_adEnd = true;
		if (_typeOpenChest == HudController.TypeOpenChest._Chest_In_Game)
		{
			_btOpenViewAds.gameObject.SetActive(false);
			_btnOpenViewAdsChest.gameObject.SetActive(false);
			OnButtonOpen();
			Firebase_Analytics.Analytics_Ads_Chest_In_Game_Ads(SaveGame._this.dataSaveDetail._chestCollectInDay);
		}
		else
		{
			DoubleReward();
		}
	}

	/// <summary>
	/// Callback for an ad that did not finish: marks it ended and re-enables the double button so
	/// the player can try again; OnButtonDouble already cancelled the 5-second fill, so the offer
	/// no longer times out.
	/// </summary>
	public void CancelViewAds()
	{
		_adEnd = true;
		_rectButtonDouble.GetComponent<CanvasGroup>().interactable = true;
	}

	/// <summary>
	/// Stops the double-offer countdown and asks for the Double ad; the doubling itself happens
	/// only in CompleteViewAds.
	/// </summary>
	public void OnButtonDouble()
	{
		if (!_playingEffect)
		{
			_rectButtonDouble.GetComponent<CanvasGroup>().interactable = false;
			CharacterSoundPlay._this.PlaySoundButton();
			LeanTween.cancel(_coolDown.gameObject);
			if (_typeOpenChest == HudController.TypeOpenChest._Special_Event)
			{
				Firebase_Analytics.Analytics_video_ads_double_event_click();
			}
			HudController.Instance.ShowVideoAds(HudController.TypeAds.Double);
		}
	}

	/// <summary>
	/// Declines the double: cancels the countdown, fades the button out over 0.3 s and only then
	/// credits the reward through OutReward. It has no _playingEffect check.
	/// </summary>
	public void OnButtonNoThanks()
	{
		_rectButtonDouble.GetComponent<CanvasGroup>().interactable = false;
		CharacterSoundPlay._this.PlaySoundButton();
		LeanTween.cancel(_coolDown.gameObject);
		LeanTween.alphaCanvas(_rectButtonDouble.GetComponent<CanvasGroup>(), 0f, 0.3f).setOnComplete((Action)delegate
		{
			_rectButtonDouble.gameObject.SetActive(value: false);
			OutReward();
		});
	}

	/// <summary>
	/// Tap-to-continue: cancels any running double countdown and credits the reward as currently
	/// shown, doubled or not.
	/// </summary>
	public void OnButtonContinue()
	{
		if (!_playingEffect)
		{
			CharacterSoundPlay._this.PlaySoundButton();
			LeanTween.cancel(_coolDown.gameObject);
			OutReward();
		}
	}

	/// <summary>
	/// Tap on the in-game-chest screen that drains the skip bar. If the player already requested
	/// the ad, subtracting the fill from itself empties it in one tap; otherwise each tap removes
	/// 0.2, so a full bar steps 1.0, 0.8, 0.6 and on down to about zero. The emptiness check runs
	/// even while the lock is held, and an empty bar consumes the chest and runs PlayOut as a skip
	/// with no reward.
	/// </summary>
	public void OnButtonContinueViewAds()
	{
		if (!_playingEffect)
		{
			if (_hasClickViewAds)
			{
				_coolDownOpenViewAds.fillAmount -= _coolDownOpenViewAds.fillAmount;
				_hasClickViewAds = false;
			}
			else
			{
				_coolDownOpenViewAds.fillAmount -= 0.2f;
			}
		}
		if (_coolDownOpenViewAds.fillAmount <= 0f)
		{
			_numChest--;
			Firebase_Analytics.Analytics_Ads_Chest_In_Game_Skip();
			StartCoroutine(PlayOut(true));
		}
	}

	/// <summary>
	/// Character-unlock button: records that the new character should be used straight away, forces
	/// this to be the last chest, credits the unlock and closes; SetEndEffect reads
	/// _characterPlayNow to select and teleport the character.
	/// </summary>
	public void OnButtonPlayNow()
	{
		HudController.Instance._characterPlayNow = true;
		_numChest = 0;
		AddReward();
		StartCoroutine(PlayOut(false));
	}

	/// <summary>
	/// Same as OnButtonPlayNow but leaves _characterPlayNow false, so SetEndEffect takes the normal
	/// exit path instead of selecting the character.
	/// </summary>
	public void OnButtonLater()
	{
		HudController.Instance._characterPlayNow = false;
		_numChest = 0;
		AddReward();
		StartCoroutine(PlayOut(false));
	}

	/// <summary>
	/// Common exit for a shown reward: locks the buttons, credits the save data through AddReward
	/// and then runs PlayOut. AddReward runs first so the save totals are already updated when
	/// SetEndEffect refreshes the top bar.
	/// </summary>
	private void OutReward()
	{
		_playingEffect = true;
		_btTapToContinue.interactable = false;
		AddReward();
		StartCoroutine(PlayOut(false));
	}

    /// <summary>
    /// Leaves the current result. With no chests left, coin, star and VIP rewards play a collect
    /// animation that closes the popup afterwards, and any other reward closes it at once by fading
    /// the canvas, running SetEndEffect and destroying the popup instance HudController holds. With
    /// chests left, coin, star and VIP rewards still animate, and the rest fade the result panel
    /// and start the next chest's intro.
    /// </summary>
    private IEnumerator PlayOut(bool noReward)
    {
        OffLight();
        if (_numChest == 0)
        {
            if (_typeReward == TypeReward._Vip)
            {
                StartCoroutine(CollectCoinStarReward());
            }
            else if (_typeReward == TypeReward._Coin || _typeReward == TypeReward._Star || _typeReward == TypeReward._ChartoStar || _typeReward == TypeReward._PettoStar || _typeReward == TypeReward._BigCoin)
            {
                StartCoroutine(CollectCoinReward());
            }
            else
            {
                LeanTween.alphaCanvas(_canvas, 0f, 0.5f);
                SetEndEffect(noReward);
                // Clears HudController's reference after destroying the popup instance and removes
                // the 3D preview model and light used by character and pet rewards.
                if (HudController.Instance._hudOpenReward != null)
                {
                    UnityEngine.Object.Destroy(HudController.Instance._hudOpenReward.gameObject);
                    HudController.Instance._hudOpenReward = null;
                    HudCharacter3dModel._this.OffLight();
                    HudCharacter3dModel._this.DestroyModel();
                }
            }
        }
        else if (_typeReward == TypeReward._Vip)
        {
            StartCoroutine(CollectCoinStarReward());
        }
        else if (_typeReward == TypeReward._Coin || _typeReward == TypeReward._Star || _typeReward == TypeReward._PettoStar || _typeReward == TypeReward._ChartoStar)
        {
            StartCoroutine(CollectCoinReward());
        }
        else
        {
            LeanTween.alphaCanvas(_rectResult.GetComponent<CanvasGroup>(), 0f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(PlayApearHud());
        }
    }

    /// <summary>
    /// Counts the top bar up and flies the icons. _addValue starts at the saved total captured by
    /// GetReward and tweens by _valueReward over 2 s; 1,200 coins plus a 500 reward shows 1,200 →
    /// 1,700, matching the total AddReward already wrote. Only _Coin and _Star push the running
    /// value to the top bar. It then spawns GetNumCoin() + 2 icons and waits for the effect to
    /// finish before closing, chaining or showing the next chest.
    /// </summary>
    private IEnumerator CollectCoinReward()
    {
        LeanTween.value(gameObject, _addValue, _addValue + _valueReward, 2f).setOnUpdate(delegate (float val)
        {
            _addValue = val;
            if (_typeReward == TypeReward._Coin)
            {
                MainTopHud.Instance.UpdateAddCoin(_addValue);
            }
            else if (_typeReward == TypeReward._Star)
            {
                MainTopHud.Instance.UpdateAddStart(_addValue);
            }
        });
        _playingEffect = true;
        int cout = 0;
        int num = _effectFlying.GetNumCoin();
        if (num > 10)
        {
            num = 10;
        }
        // Fewer icons are spawned more slowly: delay = 0.03 + (10 − n) × 0.03 s with n capped at
        // 10, so 4 icons give 0.21 s between spawns and 10 or more give 0.03 s.
        float timeDelay = 0.03f + (float)(10 - num) * 0.03f;
        while (cout < _effectFlying.GetNumCoin() + 2)
        {
            _effectFlying.AddFlyingCoin();
            cout++;
            yield return new WaitForSeconds(timeDelay);
        }
        while (!_effectFlying.IsComplete())
        {
            yield return null;
        }
        // A big-coin pickup during a special-event run, with any _pas flag set, re-enters Init as
        // a special event so the event chests follow; otherwise it closes the popup.
        if (_typeOpenChest == HudController.TypeOpenChest._Big_coin)
        {
            if (MainCharacter._this._pasNo || MainCharacter._this._pasIn || MainCharacter._this._pasHa)
            {
                LeanTween.alphaCanvas(_rectResult.GetComponent<CanvasGroup>(), 0f, 0.5f);
                yield return new WaitForSeconds(0.5f);
                Init(HudController.TypeOpenChest._Special_Event);
            }
            else
            {
                LeanTween.alphaCanvas(_canvas, 0f, 0.5f);
                SetEndEffect(false);
                if (HudController.Instance._hudOpenReward != null)
                {
                    UnityEngine.Object.Destroy(HudController.Instance._hudOpenReward.gameObject);
                    HudController.Instance._hudOpenReward = null;
                    HudCharacter3dModel._this.DestroyModel();
                }
            }
        }
        else if (_numChest == 0)
        {
            LeanTween.alphaCanvas(_canvas, 0f, 0.5f);
            SetEndEffect(false);
            if (HudController.Instance._hudOpenReward != null)
            {
                UnityEngine.Object.Destroy(HudController.Instance._hudOpenReward.gameObject);
                HudController.Instance._hudOpenReward = null;
                HudCharacter3dModel._this.DestroyModel();
            }
        }
        else
        {
            LeanTween.alphaCanvas(_rectResult.GetComponent<CanvasGroup>(), 0f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(PlayApearHud());
        }
    }

    /// <summary>
    /// VIP variant of CollectCoinReward: two parallel 2-second tweens count coins and stars up from
    /// the saved totals GetReward captured, while the coin and star icons queued by Init and
    /// AddMore fly. Spawn pacing and the closing or next-chest step match CollectCoinReward.
    /// </summary>
    private IEnumerator CollectCoinStarReward()
    {
        LeanTween.value(gameObject, _addVipCoin, _addVipCoin + _valueVipCoin, 2f).setOnUpdate(delegate (float val)
        {
            _addVipCoin = val;
            MainTopHud.Instance.UpdateAddCoin(_addVipCoin);
        });
        LeanTween.value(gameObject, _addVipStar, _addVipStar + _valueVipStar, 2f).setOnUpdate(delegate (float val)
        {
            _addVipStar = val;
            MainTopHud.Instance.UpdateAddStart(_addVipStar);
        });
        _playingEffect = true;
        int cout = 0;
        int num = _effectFlying.GetNumCoin();
        if (num > 10)
        {
            num = 10;
        }
        float timeDelay = 0.03f + (float)(10 - num) * 0.03f;
        while (cout < _effectFlying.GetNumCoin() + 2)
        {
            _effectFlying.AddFlyingCoin();
            cout++;
            yield return new WaitForSeconds(timeDelay);
        }
        while (!_effectFlying.IsComplete())
        {
            yield return null;
        }
        if (_numChest == 0)
        {
            LeanTween.alphaCanvas(_canvas, 0f, 0.5f);
            SetEndEffect(false);
            if (HudController.Instance._hudOpenReward != null)
            {
                UnityEngine.Object.Destroy(HudController.Instance._hudOpenReward.gameObject);
                HudController.Instance._hudOpenReward = null;
                HudCharacter3dModel._this.DestroyModel();
            }
        }
        else
        {
            LeanTween.alphaCanvas(_rectResult.GetComponent<CanvasGroup>(), 0f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(PlayApearHud());
        }
    }

    /// <summary>
    /// Doubles the shown reward after a completed Double ad. The value tweens from _valueReward to
    /// twice it over 1 s through UpdateDoubleReval, which writes each step back into _valueReward,
    /// so AddReward later credits the doubled amount; 500 coins count up to 1,000. The lock stays
    /// set until the tween completes, which keeps OnButtonContinue from crediting a half-doubled
    /// value.
    /// </summary>
    private void DoubleReward()
	{
		_effectFlying.AddDouble();
		_rectButtonDouble.GetComponent<CanvasGroup>().interactable = false;
		CharacterSoundPlay._this.PlaySoundScoreCouting();
		LeanTween.cancel(_coolDown.gameObject);
		_playingEffect = true;
		float endValue = _valueReward * 2f;
		LeanTween.value(_strValueReward.gameObject, _valueReward, endValue, 1f).setOnUpdate(delegate (float val)
		{
			UpdateDoubleReval(val);
		})
			.setOnComplete((Action)delegate
		{
			_playingEffect = false;
		});
		LeanTween.alphaCanvas(_rectButtonDouble.GetComponent<CanvasGroup>(), 0f, 0.3f).setOnComplete((Action)delegate
		{
			_rectButtonDouble.gameObject.SetActive(value: false);
		});
		_btTapToContinue.interactable = true;
		_strTapContinue.gameObject.SetActive(value: true);
		LeanTween.alphaCanvas(_strTapContinue.GetComponent<CanvasGroup>(), 1f, 0.5f);
	}

	/// <summary>
	/// Stores value as the current reward and rewrites the result text for its kind using the "n0"
	/// format, a whole number with group separators, so 1500 shows as 1,500 under a culture using
	/// commas. Coin rewards show the bare number; other counted rewards get a plus sign and a
	/// label. Unlock rewards show the character or pet name at _indexChar; VIP, relic and shard
	/// rewards leave the text untouched.
	/// </summary>
	private void UpdateDoubleReval(float value)
	{
		_valueReward = value;
		StringBuilder stringBuilder = new StringBuilder();
		switch (_typeReward)
		{
		case TypeReward._Coin:
			stringBuilder.AppendFormat("{0}", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._Star:
		case TypeReward._ChartoStar:
		case TypeReward._PettoStar:
			stringBuilder.AppendFormat("+{0} Star", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._Slow:
			stringBuilder.AppendFormat("+{0} Slo-Mo", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._CoinMagnet:
			stringBuilder.AppendFormat("+{0} Coin Magnet", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._HeadStart:
			stringBuilder.AppendFormat("+{0} Head Start", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._DoubleScore:
			stringBuilder.AppendFormat("+{0} Double Score", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
		case TypeReward._UnlockChar:
			_strCharName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_indexChar].name;
			break;
		case TypeReward._UnlockPet:
			_strCharName.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[_indexChar].name;
			break;		
        case TypeReward._BigCoin:
			stringBuilder.AppendFormat("+{0} Big Coins", _valueReward.ToString("n0"));
			_strValueReward.text = stringBuilder.ToString();
			break;
        }
	}

	/// <summary>
	/// Rolls the reward for the current mode and lays out the result panel. Indices are reset to -1
	/// and the type to _None, then the mode's getter fills _typeReward, _valueReward and the index
	/// fields. The layout branch seeds the count-up values and the flying-icon effect for
	/// collectible rewards, or shows the unlock panels otherwise, and finally the reward text is
	/// drawn at its undoubled value.
	/// </summary>
	private void GetReward()
	{
		_indexReward = (_indexChar = (_indexSkin = -1));
		_typeReward = TypeReward._None;
		switch (_typeOpenChest)
		{
		case HudController.TypeOpenChest._Chest_In_Game:
			GetChestInGameReward();
			break;
		case HudController.TypeOpenChest._Daily_Quest:
			GetRewardDailyQuest();
			break;
		case HudController.TypeOpenChest._Free_Gift:
			GetRewardFreeGift();
			break;
		case HudController.TypeOpenChest._Character_LikeFB:
			GetCharacterLikePage();
			break;
		case HudController.TypeOpenChest._Relic_Unlock:
			GetRelicUnlock();
			break;
		case HudController.TypeOpenChest._Special_Event:
			GetRewardSpecial();
			break;
		case HudController.TypeOpenChest._Buy_Shop:
			GetRewardBuyShop();
			break;
		case HudController.TypeOpenChest._Character_LoginFB:
			GetCharacterLoginFB();
			break;
		case HudController.TypeOpenChest._Daily_Reward:
			GetRewardDaily();
			break;
		case HudController.TypeOpenChest._Vip:
			GetRewardVip();
			break;
		case HudController.TypeOpenChest._Big_coin:
			_typeReward = TypeReward._BigCoin;
			break;
		}
		if (_typeReward == TypeReward._BigCoin)
		{
			_txtTitle.text = "You Got";
			_rewardCoin.gameObject.SetActive(true);
			_glReward.localScale = (Vector2)new Vector3(0.5f, 0.5f);
			// The number of big coins picks the icon layout and is also the reward value;
			// AddReward turns it into coins at 100 each, so 3 big coins credit 300 coins.
			SetPostBigCoin(MainCharacter._this._numBigCoin);
			_valueReward = MainCharacter._this._numBigCoin;
		}
		else if (_typeReward == TypeReward._Vip)
		{
			_txtTitle.text = "You Got";
			_rectVip.gameObject.SetActive(true);
			_glReward.localScale = (Vector2)new Vector3(1.5f, 1.5f);
			_strTapContinue.GetComponent<CanvasGroup>().alpha = 1f;
			_strTapContinue.gameObject.SetActive(true);
			int num = 1;
			_addVipCoin = 0f;
			_addVipStar = 0f;
			_addVipCoin = SaveGame._this.dataSaveDetail.currentCoin;
			// One flying coin per 100 VIP coins and one star per 2 VIP stars, each capped at 10;
			// 750 coins and 9 stars give 7 coins and 4 stars, placed 200 units left and right of
			// the screen centre.
			num = (int)(_valueVipCoin / 100f);
			if (num > 10)
			{
				num = 10;
			}
			_effectFlying.Init(EffectFlyingCoin.TypeObject._coin, num, new Vector2((float)Screen.width / 2f - 200f, (float)Screen.height / 2f + 100f), 150f, 100f);
			_addVipStar = SaveGame._this.dataSaveDetail._star;
			num = (int)(_valueVipStar / 2f);
			if (num > 10)
			{
				num = 10;
			}
			_effectFlying.AddMore(EffectFlyingCoin.TypeObject._star, num, new Vector2((float)Screen.width / 2f + 200f, (float)Screen.height / 2f + 100f), 150f, 100f);
		}
		else if (_typeReward == TypeReward._Coin || _typeReward == TypeReward._Star || _typeReward == TypeReward._Slow || _typeReward == TypeReward._CoinMagnet || _typeReward == TypeReward._HeadStart || _typeReward == TypeReward._DoubleScore || _typeReward == TypeReward._ChartoStar || _typeReward == TypeReward._PettoStar || _typeReward == TypeReward._ShardChar)
		{
			_txtTitle.text = "You Got";
			_rewardCoin.gameObject.SetActive(true);
			// Duplicate character or pet payouts reuse the coin panel with a smaller title; shard
			// rewards swap the coin panel for the shard panel the getter already filled in.
			if (_typeReward == TypeReward._ChartoStar)
			{
				_txtTitle.text = "You already have that sky dancer!";
				_txtTitle.fontSize = 30;
			}
			else if (_typeReward == TypeReward._PettoStar)
			{
				_txtTitle.text = "You already have that pet!";
				_txtTitle.fontSize = 30;
			}
            else if(_typeReward == TypeReward._ShardChar)
            {
                _rewardShardChar.gameObject.SetActive(true);
                _rewardCoin.gameObject.SetActive(false);
            }

			int num2 = 1;
			_addValue = 0f;
			if (_typeReward == TypeReward._Coin)
			{
				_addValue = SaveGame._this.dataSaveDetail.currentCoin;
				// One flying coin per 100 coins, capped at 10: 250 gives 2 and 5,000 gives 10.
				// Stars fly one per star with the same cap, and each booster flies a single icon.
				num2 = (int)(_valueReward / 100f);
				if (num2 > 10)
				{
					num2 = 10;
				}
				_effectFlying.Init(EffectFlyingCoin.TypeObject._coin, num2, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			else if (_typeReward == TypeReward._Star || _typeReward == TypeReward._ChartoStar || _typeReward == TypeReward._PettoStar)
			{
				_addValue = SaveGame._this.dataSaveDetail._star;
				num2 = (int)_valueReward;
				if (num2 > 10)
				{
					num2 = 10;
				}
				_effectFlying.Init(EffectFlyingCoin.TypeObject._star, num2, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			else if (_typeReward == TypeReward._Slow)
			{
				_effectFlying.Init(EffectFlyingCoin.TypeObject._slomo, 1, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			else if (_typeReward == TypeReward._CoinMagnet)
			{
				_effectFlying.Init(EffectFlyingCoin.TypeObject._coinMagnet, 1, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			else if (_typeReward == TypeReward._HeadStart)
			{
				_effectFlying.Init(EffectFlyingCoin.TypeObject._headstart, 1, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			else if (_typeReward == TypeReward._DoubleScore)
			{
				_effectFlying.Init(EffectFlyingCoin.TypeObject._doublescore, 1, new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f + 100f), 150f, 100f);
			}
			_glReward.localScale = (Vector2)new Vector3(0.5f, 0.5f);
		}
		else
		{
			// _None also lands here, so a getter that set no reward shows the unlock title with no
			// reward panel.
			_rectButtonDouble.gameObject.SetActive(value: false);
			if (_typeReward == TypeReward._UnlockChar)
			{
				_btTapToContinue.gameObject.SetActive(value: false);
				_rewardCharacter.gameObject.SetActive(value: true);
				_rectButtonChar.gameObject.SetActive(value: true);
			}
			else if (_typeReward == TypeReward._UnlockRelic)
			{
				_rewardRelic.gameObject.SetActive(value: true);
			}
			else if (_typeReward == TypeReward._UnlockPet)
			{
				_btTapToContinue.gameObject.SetActive(value: true);
				_rewardCharacter.gameObject.SetActive(value: true);
			}
			// Unlocks won in a special event use the tap button rather than the play-now and later
			// buttons.
			if (_typeOpenChest == HudController.TypeOpenChest._Special_Event)
			{
				_btTapToContinue.gameObject.SetActive(value: true);
				_rectButtonChar.gameObject.SetActive(value: false);
			}
			_txtTitle.text = "You Unlocked";
			_glReward.localScale = new Vector3(1f, 1f);
		}
		// Outside the daily-quest and in-game-chest modes the double button is hidden here;
		// PlayResult decides later whether StartCoolDown shows it.
		if (_typeOpenChest != HudController.TypeOpenChest._Daily_Quest && _typeOpenChest != HudController.TypeOpenChest._Chest_In_Game)
		{
			_rectButtonDouble.gameObject.SetActive(value: false);
		}
		// Draws the initial text; for shard and VIP rewards the text was already set by the
		// getter.
		UpdateDoubleReval(_valueReward);
	}

	/// <summary>
	/// Picks the in-game chest table by how many chests were already collected today: 0 uses
	/// chest_0, 1 uses chest_1, and 2 or more use chest_2. The count is clamped to 2 in the save
	/// itself, and SetEndEffect increments it after each chest. RewardDesign supplies the row,
	/// whose reward_id maps to coins, stars or one of four boosters; id 6 is coins with a fixed
	/// 4,000 whatever the row's value.
	/// </summary>
	private void GetChestInGameReward()
	{
		_txtTreasure.gameObject.SetActive(false);
		int reward_id = 0;
		if (SaveGame._this.dataSaveDetail._chestCollectInDay > 2)
		{
			SaveGame._this.dataSaveDetail._chestCollectInDay = 2;
		}
		switch (SaveGame._this.dataSaveDetail._chestCollectInDay)
		{
		case 0:
		{
			_indexReward = RewardDesign.GetIndexChest_1();
			GameDesign.FileSkyDance_ChestInGame.Sheetchest_0.PropertyDetail propertyDetail2 = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_0._propertyDetail[_indexReward];
			_valueReward = propertyDetail2.value;
			reward_id = propertyDetail2.reward_id;
			break;
		}
		case 1:
		{
			_indexReward = RewardDesign.GetIndexChest_2();
			GameDesign.FileSkyDance_ChestInGame.Sheetchest_1.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_1._propertyDetail[_indexReward];
			_valueReward = propertyDetail.value;
			reward_id = propertyDetail.reward_id;
			break;
		}
		case 2:
		{
			_indexReward = RewardDesign.GetIndexChest_3();
			GameDesign.FileSkyDance_ChestInGame.Sheetchest_2.PropertyDetail propertyDetail3 = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_2._propertyDetail[_indexReward];
			_valueReward = propertyDetail3.value;
			reward_id = propertyDetail3.reward_id;
			break;
		}
		}
		if (reward_id == 0)
		{
			_typeReward = TypeReward._Coin;
		}
		else if (reward_id == 1)
		{
			_typeReward = TypeReward._Star;
		}
		else if (reward_id == 2)
		{
			_typeReward = TypeReward._Slow;
		}
		else if (reward_id == 3)
		{
			_typeReward = TypeReward._CoinMagnet;
		}
		else if (reward_id == 4)
		{
			_typeReward = TypeReward._HeadStart;
		}
		else if (reward_id == 5)
		{
			_typeReward = TypeReward._DoubleScore;
		}
		else if (reward_id == 6)
		{
			_typeReward = TypeReward._Coin;
			_valueReward = 4000f;
		}
	}

	/// <summary>
	/// Unlocks character 14 with skin 0 and shows its 3D model while it is still locked; once
	/// owned, the same action pays 10,000 coins instead.
	/// </summary>
	private void GetCharacterLikePage()
	{
		if (SaveGame._this.dataSaveDetail.listCharacterShop[14].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
		{
			_typeReward = TypeReward._UnlockChar;
			_indexChar = 14;
			_indexSkin = 0;
			HudCharacter3dModel._this.InitModel(_indexChar, _indexSkin);
		}
		else
		{
			_typeReward = TypeReward._Coin;
			_valueReward = 10000f;
		}
	}

	/// <summary>
	/// Grants character 16 with skin 0 regardless of its current shop state and shows its model.
	/// </summary>
	private void GetCharacterLoginFB()
	{
		_typeReward = TypeReward._UnlockChar;
		_indexChar = 16;
		_indexSkin = 0;
		HudCharacter3dModel._this.InitModel(_indexChar, _indexSkin);
	}

	/// <summary>
	/// Daily quests at CurrentIndex 0 or 1 roll from the regular reward sheet and later ones from
	/// the large reward sheet; a row type of 0 means coins and any other type stars.
	/// </summary>
	private void GetRewardDailyQuest()
	{
		if (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex <= 1)
		{
			_indexReward = RewardDesign.GetIndexRewardDaily();
			GameDesign.FileSkyDance_DailyReward.SheetReward.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_DailyReward._SheetReward._propertyDetail[_indexReward];
			_valueReward = propertyDetail.value;
			if (propertyDetail.type == 0)
			{
				_typeReward = TypeReward._Coin;
			}
			else
			{
				_typeReward = TypeReward._Star;
			}
		}
		else
		{
			_indexReward = RewardDesign.GetIndexLargeReward();
			GameDesign.FileSkyDance_DailyReward.SheetLarge_Reward.PropertyDetail propertyDetail2 = GameDesign.Instance._FileSkyDance_DailyReward._SheetLarge_Reward._propertyDetail[_indexReward];
			_valueReward = propertyDetail2.value;
			if (propertyDetail2.type == 0)
			{
				_typeReward = TypeReward._Coin;
			}
			else
			{
				_typeReward = TypeReward._Star;
			}
		}
	}

	/// <summary>
	/// Acts only while the bonus is active: day 0 pays the box's coin value, day 1 a character from
	/// the bonus sheet or, when RewardDesign returns -1, the coin_no_character amount, and day 2
	/// the star value; any other day sets nothing.
	/// </summary>
	private void GetRewardWellcomeBonus()
	{
		if (SaveGame._this.dataSaveDetail.dailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Active)
		{
			GameDesign.FileSkyDance_BonusBox.SheetBonus_Box.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_BonusBox._SheetBonus_Box._propertyDetail[0];
			if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 0)
			{
				_typeReward = TypeReward._Coin;
				_valueReward = propertyDetail.coin;
			}
			else if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 1)
			{
				_indexReward = RewardDesign.GetIndexCharaterBonusBox();
				if (_indexReward == -1)
				{
					_typeReward = TypeReward._Coin;
					_valueReward = propertyDetail.coin_no_character;
				}
				else
				{
					_typeReward = TypeReward._UnlockChar;
					GameDesign.FileSkyDance_BonusBox.SheetBonus_Character.PropertyDetail propertyDetail2 = GameDesign.Instance._FileSkyDance_BonusBox._SheetBonus_Character._propertyDetail[_indexReward];
					_indexChar = propertyDetail2.character_index;
					_indexSkin = propertyDetail2.skin_index;
					HudCharacter3dModel._this.InitModel(_indexChar, _indexSkin);
				}
			}
			else if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 2)
			{
				_typeReward = TypeReward._Star;
				_valueReward = propertyDetail.star;
			}
		}
	}

	/// <summary>
	/// Reads the row for the current free-gift step only for its reward_type; the amount comes from
	/// the value stored in the save. Type 0 gives coins and any other type stars.
	/// </summary>
	private void GetRewardFreeGift()
	{
		GameDesign.FileSkyDance_FreeGift.SheetTime.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_FreeGift._SheetTime._propertyDetail[SaveGame._this.dataSaveDetail._freeGift._count];
		int num = 0;
		if (propertyDetail.reward_type == 0)
		{
			_valueReward = SaveGame._this.dataSaveDetail._freeGift._value;
			num = propertyDetail.reward_type;
		}
		else
		{
			_valueReward = SaveGame._this.dataSaveDetail._freeGift._value;
			num = propertyDetail.reward_type;
		}
		if (num == 0)
		{
			_typeReward = TypeReward._Coin;
		}
		else
		{
			_typeReward = TypeReward._Star;
		}
	}

	/// <summary>
	/// Reports a relic unlock in every case, but fills the relic name image and description only
	/// when the quest relic is complete. The description is a format string from the relic sheet
	/// with multiply_score inserted at {0}.
	/// </summary>
	private void GetRelicUnlock()
	{
		_typeReward = TypeReward._UnlockRelic;
		int indexRelicQuest = MainCharacter._this._indexRelicQuest;
		if (SaveGame._this.dataSaveDetail._listRelic[indexRelicQuest]._state == SaveGame.Relic.StateRelic.Relic_Complete)
		{
			_imgRelicName.sprite = RelicHudObject._this._listRelic[indexRelicQuest]._name;
			_imgRelicName.SetNativeSize();
			GameDesign.FileSkyDance_Relic.SheetRelics.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Relic._SheetRelics._propertyDetail[indexRelicQuest];
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat(propertyDetail.desc, propertyDetail.multiply_score.ToString());
			_strRelicValue.text = stringBuilder.ToString();
			RelicHudObject._this.InitRelicHudCharacterShop(indexRelicQuest);
		}
	}

	/// <summary>
	/// Rolls a weekly-event reward for the row chosen by _modeEvent. An integer roll from 1 to 99
	/// at or below character_percent is a jackpot (with 10, rolls 1–10 win), offering the week's
	/// character, or its pet when character_id is -1. _typeReward starts as _Coin so a jackpot for
	/// something already owned falls through to the normal roll below; only unlock and shard
	/// outcomes skip it.
	/// </summary>
	private void GetRewardSpecial()
	{
		int num = UnityEngine.Random.Range(1, 100);
		if (num <= GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[_modeEvent].character_percent)
		{
            _typeReward = TypeReward._Coin;
            _indexChar = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[SaveGame._this.dataSaveDetail._specialEvent._week].character_id;
			if (_indexChar == -1)
			{
				_indexChar = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[SaveGame._this.dataSaveDetail._specialEvent._week].pet_id;
				if (SaveGame._this.dataSaveDetail._listPet[_indexChar]._state == SaveGame.Pets.enumPetState.locked)
				{
					_typeReward = TypeReward._UnlockPet;
					_indexSkin = 0;
					HudCharacter3dModel._this.InitPetModel(_indexChar);
				}
			}
			else if (SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
			{
				GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail propertyDetail3 = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar];
				var propertyDetail2 = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[_modeEvent];
				// Shards are rolled between the row's min_shard and max_shard. If they reach the
				// character's requirement, the save is set to exactly that requirement and the
				// character unlocks now: needing 50, holding 45 and rolling 8 gives 53 ≥ 50, an
				// unlock. Otherwise the shard panel shows the amount and AddReward adds it later.
				_valueReward = UnityEngine.Random.Range(propertyDetail2.min_shard, propertyDetail2.max_shard);
				if (SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard + _valueReward >= propertyDetail3.shard)
				{
					SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard = propertyDetail3.shard;
					_typeReward = TypeReward._UnlockChar;
					_indexSkin = 0;
					HudCharacter3dModel._this.InitModel(_indexChar, _indexSkin);
                }
                else
                {
                    _typeReward = TypeReward._ShardChar;
					_indexSkin = 0;

					GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail pro = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_indexChar];

                    _imgShard.sprite = ShardManager.instance.SetSpriteAvatar(_indexChar, 0);
                    _strShardValue.text = ((int)_valueReward).ToString("n0");
                    _strShardCharName.text = pro.name;
				}
			}
			Firebase_Analytics.Analytics_jackpot_price();
		}
		// Normal prize: _modeEvent 0, 1 and 2 use reward sheets 1, 2 and 3, and the row's type
		// maps 0–5 to coins, stars and the four boosters in the same order as in-game chests.
		if (_typeReward != TypeReward._UnlockChar && _typeReward != TypeReward._UnlockPet && _typeReward != TypeReward._ShardChar)
		{
			int type = 0;
			switch (_modeEvent)
			{
			case 0:
			{
				_indexReward = RewardDesign.GetIndexRewardSpecial_1();
				GameDesign.FileSkyDance_WeeklyTreasureHunt.SheetReward1.PropertyDetail propertyDetail4 = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward1._propertyDetail[_indexReward];
				_valueReward = propertyDetail4.value;
				type = propertyDetail4.type;
				break;
			}
			case 1:
			{
				_indexReward = RewardDesign.GetIndexRewardSpecial_2();
				GameDesign.FileSkyDance_WeeklyTreasureHunt.SheetReward2.PropertyDetail propertyDetail6 = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward2._propertyDetail[_indexReward];
				_valueReward = propertyDetail6.value;
				type = propertyDetail6.type;
				break;
			}
			case 2:
			{
				_indexReward = RewardDesign.GetIndexRewardSpecial_3();
				GameDesign.FileSkyDance_WeeklyTreasureHunt.SheetReward3.PropertyDetail propertyDetail5 = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward3._propertyDetail[_indexReward];
				_valueReward = propertyDetail5.value;
				type = propertyDetail5.type;
				break;
			}
			}
			Firebase_Analytics.Analytics_normal_price();
			if (type == 0)
			{
				_typeReward = TypeReward._Coin;
			}
			else if (type == 1)
			{
				_typeReward = TypeReward._Star;
			}
			else if (type == 2)
			{
				_typeReward = TypeReward._Slow;
			}
			else if (type == 3)
			{
				_typeReward = TypeReward._CoinMagnet;
			}
			else if (type == 4)
			{
				_typeReward = TypeReward._HeadStart;
			}
			else if (type == 5)
			{
				_typeReward = TypeReward._DoubleScore;
			}
		}
	}

	/// <summary>
	/// Sets nothing, so the reward stays _None as reset by GetReward and the result shows the
	/// unlock title.
	/// </summary>
	private void GetRewardBuyShop()
	{
	}

	/// <summary>
	/// Reads today's row from the day-reward sheet by _dailyReward._day. Types 0 and 1 are coins
	/// and stars, 4 is slow-motion charges, 2 is character shards and 3 a pet, the last two with
	/// the value field holding the index. An owned character becomes 5 stars and an owned pet 30
	/// stars.
	/// </summary>
	private void GetRewardDaily()
	{
		GameDesign.FileSkyDance_30DayReward.SheetDay.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_30DayReward._SheetDay._propertyDetail[SaveGame._this.dataSaveDetail._dailyReward._day];
		switch (propertyDetail.type)
		{
		case 0:
			_typeReward = TypeReward._Coin;
			_valueReward = propertyDetail.value;
			break;
        case 1:
            _typeReward = TypeReward._Star;
            _valueReward = propertyDetail.value;
            break;
        case 2:
            _typeReward = TypeReward._ShardChar;
			_indexChar = propertyDetail.value;
			_indexSkin = 0;
			_valueReward = propertyDetail.shard;
			GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail propertyDetail3 = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar];
			// Shards that complete the requirement are added to the save here and the reward
			// becomes an unlock: holding 40 of 50 and getting 10 gives 50, an unlock. Shards short
			// of it stay a _ShardChar reward added later by AddReward. The shard panel text is
			// filled in every case, though only _ShardChar shows that panel.
			if (SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].state != SaveGame.CharacterShop.enumCharacterShopState.Lock)
			{
				_typeReward = TypeReward._ChartoStar;
				_valueReward = 5f;
			}
			else if (SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard + _valueReward >= propertyDetail3.shard)
			{
				SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard += (int)_valueReward;
				_typeReward = TypeReward._UnlockChar;
				HudCharacter3dModel._this.InitModel(_indexChar, _indexSkin);
			}
			GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail propertyDetail4 = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_indexChar];
			_imgShard.sprite = ShardManager.instance.SetSpriteAvatar(_indexChar, 0);
			_strShardValue.text = ((int)_valueReward).ToString("n0");
			_strShardCharName.text = propertyDetail4.name;
			break;
		case 3:
			_typeReward = TypeReward._UnlockPet;
			_indexChar = propertyDetail.value;
			if (SaveGame._this.dataSaveDetail._listPet[_indexChar]._state != SaveGame.Pets.enumPetState.locked)
			{
				_typeReward = TypeReward._PettoStar;
				_valueReward = 30f;
			}
			else
			{
				HudCharacter3dModel._this.InitPetModel(_indexChar);
			}
			break;
		case 4:
			_typeReward = TypeReward._Slow;
			_valueReward = propertyDetail.value;
			break;
		}
	}

	/// <summary>
	/// Spreads the VIP totals evenly over the VIP days: each claim pays vip_max_coin / vip_max_day
	/// coins and vip_max_star / vip_max_day stars, so 1,400 coins over 14 days gives 100 per claim.
	/// </summary>
	private void GetRewardVip()
	{
		_typeReward = TypeReward._Vip;
		_valueVipCoin = GameDesignParam.Instance.vip_max_coin / GameDesignParam.Instance.vip_max_day;
		_valueVipStar = GameDesignParam.Instance.vip_max_star / GameDesignParam.Instance.vip_max_day;
		_vipCoin.text = _valueVipCoin.ToString("n0") + " Coins";
		_vipStar.text = "+" + _valueVipStar.ToString("n0") + " Stars";
	}

	/// <summary>
	/// Credits the reward to the save data and advances the bookkeeping of the mode that opened the
	/// popup. Coins and stars are added as floats, booster and shard counts are truncated to int,
	/// and big coins are worth 100 coins each. Every call increments ActionPlay, including calls
	/// for modes with no bookkeeping.
	/// </summary>
	private void AddReward()
	{
		switch (_typeReward)
		{
		case TypeReward._Coin:
			SaveGame._this.dataSaveDetail.currentCoin += _valueReward;
			break;
		case TypeReward._Star:
		case TypeReward._ChartoStar:
		case TypeReward._PettoStar:
			SaveGame._this.dataSaveDetail._star += _valueReward;
			break;
		case TypeReward._Slow:
			SaveGame._this.dataSaveDetail._numTimeShift += (int)_valueReward;
			break;
		case TypeReward._CoinMagnet:
			SaveGame._this.dataSaveDetail._numActiveCoin += (int)_valueReward;
			break;
		case TypeReward._HeadStart:
			SaveGame._this.dataSaveDetail._numHeadStart += (int)_valueReward;
			break;
		case TypeReward._DoubleScore:
			SaveGame._this.dataSaveDetail._numDoubleScore += (int)_valueReward;
			break;
		case TypeReward._UnlockChar:
			SaveGame._this.SetUnlockCharacter(_indexChar, _indexSkin, isRemoveChoosing: true);
			break;
        case TypeReward._ShardChar:

            SaveGame._this.AddShardCharacter(_indexChar, (int) _valueReward);

            break;
		case TypeReward._UnlockPet:
			// Pet rewards make the pet the chosen one and rebuild it on the main character.
			SaveGame._this.SetPetChoosing(_indexChar);
			MainCharacter._this.InitPet();
			break;
		case TypeReward._Vip:
			SaveGame._this.dataSaveDetail.currentCoin += _valueVipCoin;
			SaveGame._this.dataSaveDetail._star += _valueVipStar;
			break;
		case TypeReward._BigCoin:
			SaveGame._this.dataSaveDetail.currentCoin += _valueReward * 100f;
			break;
		}
		switch (_typeOpenChest)
		{
		case HudController.TypeOpenChest._Chest_In_Game:
			break;
		case HudController.TypeOpenChest._Daily_Quest:
			HudController.Instance._dailyQuest.OnGetRewardComplete();
			break;
		case HudController.TypeOpenChest._Free_Gift:
			// Free gifts move on to the next collect step and refresh the free-gift panel when it
			// is open.
			SaveGame._this.dataSaveDetail._freeGift.SetNextCollect(false);
			if (HudController.Instance._hudFreeGift != null)
			{
				HudController.Instance._hudFreeGift.ConfigValue();
			}
			break;
		case HudController.TypeOpenChest._Character_LikeFB:
			SaveGame._this.dataSaveDetail._stateLikeFB = 2;
			break;
		case HudController.TypeOpenChest._Buy_Shop:
			break;
		case HudController.TypeOpenChest._Character_LoginFB:
			SaveGame._this.dataSaveDetail._stateRewardLogin = 2;
			break;
		case HudController.TypeOpenChest._Daily_Reward:
			AddValueDailyReward();
			break;
		case HudController.TypeOpenChest._Vip:
			// Each VIP claim advances _dayVip and schedules the next one until it reaches
			// vip_max_day; the claim made at that point marks the VIP reward complete and plays
			// the VIP panel out instead.
			if (SaveGame._this.dataSaveDetail._dailyReward._dayVip >= GameDesignParam.Instance.vip_max_day)
			{
				SaveGame._this.dataSaveDetail._dailyReward._stateVip14 = SaveGame.DailyReward.State._COMPLETE;
				HudController.Instance._vip14.PlayOut();
			}
			else
			{
				SaveGame._this.dataSaveDetail._dailyReward._dayVip++;
				SaveGame._this.dataSaveDetail._dailyReward.SetNextTimeVip14();
				GameManagerConrol.Instance.StartUpdateVip14();
				HudController.Instance._vip14.Config();
			}
			break;
		}
		SaveGame._this.dataSaveDetail.ActionPlay++;
	}

	/// <summary>
	/// Restores the screens around the popup once the last chest is done. It closes or refreshes
	/// the panel that opened it, then either selects the newly unlocked character for play or takes
	/// the mode's normal exit, may run the rating check, clears HudController's opening mode and
	/// fades the screen overlay back in.
	/// </summary>
	private void SetEndEffect(bool noReward)
	{
		switch (_typeOpenChest)
		{
		case HudController.TypeOpenChest._Character_LikeFB:
			HudController.Instance._hudLikeFB.OutHud();
			break;
		case HudController.TypeOpenChest._Vip:
			if (HudController.Instance._hudDailyInfo != null)
			{
				if (HudController.Instance.HasScreen(HudController.ScreenStatus._VIEW_DAILY_REWARD))
				{
					HudController.Instance.RemoveLastScreen();
				}
				
				UnityEngine.Object.Destroy(HudController.Instance._hudDailyInfo.gameObject);
				HudController.Instance._hudDailyInfo = null;
			}
			break;
		case HudController.TypeOpenChest._Daily_Reward:
			if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._COMPLETE && _typeReward != TypeReward._UnlockChar && _typeReward != TypeReward._UnlockPet)
			{
				HudController.Instance._hudDailyRewardCollect.OutHud();
			}

			if (HudController.Instance._hudDailyInfo != null)
			{
				if (HudController.Instance.HasScreen(HudController.ScreenStatus._VIEW_DAILY_REWARD))
				{
					HudController.Instance.RemoveLastScreen();
				}

				UnityEngine.Object.Destroy(HudController.Instance._hudDailyInfo.gameObject);
				HudController.Instance._hudDailyInfo = null;

                if(HudController.Instance._currentTypeAppear == HudController.TypeAppear.Claim_Reaward)
                {
                    HudController.Instance.SetDoneAppear();
                }
			}
			break;
		case HudController.TypeOpenChest._Chest_In_Game:
			// Counting the chest here makes the next in-game chest of the day use the next table
			// in GetChestInGameReward.
			SaveGame._this.dataSaveDetail._chestCollectInDay++;
			SaveGame._this.dataSaveDetail._numRunCollectChest = 0;
			break;
        case HudController.TypeOpenChest._Free_Gift:
            if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.DONE && HudController.Instance._hudFreeGift != null)
			{
				UnityEngine.Object.Destroy(HudController.Instance._hudFreeGift.gameObject);
				HudController.Instance._hudFreeGift = null;
			}
			break;
		}
		bool flag = false;
		if (HudController.Instance._characterPlayNow)
		{
			// Play-now makes _indexChar with skin _indexSkin the current character; from a daily
			// quest a pending relic unlock re-enters Init in relic mode instead of finishing.
			HudController.Instance._charTelePort = _indexChar;
			SaveGame._this.SetCharacterChoosing(_indexChar, _indexSkin);
			switch (_typeOpenChest)
			{
			case HudController.TypeOpenChest._Character_LikeFB:
			case HudController.TypeOpenChest._Character_LoginFB:
			case HudController.TypeOpenChest._Daily_Reward:
				CameraControl._this.DisableBlurCamera();
				HudController.Instance.StartCoroutine(HudController.Instance.WaiteEffectTelePort());
				break;
			case HudController.TypeOpenChest._Daily_Quest:
				if (HudManager._this.CheckHaveUnlockRelic())
				{
					Init(HudController.TypeOpenChest._Relic_Unlock);
				}
				else
				{
					flag = true;
				}
				break;
			case HudController.TypeOpenChest._Special_Event:
				HudManager._this.SetEndGame();
				break;
			case HudController.TypeOpenChest._Relic_Unlock:
				flag = true;
				break;
			}
		}
		else
		{
			switch (_typeOpenChest)
			{
			case HudController.TypeOpenChest._Daily_Quest:
			case HudController.TypeOpenChest._Relic_Unlock:
			case HudController.TypeOpenChest._Chest_In_Game:
				flag = true;
				break;
			case HudController.TypeOpenChest._Special_Event:
                case HudController.TypeOpenChest._Big_coin:
                    HudManager._this.SetEndGame();
				break;
			case HudController.TypeOpenChest._Free_Gift:
				// Free-gift exits show the Dialog_Ask_Notify appearance while isShowAskNotify is
				// false.
				if (!SaveGame._this.dataSaveDetail.isShowAskNotify)
				{
					HudController.Instance.ShowAppear(HudController.TypeAppear.Dialog_Ask_Notify, true);
				}
				break;
			case HudController.TypeOpenChest._Character_LoginFB:
				if (SaveGame._this.dataSaveDetail._stateConvertTrophy == 1)
				{
					DialogInterface.BoxConfig boxconfig = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0f, 0f, 0f, StaticFunction.GetValueColor(50)));
					HudController.Instance.InitDialog(Dialog.TypeDialog.Convert_Trophies, "NO MORE TROPHIES!", "We've converted your trophies to stars\nYou will enjoy it!", boxconfig, null, false, true, "NO", "OK");
				}
				break;
			}
			if (_typeOpenChest != HudController.TypeOpenChest._Daily_Reward)
			{
				if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU || !HudController.Instance._isPlayGame)
				{
					CameraControl._this.DisableBlurCamera();
					HudController.Instance.SetIn_Exit_Game();
				}
			}
		}
		// The rating check runs at most once, guarded by hadCheckShowRatingDialog, and only after
		// the modes that set flag.
		if (flag && !HudManager._this.hadCheckShowRatingDialog)
		{
			HudManager._this.hadCheckShowRatingDialog = true;
			HudManager._this.CheckShowRatingDialog();
		}
		// These three modes leave HudController's opening mode set.
		if (_typeOpenChest != HudController.TypeOpenChest._Daily_Reward && _typeOpenChest != HudController.TypeOpenChest._Character_LikeFB && _typeOpenChest != HudController.TypeOpenChest._Character_LoginFB)
		{
			HudController.Instance._typeOpenChest = HudController.TypeOpenChest._None;
		}
		MainTopHud.Instance.UpdateCoin();
		// setUseEstimatedTime makes this fade run on real time, so it completes even when the
		// game's time scale is zero.
		LeanTween.alphaCanvas(HudController.Instance._opacityScreen, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
		if (_typeOpenChest == HudController.TypeOpenChest._Daily_Reward)
		{
			CameraControl._this.DisableBlurCamera();
			HudController.Instance.SetIn_Exit_Game();
		}
	}

	/// <summary>
	/// Fades the chest light from _val to full over 0.5 s; each step also keeps the main character
	/// light off.
	/// </summary>
	private void StartLight()
	{
		_light.enabled = true;
		_light.intensity = _val;
		LeanTween.value(gameObject, _val, 1f, 0.5f).setOnUpdate(delegate (float val)
		{
			_val = val;
			_light.intensity = _val;
			MainCharacter._this.MainLight.enabled = false;
		});
	}

	/// <summary>
	/// Tweens the chest light intensity toward 0 over 0.5 s; each step turns the main character
	/// light back on and disables the chest light.
	/// </summary>
	private void OffLight()
	{
		LeanTween.value(gameObject, _val, 0f, 0.5f).setOnUpdate(delegate (float val)
		{
			_val = val;
			_light.intensity = _val;
			MainCharacter._this.MainLight.enabled = true;
			_light.enabled = false;
		});
	}

	/// <summary>
	/// Ends the daily-reward track on its last row: with a sheet of 30 rows, day 29 or later marks
	/// it complete. Otherwise it schedules the next reset, restarts the daily-reward update and
	/// refreshes the collect panel.
	/// </summary>
	private void AddValueDailyReward()
	{
		GameDesign.FileSkyDance_30DayReward.SheetDay.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_30DayReward._SheetDay._propertyDetail[SaveGame._this.dataSaveDetail._dailyReward._day];
		if (SaveGame._this.dataSaveDetail._dailyReward._day >= GameDesign.Instance._FileSkyDance_30DayReward._SheetDay.totalData - 1)
		{
			SaveGame._this.dataSaveDetail._dailyReward._state = SaveGame.DailyReward.State._COMPLETE;
		}
		else
		{
			SaveGame._this.dataSaveDetail._dailyReward.SetNextTimeReset();
			GameManagerConrol.Instance.StartUpdateDailyReward();
			HudController.Instance._hudDailyRewardCollect.ConfigValue();
		}
	}

	/// <summary>
	/// Builds the landing positions for the big-coin effect from one of seven prepared layouts:
	/// counts 2 to 7 pick the matching layout and every other count, including 0, uses _1_coin. The
	/// layout's child image positions are added in reverse child order and handed to the effect.
	/// The list is cleared only when it holds more than one entry.
	/// </summary>
	private void SetPostBigCoin(int num)
	{
		if (_listPost == null)
		{
			_listPost = new System.Collections.Generic.List<Vector3>();
		}
		if (_listPost.Count > 1)
		{
			_listPost.Clear();
		}
		RectTransform btcoin = _1_coin;
		switch (num)
		{
		case 2:
			btcoin = _2_coin;
			break;
		case 3:
			btcoin = _3_coin;
			break;
		case 4:
			btcoin = _4_coin;
			break;
		case 5:
			btcoin = _5_coin;
			break;
		case 6:
			btcoin = _6_coin;
			break;
		case 7:
			btcoin = _7_coin;
			break;
		}
		Image[] componentsInChildren = btcoin.GetComponentsInChildren<Image>();
		for (int num2 = componentsInChildren.Length - 1; num2 >= 0; num2--)
		{
			_listPost.Add(componentsInChildren[num2].transform.position);
		}
		_effectFlying.Init(EffectFlyingCoin.TypeObject._bigCoin, _listPost);
	}

	/// <summary>
	/// Opening mode set by Init; it chooses the intro, the reward getter, the double-offer rules,
	/// the bookkeeping in AddReward and the exit in SetEndEffect.
	/// </summary>
	private HudController.TypeOpenChest _typeOpenChest;

	/// <summary>
	/// Special-event tier 0, 1 or 2 set by DafultValue; it indexes the parameter sheet row and
	/// picks the reward sheet in GetRewardSpecial.
	/// </summary>
	private int _modeEvent;

    public LeanTweenType typeEffect;

	public float timePlay;

	/// <summary>
	/// Delay in seconds between the open tap and the chest's open animation.
	/// </summary>
	public float timePlayOpen;

	/// <summary>
	/// Row picked by RewardDesign for the current reward, -1 when none.
	/// </summary>
	private int _indexReward;

	/// <summary>
	/// Character or pet index of the current reward, -1 when the reward is neither; SetEndEffect
	/// also reads it for play-now selection.
	/// </summary>
	private int _indexChar;

	private int _indexSkin;

	/// <summary>
	/// Big-coin layouts for 1 to 7 coins, chosen by SetPostBigCoin; their child images mark where
	/// the coins land.
	/// </summary>
	public RectTransform _1_coin;

	public RectTransform _2_coin;

	public RectTransform _3_coin;

	public RectTransform _4_coin;

	public RectTransform _5_coin;

	public RectTransform _6_coin;

	public RectTransform _7_coin;

	/// <summary>
	/// World positions filled by SetPostBigCoin and passed to the flying effect.
	/// </summary>
	public System.Collections.Generic.List<Vector3> _listPost;
}
