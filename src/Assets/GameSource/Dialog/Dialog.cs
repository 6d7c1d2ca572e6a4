/*
 * A singleton modal dialog that reuses one box, title and Yes/No button pair for every TypeDialog
 * and swaps in a content panel per type. Callers go through InitDialog, which picks the content
 * with SetDialog, sizes the box from a BoxConfig, sets texts and buttons, then slides the box in
 * with PlayEffectOpen. Button handlers route through ActiveYes or ActiveNo, which apply the type's
 * effect to the shared save data and usually call CloseDialog. CloseDialog's out-tween ends in
 * Close, which runs per-type follow-up and pops the HUD screen stack. The fields _type, _obj,
 * _dialog and _boostType carry state between these steps, so InitDialog must run before any
 * handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using Pine.Util;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
public class Dialog : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has awoken; the last instance to
    /// awake wins.
    /// </summary>
    public static Dialog Instance;
    /// <summary>
    /// _canvas is the overlay group faded in and out; its GameObject is activated in InitDialog and
    /// deactivated in Close.
    /// </summary>
    [Header("Box Config")]
    public CanvasGroup _canvas;
    /// <summary>
    /// Slid horizontally from x -400 to 0 on open and out to x 400 on close; its size and Image
    /// color come from the BoxConfig, and the rating flow toggles its Image raycastTarget.
    /// </summary>
    public RectTransform _rectBox;
    public RectTransform _rectTitle;
    public Text _strTitle;
    /// <summary>
    /// The No button's GameObject must also carry a CanvasGroup, because InitDialog and the rating
    /// flow set and fade its alpha.
    /// </summary>
    [Header("Button No")]
    public Button _btNo;
    public Text _strButtonNo;
    public Image _spriteNo;
    /// <summary>
    /// Like the No button, the Yes button needs a CanvasGroup for the alpha resets and fades.
    /// </summary>
    [Header("Button Yes")]
    public Button _btYes;
    public Text _strButtonYes;
    public Image _spriteYes;
    /// <summary>
    /// SetDialog activates exactly one of these panels per dialog; _dialogNormal is the fallback
    /// for every type without its own branch, and _dialogDiffcult serves both Diffcult_Lock and
    /// LikeFB.
    /// </summary>
    [Header("Dialog Content")]
    public DialogNormal _dialogNormal;
    public DialogNormal _dialogDiffcult;
    public DialogChangeMode _dialogChangeMode;
    public DialogNormal _dialogLinkFB;
    public DialogNormal _dialogRate;
    public DialogNormal _dialogConvertTrpophy;
    public DialogOffer _dialogOffer;
    public DialogSellectRun _dialogSellectRun;
    public DialogShardCharacter _dialogShardCharacter;
    public DialogBoostBuyNew _dialogBoostBuyNew;
    /// <summary>
    /// The content panel chosen by SetDialog; it supplies the default box config and the
    /// description text, and is cast to its concrete type on the Change_Mode, Promotion and
    /// BoostBuyNew paths.
    /// </summary>
    DialogInterface _dialog;
    /// <summary>
    /// Single-press latch: InitDialog sets it true and the first OnButtonNo or OnButtonYes clears
    /// it, so repeated taps while the box slides out run the action only once.
    /// </summary>
    bool _pressButton;
    /// <summary>
    /// _obj holds the per-type payload: a boxed int shop index for Buy_More_Star and Buy_More_Coin,
    /// a world index for Unlock_World, a shard count for ShardCharacter, a SingleUseInterface for
    /// Single_Use and an UpgradeInterface for Upgrade_Power_Up; a payload of the wrong type throws
    /// InvalidCastException on the cast.
    /// </summary>
    [HideInInspector]
    public System.Object _obj;



    /// <summary>
    /// The value picks the content panel in SetDialog and the behaviour in ActiveYes, ActiveNo and
    /// Close; several types share the normal panel and differ only in those switches.
    /// </summary>
    public enum TypeDialog
    {
        Camera_permission,
        First_Play,
        Convert_Trophies,
        Buy_Character,
        Comfirm,
        Buy_Pet,
        Single_Use,
        Upgrade_Power_Up,
        Change_Mode,
        Diffcult_Lock,
        Login_FB,
        LikeFB,
        Ratting,
        Ask_Push_Notify,
        Buy_More_Star,
        Buy_More_Coin,
        Cloud_New_Data,
        Quit_Game,
        Promotion,
        Unlock_World,
        Sellect_Run,
        ShardCharacter,
        ConfirmBoostBuy,
        BoostBuyNew
    }
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns the dialog to a neutral state before each new type is applied: every content panel
    /// hidden, title shown and both button sprites cleared.
    /// </summary>
    void SetOffDialog()
    {
        Debug.Log("SetOffDialog");
        _dialogNormal.gameObject.SetActive(false);
        _dialogChangeMode.gameObject.SetActive(false);
        _dialogDiffcult.gameObject.SetActive(false);
        _dialogLinkFB.gameObject.SetActive(false);
        _dialogRate.gameObject.SetActive(false);
        _dialogConvertTrpophy.gameObject.SetActive(false);
        _dialogOffer.gameObject.SetActive(false);
        _dialogSellectRun.gameObject.SetActive(false);
        _dialogShardCharacter.gameObject.SetActive(false);
        _dialogBoostBuyNew.gameObject.SetActive(false);
        _rectTitle.gameObject.SetActive(true);
        _spriteNo.sprite = null;
        _spriteYes.sprite = null;

        // _btOut stays hidden until the open tween completes in PlayEffectOpen or the rating
        // thanks view appears.
        _btOut.gameObject.SetActive(false);
    }

    /// <summary>
    /// Calls SetOffDialog first so only one content panel is ever active, then enables the panel
    /// for the type and stores it in _dialog for InitDialog to read its config and description.
    /// </summary>
    void SetDialog(TypeDialog type)
    {
        Debug.Log("SetDialog");
        SetOffDialog();
        // Default font sizes; InitDialog overwrites both right after with the config's button
        // font.
        _strButtonYes.fontSize = 30;
        _strButtonNo.fontSize = 30;
        // Change_Mode sets _dialog before the cast so the cast targets the panel just enabled.
        if (type == TypeDialog.Change_Mode)
        {
            _dialogChangeMode.gameObject.SetActive(true);
            _dialog = _dialogChangeMode;
            (_dialog as DialogChangeMode).ChangeDifficult();
        }
        else if (type == TypeDialog.Diffcult_Lock || type == TypeDialog.LikeFB)
        {
            // The same panel serves two types; SetIcon receives the type to tell them apart.
            _dialogDiffcult.gameObject.SetActive(true);
            _dialog = _dialogDiffcult;
            _dialogDiffcult.SetIcon(type);
        }
        else if (type == TypeDialog.Login_FB)
        {
            _dialogLinkFB.gameObject.SetActive(true);
            _dialog = _dialogLinkFB;
            // Loads a 3D character model for this dialog; CloseDialog destroys it again unless the
            // dancer screen is in the HUD stack.
            HudCharacter3dModel._this.InitModel(HudCharacter3dModel.HudCharacter.Link_FB_Data, 0);
        }
        else if (type == TypeDialog.Ratting)
        {
            _dialogRate.gameObject.SetActive(true);
            _dialog = _dialogRate;
        }
        else if (type == TypeDialog.Convert_Trophies)
        {
            _dialogConvertTrpophy.gameObject.SetActive(true);
            // The same GetCoinConvertTroply value is later added to coins in ActiveYes; "n0"
            // formats it with group separators and no decimals, e.g. 12345 as 12,345 under an
            // invariant-style culture.
            _dialogConvertTrpophy._strText_1.text = SaveGame._this.GetCoinConvertTroply().ToString("n0");
            _dialog = _dialogConvertTrpophy;
        }
        else if (type == TypeDialog.Promotion)
        {
            _dialogOffer.gameObject.SetActive(true);
            // Reads HudController's current promotion; InitDialog later uses the same value for
            // the title.
            _dialogOffer.Init(HudController.Instance._typePromo);
            _dialog = _dialogOffer;
        }
        else if (type == TypeDialog.Sellect_Run)
        {
            _dialogSellectRun.gameObject.SetActive(true);
            _dialogSellectRun.Init();
            _dialog = _dialogSellectRun;
        }
        else if (type == TypeDialog.ShardCharacter)
        {
            _dialogShardCharacter.gameObject.SetActive(true);
            _dialog = _dialogShardCharacter;
        }
        else if (type == TypeDialog.BoostBuyNew)
        {
            _dialogBoostBuyNew.gameObject.SetActive(true);
            // _boostType is stored by an earlier ConfirmBoostBuy dialog's payload, so BoostBuyNew
            // shows whatever boost was last confirmed, or the enum default if none was.
            _dialogBoostBuyNew.Init(_boostType);
            _dialog = _dialogBoostBuyNew;
        }
        else
        {
            // Every type without its own branch, such as Comfirm, Quit_Game or Buy_Pet, lands
            // here.
            _dialogNormal.gameObject.SetActive(true);
            _dialog = _dialogNormal;
        }
    }

    public DialogInterface GetDialog()
    {
        return _dialog;
    }
    /// <summary>
    /// Read by ActiveYes, ActiveNo and Close after the dialog opens; reopening with another type
    /// overwrites it even while a close tween is still running.
    /// </summary>
    public TypeDialog _type;
    private SingleUseInterface.TypeSingleUse _boostType;
    /// <summary>
    /// Saved only for Quit_Game, which pauses time, and restored in Close.
    /// </summary>
    float lastTimeScale;
    /// <summary>
    /// Order matters: SetDialog must pick _dialog before the config and description are read, and
    /// buttons stay non-interactable until PlayEffectOpen's tween completes. The No and Yes flags
    /// are applied first, then several types override them by hiding both buttons.
    /// </summary>
    public void InitDialog(TypeDialog type, string title, string desc, DialogInterface.BoxConfig config = null, System.Object obj = null, bool No = true, bool Yes = true, string strNo = "No", string strYes = "Yes")
    {
        Debug.Log("InitDialog");
        CameraControl._this.EnableBlurCamera();
        SetDialog(type);
        // Re-arms the press latch for the new dialog.
        _pressButton = true;
        _obj = obj;
        _type = type;
        // Freezes gameplay time while the quit prompt is up; Close restores the saved scale when
        // the prompt closes without quitting.
        if (_type == TypeDialog.Quit_Game)
        {
            lastTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        _strTitle.text = title;
        // A null config falls back to the content panel's own _boxConfig.
        if (config == null)
        {
            Debug.Log("Dialog Boxconfig width: " + _dialog._boxConfig._with);
            config = _dialog._boxConfig;
        }
        Debug.Log("Boxconfig Width: " + config._with);
        // For example the BoostBuyNew config built in ActiveYes gives a 700 by 430 box.
        _rectBox.sizeDelta = new Vector2(config._with, config._height);
        _rectBox.GetComponent<Image>().color = config._color;
        _strButtonYes.fontSize = config._fontButton;
        _strButtonNo.fontSize = config._fontButton;
        // Promotion leaves the offer panel's description alone, and panels without a _strDesc
        // ignore desc entirely.
        if (_dialog._strDesc != null && type != TypeDialog.Promotion)
        {
            _dialog._strDesc.fontSize = config._fontDescrip;
            _dialog._strDesc.text = desc;
        }
        _strButtonNo.text = strNo;
        _strButtonYes.text = strYes;
        _canvas.gameObject.SetActive(true);
        // Moving the canvas to last sibling draws it above its sibling UI elements.
        _canvas.transform.SetAsLastSibling();
        // Both buttons start disabled and hidden; the flags below re-show them, but
        // interactability returns only in the open tween's OnComplete, so taps during the slide-in
        // are ignored.
        _btNo.interactable = false;
        _btYes.interactable = false;
        _btNo.gameObject.SetActive(false);
        _btYes.gameObject.SetActive(false);
        if (No)
        {
            _btNo.gameObject.SetActive(true);
            // Alpha is reset to 1 because ThankforRate fades the buttons to 0 and a later dialog
            // would otherwise show them invisible.
            _btNo.GetComponent<CanvasGroup>().alpha = 1;
        }

        if (Yes)
        {
            _btYes.gameObject.SetActive(true);
            _btYes.GetComponent<CanvasGroup>().alpha = 1;
        }
        // The rating dialog starts at the star stage: both buttons hidden, the box Image catches
        // raycasts, and all five stars reset to the locked sprite with _numStar 0.
        if (type == TypeDialog.Ratting)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
            _rectBox.GetComponent<Image>().raycastTarget = true;
            _numStar = 0;
            // Assumes _btClick has at least five child star images.
            for (int i = 0; i < 5; i++)
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starLock;
            }
            ChangeRattingStage(RattingState.STAR);
        }
        else if (type == TypeDialog.Promotion)
        {
            // The promotion name replaces the title passed in.
            _strTitle.text = (_dialog as DialogOffer).GetNamePromotion(HudController.Instance._typePromo);
        }
        else if (type == TypeDialog.Sellect_Run)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
        }
        else if (type == TypeDialog.BoostBuyNew)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
        }
        else if (type == TypeDialog.ConfirmBoostBuy)
        {
            // Stores the boost for the BoostBuyNew dialog that ActiveYes opens next; a null
            // payload keeps the previous value.
            if (obj != null)
            {
                _boostType = (SingleUseInterface.TypeSingleUse)obj;
            }
        }
        // A separate check, not part of the chain above, so ShardCharacter always hides both
        // buttons whatever No and Yes were.
        if (_type == TypeDialog.ShardCharacter)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
            if (obj != null) {
                // Unboxing requires obj to be a boxed int.
                int _numberOfShard = (int)obj;
                _dialogShardCharacter.InitDialog(_numberOfShard, 0);
            }
        }
        PlayEffectOpen();
    }

    /// <summary>
    /// Activates this object, places the box at x -400 fully transparent, then slides it to the
    /// centre over 0.5 s while fading it in; the outer canvas fades in faster, over 0.3 s.
    /// </summary>
    void PlayEffectOpen()
    {
        Debug.Log("PlayEffectOpen");
        gameObject.SetActive(true);
        _rectBox.anchoredPosition = new Vector2(-400, 0);
        _canvas.alpha = 0;
        _rectBox.GetComponent<CanvasGroup>().alpha = 0;
        _rectBox.DOAnchorPos(new Vector2(0, 0), 0.5f).OnComplete(() =>
        {
            _btNo.interactable = true;
            _btYes.interactable = true;
            _btOut.gameObject.SetActive(true);
        });
        _rectBox.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        _canvas.DOFade(1, 0.3f);
        // Fades the HUD overlays behind the dialog to 0; CloseDialog fades them back to 1.
        HudController.Instance._fadeInOut.DOFade(0, 0.5f);
        HudManager._this._fadeInOut.DOFade(0, 0.5f);
        HudController.Instance._opacityScreen.DOFade(0, 0.5f);
        // Disables the controls under both HUD fade groups while the dialog is up; Close restores
        // them.
        HudController.Instance._fadeInOut.interactable = false;
        HudManager._this._fadeInOut.interactable = false;
    }


    /// <summary>
    /// Called by name through Invoke from CloseDialog, so renaming it breaks that call silently.
    /// </summary>
    private void TurnOnDancerSwipe()
    {
        HudDancer.Instance.canSwipe = true;
    }


    /// <summary>
    /// Starts the close animation; the per-type follow-up in Close waits until the 0.3 s slide to x
    /// 400 completes. Yes is only forwarded to Close: in this class it is true from
    /// BuyMoreCoin_Star and OnButtonRun, while ActiveYes, ActiveNo, BuyOffer and BuyShardCharacter
    /// pass false.
    /// </summary>
    public void CloseDialog(bool Yes)
    {
        Debug.Log("CloseDialog");
        // Login_FB returns to the settings screen when a settings HUD exists.
        if (_type == TypeDialog.Login_FB)
        {
            if (HudController.Instance._hudSetting != null)
            {
                HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
            }
        }
        // Outside the dancer screen the 3D preview model is torn down; on the dancer screen it is
        // kept and swiping is re-enabled one second later.
        if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
        {
            HudCharacter3dModel._this.OffLight();
            HudCharacter3dModel._this.DestroyModel();
        }
        else
        {
            this.Invoke("TurnOnDancerSwipe", 1f);
        }
        // Close runs from the tween's OnComplete, so _type must still hold this dialog's type at
        // that moment.
        _rectBox.DOAnchorPos(new Vector2(400, 0), 0.3f).OnComplete(() =>
        {
            Close(Yes);
        });
        // The box and HUD fades run 0.4 s, slightly longer than the 0.3 s slide that triggers
        // Close.
        _rectBox.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
        _canvas.DOFade(0, 0.3f);
        HudController.Instance._opacityScreen.DOFade(1, 0.4f);
        HudController.Instance._fadeInOut.DOFade(1, 0.4f);
        HudManager._this._fadeInOut.DOFade(1, 0.4f);
    }
    /// <summary>
    /// Hides the canvas and this object, runs the type's follow-up, then pops the dialog screen
    /// from the HUD stack and restores HUD interactivity and shop touches.
    /// </summary>
    private void Close(bool Yes)
    {
        Debug.Log("Close");
        _canvas.gameObject.SetActive(false);
        gameObject.SetActive(false);
        switch (_type)
        {
            // Only matters during a run: Yes, reached after the purchase coroutine, revives the
            // character; No re-enables touch-to-skip.
            case TypeDialog.Buy_More_Star:
                if (HudController.Instance._isPlayGame)
                {
                    if (Yes)
                    {
                        HudManager._this.ReviveCharacter(true);
                    }
                    else
                    {
                        HudManager._this.SetCanTouchSkip(true);
                    }

                }
                break;
            // Marks the Login_FB appear step done only if this dialog was shown as that step.
            case TypeDialog.Login_FB:
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Login)
                {
                    HudController.Instance.SetDoneAppear();
                }
                break;
            // Closing the LikeFB dialog always triggers its reward load; ActiveYes closes it only
            // when there is no network.
            case TypeDialog.LikeFB:
                HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Character_LikeFB, 0f);
                break;
            // The quest check runs once per flag; the flag stays set so later rating closes skip
            // it.
            case TypeDialog.Ratting:
                if (!HudManager._this.hadCheckCompleteQuest)
                {
                    HudManager._this.hadCheckCompleteQuest = true;
                    HudManager._this.CheckCompleteQuest();
                }
                break;
            // Clears blur only when shown as the unlock-mode appear step; other Comfirm dialogs
            // keep the blur.
            case TypeDialog.Comfirm:
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Unlock_Mode)
                {
                    HudController.Instance.SetDoneAppear();
                    CameraControl._this.DisableBlurCamera();
                }
                break;
            // Reached when the player declines quitting; Yes calls Application.Quit instead.
            case TypeDialog.Quit_Game:
                Time.timeScale = lastTimeScale;
                if(!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }
                break;
            // On the dancer or shop screen the promo list refreshes if it is active; elsewhere,
            // outside a run, the blur is cleared and the HUD moves to its exit-game state.
            case TypeDialog.Promotion:
                if (HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER) || HudController.Instance.HasScreen(HudController.ScreenStatus._SHOP))
                {
                    if (HudPromos.Instance != null && HudPromos.Instance.gameObject.activeSelf)
                    {
                        HudPromos.Instance.Init();
                    }
                }
                else
                {
                    if (!HudController.Instance._isPlayGame)
                    {
                        CameraControl._this.DisableBlurCamera();
                        HudController.Instance.SetIn_Exit_Game();
                    }
                }

                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Promotion)
                {
                    HudController.Instance.SetDoneAppear();
                }
                break;
            // Reached when the confirm dialog is declined; a Yes reopens the dialog as BoostBuyNew
            // instead of closing.
            case TypeDialog.ConfirmBoostBuy:
                HudController.Instance.SetDoneAppear();
                CameraControl._this.DisableBlurCamera();
                break;
            // Yes starts play: a restart, a normal start or an event run, after resetting the
            // chest timer; No turns boosts off and leaves the play screen for the main menu. Blur
            // is cleared either way.
            case TypeDialog.Sellect_Run:
                if (Yes)
                {
                    TrophyManager._this.RestChestTimer();
                    if (HudController.Instance._isRestartGame)
                    {
                        HudManager._this.OnButtonRestartNow();
                    }
                    else if (!HudController.Instance._playEvent)
                    {
                        HudController.Instance.StartGameClick(true);
                    }
                    else
                    {
                        HudController.Instance.PlayEvent();
                    }
                }
                else
                {
                    HudController.Instance.SetOffBoost();
                    if (HudController.Instance.HasScreen(HudController.ScreenStatus._PLAYGAME))
                    {
                        HudManager._this.OnButtonTapToMainMenu();
                    }
                }
                CameraControl._this.DisableBlurCamera();
                break;
            case TypeDialog.BoostBuyNew:
                CameraControl._this.DisableBlurCamera();
                break;
            case TypeDialog.Ask_Push_Notify:
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Ask_Notify)
                {
                    HudController.Instance.SetDoneAppear();
                }
                if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }
                break;
            case TypeDialog.Convert_Trophies:
                if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }
                break;
            default:
                break;
        }

        // Pops the dialog entry only when one is on the HUD stack.
        if (HudController.Instance.HasScreen(HudController.ScreenStatus._DIALOG))
        {
            HudController.Instance.RemoveLastScreen();
        }
        HudController.Instance._fadeInOut.interactable = true;
        HudManager._this._fadeInOut.interactable = true;
        HudController.Instance._canTouchShop = true;
    }



	/// <summary>
	/// Goes straight to ActiveYes without checking or clearing _pressButton.
	/// </summary>
	public void OnButtonLinkFB()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        ActiveYes();
    }
    public void OnButtonNo()
    {
        // The first press wins; the latch stays cleared until the next InitDialog.
        if (_pressButton)
        {
            _pressButton = false;
            CharacterSoundPlay._this.PlaySoundButton();
            ActiveNo();
        }
    }
    public void OnButtonYes()
    {
        if (_pressButton)
        {
            _pressButton = false;
            CharacterSoundPlay._this.PlaySoundButton();
            ActiveYes();
        }
    }

    /// <summary>
    /// Applies the Yes effect for the current type; active decides whether to close now. Types that
    /// set it false either close themselves later, such as the purchase coroutines, or keep the box
    /// open for a following view.
    /// </summary>
    void ActiveYes()
    {
        bool active = true;
        switch (_type)
        {
            case TypeDialog.First_Play:
                // Marks the beginning intro as already shown.
                SaveGame._this.dataSaveDetail._showBeginning = false;
                break;
            case TypeDialog.Buy_Character:
                BuyCharacter();
                break;
            case TypeDialog.Buy_Pet:
                UnlockPet();
                break;
            case TypeDialog.Comfirm:
                break;
            case TypeDialog.Buy_More_Star:
                // The coroutine closes the dialog itself with CloseDialog(true) once loading ends.
                StartCoroutine(BuyMoreCoin_Star());
                active = false;
                break;
            case TypeDialog.Buy_More_Coin:
                StartCoroutine(BuyMoreCoin_Star());
                active = false;
                break;
            case TypeDialog.Unlock_World:
                UnlockWorld();
                break;
            case TypeDialog.Single_Use:
                SingleUse();
                break;
            case TypeDialog.Upgrade_Power_Up:
                UpgradePowerUp();
                break;
            case TypeDialog.Change_Mode:
                break;
            case TypeDialog.Login_FB:
                // Login only starts when the save says the player is not logged in; the dialog
                // closes in both cases.
                if (!SaveGame._this.dataSaveDetail._isLoginFB)
                {
                    SocialController.Instance.stateLogin = 1;
                    HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
                    SocialController.Instance.StartCoroutine(SocialController.Instance.ProcessLoginFBInGame());
                }

                break;
            case TypeDialog.LikeFB:
                // With network the page opens, the like state becomes 1 and the dialog stays open;
                // offline it just closes, which triggers the LikeFB reward in Close.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Application.OpenURL("https://fanpage.example/game");
                    HudController.Instance._varLike._state = 1;
                    active = false;
                }
                break;
            case TypeDialog.ShardCharacter:
                break;
            case TypeDialog.Ratting:

                // _numStar is zero-based, so _numStar + 1 is the 1 to 5 star rating; the dialog
                // stays open on the thanks view.
                active = false;
                Firebase_Analytics.Analytics_game_ratingit(_numStar + 1);
                var DataSaveDetail = SaveGame._this.dataSaveDetail;
                // One to three stars send the typed review text; four or five send an empty review
                // and open the store page.
                if (_numStar + 1 <= 3)
                {
                    RattingAnalytics.instance.SendRattingAnalytics(DataSaveDetail._Auth_ID, DataSaveDetail._FB_ID, (_numStar + 1).ToString(), _inputReview.text.ToString().Trim());
                    SaveGame._this.dataSaveDetail.RatingState = 1;
                    ThankforRate();
                }
                else
                {
                    RattingAnalytics.instance.SendRattingAnalytics(DataSaveDetail._Auth_ID, DataSaveDetail._FB_ID, (_numStar + 1).ToString(), string.Empty);
                    StringBuilder url = new StringBuilder();
                    url.AppendFormat("market://details?id={0}", Application.identifier);
                    Application.OpenURL(url.ToString());
                    ThankforRate();
                    HudController.Instance._varLike._state = 1;
                }
                break;
            case TypeDialog.Ask_Push_Notify:
                HudController.Instance.AskPushNotification();
                break;
            case TypeDialog.Convert_Trophies:
                // State 2 records that the conversion was taken; the coins added equal the value
                // displayed by SetDialog.
                SaveGame._this.dataSaveDetail._stateConvertTrophy = 2;
                SaveGame._this.dataSaveDetail.currentCoin = SaveGame._this.dataSaveDetail.currentCoin + SaveGame._this.GetCoinConvertTroply();
                MainTopHud.Instance.UpdateCoin();
                break;
            case TypeDialog.Cloud_New_Data:
                // Marks the save as using local data before reloading.
                SaveGame._this.dataSaveDetail._dataCloudStatus = SaveGame.enumDataCloudStatus.LocalData;
                HudManager._this.ReloadFormIClound();

                break;
            case TypeDialog.Quit_Game:
                Application.Quit();
                break;
            case TypeDialog.ConfirmBoostBuy:
                Debug.Log("Confirm boost buy YES");
                // Builds a 700 by 430 box with fonts 28 and 25 and a black background whose alpha
                // comes from GetValueColor(50).
                var config = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0,0,0, StaticFunction.GetValueColor(50)));
                // Opens BoostBuyNew through HudController, which uses the _boostType stored when
                // this confirm dialog opened; this dialog is not closed here.
                HudController.Instance.InitDialog(TypeDialog.BoostBuyNew, "Buy Boosts", string.Empty, config);
                active = false;
                break;
            case TypeDialog.Promotion:
                // Logs the offer as accepted before the purchase coroutine, which closes the
                // dialog itself.
                Firebase_Analytics.Analytics_Promotion_Performance(((_dialog as DialogOffer)._typePromo), "OK");
                StartCoroutine(BuyOffer());
                active = false;
                break;
            default:
                break;
        }

        if (active)
        {
            CloseDialog(false);
        }
    }

    /// <summary>
    /// Shows mini loading, waits for it, then buys the store ID at the _obj index of the IAP sheet.
    /// Success records the product ID and sets _addBuyIAP for HudController to handle; failure ends
    /// loading.
    /// </summary>
    IEnumerator BuyMoreCoin_Star()
    {
        LoadingMini.Instance.SetInLoading(1);
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }
        // Requires _obj to be a boxed int row index into the IAP sheet.
        int index = (int)_obj;
        string productId = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[index].Store_ID;
        Pine.Unity.IAPPurchasing._this.BuyProductID(productId, (suscess) => {
            HudController.Instance._ProductID = productId;
            HudController.Instance._addBuyIAP = true;
        }, (suscess, reason) => {
            LoadingMini.Instance.SetOutLoading();
        });
        // This wait ends once something clears loading; within this method only the failure
        // callback does.
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }
        // Passes Yes true, so a Buy_More_Star dialog during a run revives the character in Close.
        CloseDialog(true);
    }

    /// <summary>
    /// Buys the offer shown in the offer panel, waits for the store callback and the loading
    /// overlay, grants rewards on success, then closes the dialog whatever the outcome.
    /// </summary>
    IEnumerator BuyOffer()
    {
        LoadingMini.Instance.SetInLoading(1);
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }
        PromotionConfig.Promotion type = (_dialog as DialogOffer)._typePromo;
        var des = PromotionConfig.Instance._promotionDetail[(int)type];
        // 0 while the purchase is pending, 1 after success, 2 after failure; both callbacks also
        // end loading.
        int status = 0;
        Pine.Unity.IAPPurchasing._this.BuyProductID(des._storeID, (suscess) => {
            status = 1;
            Debug.Log("<== BuyOffer ==> Success");
            LoadingMini.Instance.SetOutLoading();
        }, (suscess, reason) => {
            Debug.Log("<== BuyOffer ==> Fail");
            LoadingMini.Instance.SetOutLoading();
            status = 2;
        });
        while (status == 0)
        {
            yield return null;
        }

        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }
        Debug.Log("<== BuyOffer ==> 11111");
        if (status == 1)
        {
            // Grants are made once for each promotion entry whose store ID matches the bought one,
            // always using the purchased type.
            for (int i = 0; i < PromotionConfig.Instance._promotionDetail.Length; i++)
            {
                PromotionConfig.PromotionDetail p = PromotionConfig.Instance._promotionDetail[i];
                if (p._storeID.Equals(des._storeID))
                {
                    RewardDesign.RewardPromo key = RewardDesign.RewardPromo.Coin;
                    // Best_Seller grants main rewards 1 to 3 and uses bonus 1 as a character index
                    // to unlock.
                    if(type == PromotionConfig.Promotion.Best_Seller)
                    {
                        int value;
                        value = RewardDesign.GetMainValueRewardPromo(type, 1, out key);
                        AddValue(key, value);
                        value = RewardDesign.GetMainValueRewardPromo(type, 2, out key);
                        AddValue(key, value);
                        value = RewardDesign.GetMainValueRewardPromo(type, 3, out key);
                        AddValue(key, value);

                        value = RewardDesign.GetBonusValueRewardPromo(type, 1, out key);
                        SaveGame._this.SetUnlockCharacter(value, 0, true);
                    }
                    else if (type == PromotionConfig.Promotion.Remove_Ads)
                    {
                        // Remove_Ads and Collector_Pack set a save flag, log revenue and mark the
                        // retention flow as bought.
                        SaveGame._this.dataSaveDetail.isPremium = true;
                        Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Remove_Ads);

                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                    else if (type == PromotionConfig.Promotion.Collector_Pack)
                    {
                        SaveGame._this.dataSaveDetail._isCollector = true;
                        Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Collector_Pack);

                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                    else if (type == PromotionConfig.Promotion.Star_Doubler)
                    {
                        // Star_Doubler and Coin_Tripler only set their save flags.
                        SaveGame._this.dataSaveDetail._isDoubleStar = true;
                    }
                    else if (type == PromotionConfig.Promotion.Coin_Tripler)
                    {
                        SaveGame._this.dataSaveDetail.isDoubleCoin = true;
                    }
                    else
                    {
                        int value;
                        // Every other offer grants main reward 1 plus the bonus at the offer
                        // panel's selected _indexBonus.
                        value = RewardDesign.GetMainValueRewardPromo(type, 1, out key);
                        AddValue(key, value);
                        value = RewardDesign.GetBonusValueRewardPromo(type, (_dialog as DialogOffer)._indexBonus, out key);
                        AddValue(key, value);
                    }
                }
            }
            // Any successful offer purchase marks the player as paying.
            SaveGame._this.dataSaveDetail.isPayingUser = true;
            Debug.Log("<== BuyOffer ==> 22222");
            // The retention flow HUD is destroyed only when it shows the promotion just bought and
            // that promotion is Collector_Pack or Remove_Ads.
            if(HudController.Instance._hudRetentionFlow != null && HudController.Instance._hudRetentionFlow._typePromo == HudController.Instance._typePromo)
            {
                if (HudController.Instance._hudRetentionFlow._typePromo == PromotionConfig.Promotion.Collector_Pack
                    || HudController.Instance._hudRetentionFlow._typePromo == PromotionConfig.Promotion.Remove_Ads)
                {
                    Destroy(HudController.Instance._hudRetentionFlow.gameObject);
                    HudController.Instance._hudRetentionFlow = null;
                }
            }
        }

        // Coin display refresh and close happen after failures too.
        MainTopHud.Instance.UpdateCoin();
        CloseDialog(false);
    }

    /// <summary>
    /// Adds a reward to the matching save counter; Coin_tripler and Star_doubler set flags and
    /// ignore value, and unlisted kinds do nothing.
    /// </summary>
    void AddValue(RewardDesign.RewardPromo type, int value)
    {
        var DataSaveDetail = SaveGame._this.dataSaveDetail;
        switch (type)
        {
            case RewardDesign.RewardPromo.Coin:
                DataSaveDetail.currentCoin += value;
                break;
            case RewardDesign.RewardPromo.Star:
                DataSaveDetail._star += value;
                break;
            case RewardDesign.RewardPromo.Slo_mo:
                DataSaveDetail._numTimeShift += value;
                break;
            case RewardDesign.RewardPromo.Coin_magnet:
                DataSaveDetail._numActiveCoin += value;
                break;
            case RewardDesign.RewardPromo.Head_start:
                DataSaveDetail._numHeadStart += value;
                break;
            case RewardDesign.RewardPromo.Score_doubler:
                DataSaveDetail._numDoubleScore += value;
                break;
            case RewardDesign.RewardPromo.Coin_tripler:
                // This kind sets the isDoubleCoin flag, the same flag the Coin_Tripler offer sets.
                DataSaveDetail.isDoubleCoin = true;
                break;
            case RewardDesign.RewardPromo.Star_doubler:
                DataSaveDetail._isDoubleStar = true;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Starts closing first, then applies the No effect; _type is still this dialog's type because
    /// the out-tween has not finished.
    /// </summary>
    void ActiveNo()
    {
        CloseDialog(false);
        switch (_type)
        {
            // Resets time scale to 1 rather than to a saved value.
            case TypeDialog.Camera_permission:
                Time.timeScale = 1;
                break;
            case TypeDialog.First_Play:
                break;
            case TypeDialog.Ask_Push_Notify:
                // Records that the notification prompt was shown and declined.
                if (!SaveGame._this.dataSaveDetail.isShowAskNotify)
                {
                    SaveGame._this.dataSaveDetail.isShowAskNotify = true;
                }
                break;
            case TypeDialog.Ratting:
                // RatingState ends at 0 on decline, 1 briefly after a low rating, and -1 once
                // ThankforRate runs.
                SaveGame._this.dataSaveDetail.RatingState = 0;
                break;
            case TypeDialog.Change_Mode:
                break;
            case TypeDialog.ConfirmBoostBuy:
                HudController.Instance.SetDoneAppear();
                CameraControl._this.DisableBlurCamera();
                break;
            case TypeDialog.Promotion:
                Firebase_Analytics.Analytics_Promotion_Performance(((_dialog as DialogOffer)._typePromo), "Cancel");
                break;
            case TypeDialog.Login_FB:
                if (HudController.Instance._hudSetting != null)
                {
                    HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Charges the shop price in stars for skins 1 to 3; any other skin value charges nothing here.
    /// Then unlocks, selects and reloads the character and returns to the dancers screen.
    /// </summary>
    void BuyCharacter()
    {
        int index = HudDancer.Instance.GetIndexCharByShop();
        int skinType = HudDancer.Instance._skinChoose;
        switch (skinType)
        {
            case 1:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(index, skinType);
                break;
            case 2:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(index, skinType);
                break;
            case 3:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(index, skinType);
                break;
            default:
                break;
        }
        // Counts one player action for every purchase path in this class.
        SaveGame._this.dataSaveDetail.ActionPlay += 1;
        MainTopHud.Instance.UpdateCoin();
        SaveGame._this.SetUnlockCharacter(index, skinType, true);
        SaveGame._this.SetCharacterChoosing(index, skinType);
        HudController.Instance._charTelePort = index;
        HudDancer.Instance.ReLoadCharacter(index, skinType);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
    }



    /// <summary>
    /// Buys numberOfShard shards of the shop's current character at the weekly price per shard, and
    /// unlocks the character once the required count is reached; only skin 0 is handled.
    /// </summary>
    public void BuyShardCharacter(int numberOfShard)
    {
        int index = HudDancer.Instance.GetIndexCharByShop();
        int currentSkin = HudDancer.Instance._skinChoose;
        bool isDoneClose = false;
        GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail character = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index];
        GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail shardCharacter = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index];
        if (currentSkin == 0)
        {
            // Example: 10 shards needed, 7 owned; buying 2 makes 9, so 2 shards are charged and
            // added and the dialog stays open.
            if (SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard + numberOfShard < shardCharacter.shard)
            {
                SaveGame._this.dataSaveDetail.currentCoin -= HudWeeklySaveOff.GetPrice(index, shardCharacter.coin_per_shard) * numberOfShard;
                SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard += numberOfShard;
                Firebase_Analytics.Analytics_spend_coin_multi_shard_character(index, numberOfShard);
            }
            else if (SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard + numberOfShard == shardCharacter.shard)
            {
                // Same example buying 3: the total hits exactly 10, so the shards are charged and
                // the character unlocks below.
                SaveGame._this.dataSaveDetail.currentCoin -= HudWeeklySaveOff.GetPrice(index, shardCharacter.coin_per_shard) * numberOfShard;
                SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard += numberOfShard;
                Firebase_Analytics.Analytics_spend_coin_multi_shard_character(index, numberOfShard);
                isDoneClose = true;
            }
            else
            {
                isDoneClose = true;
            }
        }
        if (isDoneClose)
        {
            CloseDialog(false);
            // If this character is the weekly event bonus, the event records it as bought.
            if (SaveGame._this.dataSaveDetail._weeklyEvent.GetCharBonus() == index) SaveGame._this.dataSaveDetail._weeklyEvent._bough = true;
            SaveGame._this.SetUnlockCharacter(index, currentSkin, true);
            SaveGame._this.SetCharacterChoosing(index, currentSkin);
            HudController.Instance._charTelePort = index;
            HudDancer.Instance.ReLoadCharacter(index, currentSkin);
            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
        }
        // Runs on every path, including after unlocking, so the shard panel's progress refreshes.
        SaveGame._this.dataSaveDetail.ActionPlay += 1;
        MainTopHud.Instance.UpdateCoin();
        _dialogShardCharacter.UpdateProcess(index);
    }
    /// <summary>
    /// Spends the pet's star price, selects and reloads the pet, re-creates it on the main
    /// character and refreshes the shop and avatar list.
    /// </summary>
    void UnlockPet()
    {
        SaveGame._this.dataSaveDetail.ActionPlay += 1;
        int index = HudPetShop.Instance.GetIndexPetByShop(HudPetShop.Instance._currentIndex);
        GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[index];
        SaveGame._this.dataSaveDetail._star -= pet.star;
        Firebase_Analytics.Analytics_spend_star_pet(index);
        MainTopHud.Instance.UpdateCoin();
        SaveGame._this.SetPetChoosing(index);
        HudPetShop.Instance.ReLoadPet(index, 0);
        MainCharacter._this.InitPet();
        HudPetShop.Instance.InitIn();
        HudPetShop.Instance._avatarPanel.ReloadListAVavatar();
    }

    /// <summary>
    /// Opens the chosen skill slot of the shop's current pet and reloads it on that slot; no
    /// currency is deducted here.
    /// </summary>
    void UnlockPetSkill()
    {
        int index = HudPetShop.Instance.GetIndexPetByShop(HudPetShop.Instance._currentIndex);
        GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[index];

        SaveGame._this.dataSaveDetail.ActionPlay += 1;
        SaveGame._this.dataSaveDetail._listPet[index]._slot[HudPetShop.Instance._slotChoose] = true;
        MainTopHud.Instance.UpdateCoin();
        HudPetShop.Instance.ReLoadPet(index, HudPetShop.Instance._slotChoose);
    }

    void UpgradePetSkill()
    {
    }

    /// <summary>
    /// Requires _obj to be a SingleUseInterface; the sheet row is chosen by the enum value of its
    /// type.
    /// </summary>
    void SingleUse()
    {
        if (_obj != null)
        {
            SingleUseInterface type = (SingleUseInterface)_obj;
            GameDesign.FileSkyDance_Shop.SheetSingle_Use.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)type._type];
            if (type._type == SingleUseInterface.TypeSingleUse.Timeshifft)
            {
                SaveGame._this.dataSaveDetail._numTimeShift++;
                // Each of the four kinds adds one use and subtracts the row's coin_price from the
                // star balance; other kinds only refresh the display.
                SaveGame._this.dataSaveDetail._star -= pet.coin_price;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Slo_Mo);
            }
            else if (type._type == SingleUseInterface.TypeSingleUse.CoinMagnet)
            {
                SaveGame._this.dataSaveDetail._numActiveCoin++;
                SaveGame._this.dataSaveDetail._star -= pet.coin_price;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Coin_Magnet);
            }
            else if (type._type == SingleUseInterface.TypeSingleUse.DoubleScore)
            {
                SaveGame._this.dataSaveDetail._numDoubleScore++;
                SaveGame._this.dataSaveDetail._star -= pet.coin_price;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Double_Score);
            }
            else if (type._type == SingleUseInterface.TypeSingleUse.HeadStart)
            {
                SaveGame._this.dataSaveDetail._numHeadStart++;
                SaveGame._this.dataSaveDetail._star -= pet.coin_price;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Head_Start);
            }
            MainTopHud.Instance.UpdateCoin();
            type.LoadInfo();
            SaveGame._this.dataSaveDetail.ActionPlay += 1;
        }
        
    }

    void UnlockWorld()
    {
        // Requires _obj to be a boxed int world index.
        int index = (int)_obj;
        SaveGame._this.dataSaveDetail._star -= GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[index].star;
        SaveGame._this.dataSaveDetail._listWorld[index]._unlock = true;
        Firebase_Analytics.Analytics_spend_star_world(SaveGame._this.GetWorldPlay(index));
        if (HudWorld.Instance != null)
        {
            HudWorld.Instance.LoadWorldInfo(index);
        }
        SaveGame._this.dataSaveDetail.ActionPlay += 1;
        MainTopHud.Instance.UpdateCoin();

    }

    /// <summary>
    /// Requires _obj to be an UpgradeInterface; the sheet row is picked by the target level
    /// _lvlUpgrade.
    /// </summary>
    void UpgradePowerUp()
    {
        if (_obj != null)
        {
            UpgradeInterface type = (UpgradeInterface)_obj;
            if (type._type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet)
            {
                GameDesign.FileSkyDance_Shop.SheetCoin_Magnet.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail[type._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= pet.coin_price;
                // The power-up list is indexed by the enum's integer value, and its level becomes
                // the target level.
                SaveGame._this.dataSaveDetail._listPowerUp[(int)type._type]._level = type._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Coin_Magnet);
            }
            else if (type._type == SaveGame.PowerUp.enumPowerUp.Star_Magnet)
            {
                GameDesign.FileSkyDance_Shop.SheetStar_Magnet.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[type._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= pet.coin_price;
                SaveGame._this.dataSaveDetail._listPowerUp[(int)type._type]._level = type._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Star_Magnet);
            }
            else if (type._type == SaveGame.PowerUp.enumPowerUp.Timeshift)
            {
                GameDesign.FileSkyDance_Shop.SheetTimeshift.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail[type._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= pet.coin_price;
                SaveGame._this.dataSaveDetail._listPowerUp[(int)type._type]._level = type._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Slo_Mo);
            }
            else if (type._type == SaveGame.PowerUp.enumPowerUp.Head_Start)
            {
                GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail pet = GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail[type._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= pet.coin_price;
                SaveGame._this.dataSaveDetail._listPowerUp[(int)type._type]._level = type._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Head_Start);
            }
            SaveGame._this.dataSaveDetail.ActionPlay += 1;
            MainTopHud.Instance.UpdateCoin();
            type.LoadPower();
        }
    }

    /// <summary>
    /// _rectRateStar holds the star view, _rectReview the review view, and _inputReview supplies
    /// the text sent for ratings of three stars or fewer.
    /// </summary>
    [Header("fore rating")]
    public RectTransform _rectRateStar;
    public RectTransform _rectReview;
    public RattingState _rattingState;
    public InputField _inputReview;
    /// <summary>
    /// Picks the star child nearest the pointer, lights it and every star before it, then moves on
    /// by rating.
    /// </summary>
    public void OnButtonClickStar()
    {
        _numStar = 0;
        // Compares the pointer's screen position with each child's transform position; on ties the
        // earlier child wins, since only a strictly smaller distance replaces it.
        float fMin = Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(_numStar).position);
        for (int i = 1; i < _btClick.transform.childCount; i++)
        {
            if (fMin > Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(i).position))
            {
                fMin = Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(i).position);
                _numStar = i;
            }
        }
        // Example: a tap nearest child 2 gives _numStar 2, lighting stars 0 to 2 for a 3-star
        // rating.
        for (int i = 0; i < 5; i++)
        {
            if (i <= _numStar)
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starActive;
            }
            else
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starLock;
            }
        }
        Debug.Log("Star Rate: " + (_numStar + 1));
        // Three stars or fewer open the review stage; four or five submit at once through
        // ActiveYes.
        if (_numStar + 1 <= 3)
        {
            ChangeRattingStage(RattingState.REVIEW);
        }
        else
        {
            ActiveYes();
        }
    }


    /// <summary>
    /// Switches the rating box to its thanks view: buttons disabled and faded out, then, after the
    /// star row fades, the thanks text appears and _btOut is shown.
    /// </summary>
    public void ThankforRate()
    {
        _strTitle.text = "LOVE SKY DANCER?";

        _rectBox.GetComponent<Image>().raycastTarget = false;
        // Overwrites the RatingState 1 that ActiveYes sets just before for low ratings, so both
        // branches end at -1.
        SaveGame._this.dataSaveDetail.RatingState = -1;
        _btYes.interactable = false;
        _btNo.interactable = false;
        _rectRateStar.gameObject.SetActive(true);
        _rectReview.gameObject.SetActive(false);
        // The description is shown again only after the star row's fade completes.
        _dialog._strDesc.GetComponent<CanvasGroup>().alpha = 1;
        _dialog._strDesc.gameObject.SetActive(false);

        _btYes.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        _btNo.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        _btClick.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            _dialog._strDesc.text = "Thanks for your feedback.";
            _dialog._strDesc.transform.localPosition = new Vector2(0, -30);
            _btOut.gameObject.SetActive(true);
            _btClick.gameObject.SetActive(false);
            _dialog._strDesc.gameObject.SetActive(true);
        });
    }


    /// <summary>
    /// The stored state changes immediately, even though the REVIEW view appears 0.5 s later.
    /// </summary>
    public void ChangeRattingStage(RattingState target)
    {
        switch (target)
        {
            case RattingState.NONE:
                break;
            case RattingState.STAR:
                _dialog._strDesc.transform.localPosition = new Vector2(0, 40);
                _strTitle.text = "LOVE SKY DANCER?";
                _btClick.gameObject.SetActive(true);
                _btClick.GetComponent<CanvasGroup>().alpha = 1;
                _rectRateStar.gameObject.SetActive(true);
                _rectRateStar.GetComponent<CanvasGroup>().alpha = 1;
                _rectReview.gameObject.SetActive(false);
                _btYes.gameObject.SetActive(false);
                _btNo.gameObject.SetActive(false);
                break;
            case RattingState.REVIEW:
                // Invoked by name, so OnStageReview must keep that name.
                this.Invoke("OnStageReview", 0.5f);
                break;
            case RattingState.THANKS:
                ThankforRate();
                break;
            default:
                break;
        }
        _rattingState = target;
    }

    /// <summary>
    /// Clears the review input, swaps the star view for the review view and fades in the Yes and No
    /// buttons from 0.
    /// </summary>
    void OnStageReview()
    {
        _strTitle.text = "WRITE A REVIEW";
        _inputReview.text = string.Empty;
        _rectRateStar.gameObject.SetActive(false);

        _rectReview.gameObject.SetActive(true);
        _btYes.gameObject.SetActive(true);
        _btNo.gameObject.SetActive(true);
        CanvasGroup CanvasReview = _rectReview.GetComponent<CanvasGroup>();
        CanvasGroup CanvasYes = _btYes.GetComponent<CanvasGroup>();
        CanvasGroup CanvasNo = _btNo.GetComponent<CanvasGroup>();
        // Starting all three at 0 makes the 0.5 s fades visible even if they were left at 1.
        CanvasReview.alpha = CanvasYes.alpha = CanvasNo.alpha = 0;
        CanvasReview.DOFade(1, 0.5f);
        CanvasYes.DOFade(1, 0.5f);
        CanvasNo.DOFade(1, 0.5f);
    }




    /// <summary>
    /// Closes with Yes true, which for Sellect_Run starts the run in Close.
    /// </summary>
    public void OnButtonRun()
    {
        CloseDialog(true);
    }

    /// <summary>
    /// The arrow and pointer handlers below forward button events to the shard panel.
    /// </summary>
    public void OnClickButtonArrowRight()
    {
        _dialogShardCharacter.OnClickButtonArrowRight();
    }
    public void OnClickButtonArrowLeft()
    {
        _dialogShardCharacter.OnClickButtonArrowLeft();
    }

    public void OnPointerDownArrowRight()
    {
        _dialogShardCharacter.OnPointerDownArrowRight();
    }

    public void OnPointerUpArrowRight()
    {
        _dialogShardCharacter.OnPointerUpArrowRight();
    }
    public void OnPointerDownArrowLeft()
    {
        _dialogShardCharacter.OnPointerDownArrowLeft();
    }

    public void OnPointerUpArrowLeft()
    {
        _dialogShardCharacter.OnPointerUpArrowLeft();
    }

    //Star Rating
    public Button _btClick;
    /// <summary>
    /// _btOut is shown after the open tween and on the rating thanks view.
    /// </summary>
    public Button _btOut;
    /// <summary>
    /// _btClick's five children take _starLock when reset and _starActive when selected.
    /// </summary>
    public Sprite _starLock;
    public Sprite _starActive;
    /// <summary>
    /// Zero-based index of the highest selected star, 0 to 4.
    /// </summary>
    public int _numStar;
}
