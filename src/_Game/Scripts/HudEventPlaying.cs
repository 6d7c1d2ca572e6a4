/*
 * Shows the current week's special-event reward screen. Start calls Init, which picks the event
 * row by the saved week index and fills the name, description, 3D model and lock icon from either
 * a character or a pet. Config then lays out the free, star and timer panels for the saved
 * free-play status, and the screen fades in. OnButtonPlay uses that same status to choose a free
 * or star-paid run, then opens the boost dialog or starts the event through HudController.
 * OnButtonOut returns to the weekly event screen and fades this one out, destroying it and its
 * model. _isPlayEffect blocks both buttons during fades.
 */
using Pine.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudEventPlaying : MonoBehaviour
{
    public static HudEventPlaying Instance;
    bool _isPlayEffect = false;
    public Image _bg;
    public Text _name;
    public Text _descrip;
    public Image _statusReward;
    public Sprite _rewardlock;
    public Sprite _rewardUnlock;

    public RectTransform _rectFree;
    public RectTransform _rectStar;
    public RectTransform _rectTime;
    public RectTransform _rectPlayFree;
    public Text _strH;
    public Text _strM;
    public Text _strS;

    //iphoneX
    [Header("Iphone X")]
    public RectTransform _leftInfo;
    public RectTransform _rectButton;
    public RectTransform _rectReward;
    public Image _imgTitle;
    public Text _txtBottom;
    TimeSpan _timeCoolDown;
    // Use this for initialization
    void Start()
    {
        _isPlayEffect = false;
        Init();
        // When DeviceSpecific reports an iPhone X, fixed anchored positions and a 0.9 scale on the
        // left info replace the scene layout.
        if (DeviceSpecific.IphoneX())
        {
            _rectReward.anchoredPosition = new Vector2(-66, 50);
            _leftInfo.anchoredPosition = new Vector2(66, 55);
            _leftInfo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            _rectButton.anchoredPosition = new Vector2(0, 140);
            _txtBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 150);
            _imgTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        }
    }
    public void Config()
    {
        // Default bottom text; only the FREEE branch replaces it, and that branch reads
        // _name.text, so Init must set the name before calling Config.
        _txtBottom.text = "You can play free once every 4 hours";
        // ACTIVE and the final else give the same layout: only the free panel is visible.
        if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.ACTIVE)
        {
            _rectStar.gameObject.SetActive(false);
            _rectTime.gameObject.SetActive(false);
            _rectPlayFree.gameObject.SetActive(false);
            _rectFree.gameObject.SetActive(true);
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.FREEE)
        {
            _txtBottom.text = "Today is your last chance to unlock \"" + _name.text + "\"";
            _rectStar.gameObject.SetActive(false);
            _rectTime.gameObject.SetActive(false);
            _rectPlayFree.gameObject.SetActive(true);
            _rectFree.gameObject.SetActive(true);
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
        {
            _rectStar.gameObject.SetActive(true);
            _rectTime.gameObject.SetActive(true);
            _rectFree.gameObject.SetActive(false);
            _rectPlayFree.gameObject.SetActive(false);
            // CLOSE shows the star price and the countdown, whose texts are filled straight away
            // from GameManagerConrol's reset span.
            _timeCoolDown = SaveGame._this.dataSaveDetail._specialEvent._timeResetDay - DateTime.Now;
            UpdateTimeCoolDown(GameManagerConrol.Instance._timeResetSpecialEvent);
        }
        else
        {
            _rectStar.gameObject.SetActive(false);
            _rectTime.gameObject.SetActive(false);
            _rectPlayFree.gameObject.SetActive(false);
            _rectFree.gameObject.SetActive(true);
        }

    }
    void Init()
    {
        // The row is chosen by the saved week number.
        GameDesign.FileSkyDance_WeeklyTreasureHunt.SheetEvent_Line.PropertyDetail pro = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[SaveGame._this.dataSaveDetail._specialEvent._week];
        // A row names a character or a pet, with -1 meaning none. The character wins if both are
        // set. If both are -1, the texts and model keep their previous values, but the icon still
        // resizes and Config still runs.
        if (pro.character_id != -1)
        {
            _name.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[pro.character_id].name.ToUpper();
            _descrip.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[pro.character_id].description;
            HudCharacter3dModel._this.InitModel(pro.character_id);
            // The icon shows locked for a character whose shop state is Lock, and unlocked for any
            // other state.
            if (SaveGame._this.dataSaveDetail.listCharacterShop[pro.character_id].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
            {
                _statusReward.sprite = _rewardlock;
            }
            else
            {
                _statusReward.sprite = _rewardUnlock;
            }
        }
        else if (pro.pet_id != -1)
        {
            _name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[pro.pet_id].name.ToUpper();
            _descrip.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[pro.pet_id].desc;
            HudCharacter3dModel._this.InitPetModel(pro.pet_id);
            // For pets, state 0 counts as locked and any other value as unlocked.
            if (SaveGame._this.dataSaveDetail._listPet[pro.pet_id]._state == 0)
            {
                _statusReward.sprite = _rewardlock;
            }
            else
            {
                _statusReward.sprite = _rewardUnlock;
            }
        }
        // Resizes the image to whichever sprite was just chosen.
        _statusReward.SetNativeSize();
        Config();
        StartCoroutine(PlayIn());
    }

    IEnumerator PlayIn()
    {
        _isPlayEffect = true;
        transform.GetComponent<CanvasGroup>().alpha = 0;
        // Fades to full over 0.75 s but keeps the input lock for 1 s.
        LeanTween.alphaCanvas(transform.GetComponent<CanvasGroup>(), 1, 0.75f);
        yield return new WaitForSeconds(1);
        _isPlayEffect = false;
    }
    IEnumerator PlayOut()
    {
        _isPlayEffect = true;
        LeanTween.alphaCanvas(transform.GetComponent<CanvasGroup>(), 0, 0.65f);
        yield return new WaitForSeconds(0.65f);
        _isPlayEffect = false;
        // Destroy takes effect at the end of the frame and nothing yields after it, so the screen
        // pop and model cleanup below still run in this same step.
        if (HudController.Instance._hudEventPlaying != null)
        {
            Destroy(HudController.Instance._hudEventPlaying.gameObject);
            HudController.Instance._hudEventPlaying = null;
        }
        HudController.Instance.RemoveLastScreen();
        HudCharacter3dModel._this.DestroyModel();
        HudCharacter3dModel._this.OffLight();
    }
    bool ShowSubMenu()
    {
        // The boost dialog is offered only when at least one head start is saved.
        if (SaveGame._this.dataSaveDetail._numHeadStart > 0)
        {
            return true;
        }
        return false;
    }
    public void OnButtonPlay(int mode)
    {
        if (_isPlayEffect == false)
        {
            bool ok = false;
            // Cost by status: FREEE always plays free. ACTIVE plays free only while _numPlay is
            // below 1. CLOSE charges the star price from parameter row 0 when the balance covers
            // it. Any other status, or a failed check, leaves ok false.
            if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.FREEE)
            {
                ok = true;
                HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_FREE);
            }
            else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.ACTIVE)
            {
                if (SaveGame._this.dataSaveDetail._specialEvent._numPlay < 1)
                {
                    HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_FREE);
                    ok = true;
                }
            }
            else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
            {
                if (SaveGame._this.dataSaveDetail._star >= GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price)
                {
                    HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_STAR);
                    ok = true;
                }
            }
            if (ok == true)
            {
                //hien thi them submenu
                if (ShowSubMenu())
                {
                    CameraControl._this.EnableBlurCamera();
                    // Sets _playEvent true, where the main menu's run button sets it false, so
                    // this boost dialog is marked as opened for the event.
                    HudController.Instance._playEvent = true;
                    HudController.Instance._isRestartGame = false;
                    HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run,
                            "Select Boosts",
                            string.Empty,
                            null, null, true, true, "No", "Yes");
                }
                else
                    HudController.Instance.PlayEvent();
                          
            }
            else
            {
                // Every failed case lands here, including ACTIVE with its play used. For example,
                // with star_price 50 and 30 stars, the popup is given 50.
                HudController.Instance.PopupDialogStar(GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price);
            }
        }
    }
    public void OnButtonOut()
    {
        if (_isPlayEffect == false)
        {
            if (HudController.Instance._hudWeeklyEvent != null)
            {
                // Reactivates the weekly event object if it is inactive, before calling its
                // BackEvent.
                if (HudController.Instance._hudWeeklyEvent.gameObject.activeSelf == false)
                    HudController.Instance._hudWeeklyEvent.gameObject.SetActive(true);
                HudController.Instance._hudWeeklyEvent.BackEvent();
            }
            StartCoroutine(PlayOut());
        }
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        // Writes the timer only in CLOSE status. Hours are the component, not the total: a span of
        // 1 day 2 h 5 min shows 02 and 05, padded to two digits by D2.
        if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
        {
            _strH.text = string.Format("{0:D2}", time.Hours);
            _strM.text = string.Format("{0:D2}", time.Minutes);
            _strS.text = string.Format("{0:D2}", time.Seconds);
        }
    }

}
