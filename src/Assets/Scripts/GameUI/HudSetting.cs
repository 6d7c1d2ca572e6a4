/*
 * Drives the settings panel and its scrolling credits panel. Each toggle handler flips a flag on
 * the shared SaveGame._this.dataSaveDetail, passes it to the matching sound, shadow or segment
 * system, and then calls ConfigButtonSoundMusic, which redraws every label from that save data.
 * Start fills the labels and builds the credits text. SwitchShop cross-fades between the two
 * panels with DOTween and runs PlayIntroAbout while the credits show. Quality changes go through
 * OnQualityChange, which stores targetlevel and defers ChangeQuality behind a loading overlay.
 */
using System.Collections;
using Facebook.Unity;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudSetting : BaseHUDScreen
{    
    [Header("Setting HUD")]
    public RectTransform _rectSetting;
    public RectTransform _rectAbout;
    public Text _txtMusic_ON_OFF;
    public Text _txtSound_ON_OFF;
    public Text _txtReminder_ON_OFF;
    public Text _txtTopFriend_ON_OFF;

    public Text _txtShadow_ON_OFF;
    public Text _txtGoogleSigOut;
    public Text _txtQualityLevel;
    public Text _txtShadow;
    public Text _txtAbout;
    public Text _txtDifficulty;
    public Button _btShadow;
    public Button _btSigOut;    
    public Button _btnLoginFacebook;
    public Image _logo;

    public Sprite _parkour;
    public Sprite _falling;

    public RectTransform AboutIntroMask;
    public RectTransform AboutIntro;
    public RectTransform _groupLeft;
    public RectTransform _groupRight;

    /// <summary>
    /// Handle of the running credits scroll, kept so SwitchShop can stop it before starting
    /// another. Without that, repeated About presses would stack scroll loops, each adding 40 units
    /// per second.
    /// </summary>
    Coroutine _about;
    /// <summary>
    /// Shared between OnQualityChange, which sets it, and ChangeQuality, which applies it half a
    /// second later; it is -1 until the first press.
    /// </summary>
    int targetlevel = -1;

    void Start()
    {
        this._about = null;
        ConfigButtonSoundMusic();
        ReadAbout();
        _btnLoginFacebook.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets to the settings page only when that page is hidden: it places it at the origin, fully
    /// opaque, and hides the credits page. If settings is already active, nothing changes.
    /// </summary>
    public override void InitIn()
    {    
        if (!_rectSetting.gameObject.activeSelf)
        {
            _rectSetting.gameObject.SetActive(true);
            _rectSetting.GetComponent<CanvasGroup>().alpha = 1;
            _rectSetting.anchoredPosition = new Vector2(0, 0);

            _rectAbout.gameObject.SetActive(false);
        }
    }

    public override void InitOut()
    {        
    }

    /// <summary>
    /// Builds the credits as rich text: a header, then ten sections whose headings come from
    /// _SheetPosition rows 0 to 9, so that sheet needs at least ten rows. Each heading is followed
    /// by one name per line from its own sheet, up to that sheet's totalData.
    /// </summary>
    void ReadAbout()
    {
        _logo.sprite = _parkour;
        _logo.SetNativeSize();

        string _color = "0000007E";
        StringBuilder lines = new StringBuilder();

        lines.AppendFormat("<size=20>© 2017 Weldenex</size>");
        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[0].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetProducer.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetProducer._propertyDetail[i].producer);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[1].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetDesigners.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetDesigners._propertyDetail[i].designers);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[2].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetLead_3d_Artist.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetLead_3d_Artist._propertyDetail[i].lead_3d_artist);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[3].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetArtists.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetArtists._propertyDetail[i].artists);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[4].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetProgrammers.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetProgrammers._propertyDetail[i].programmers);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[5].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetMusician.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetMusician._propertyDetail[i].musician);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[6].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetStory_Writer.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetStory_Writer._propertyDetail[i].story_writer);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[7].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetTester.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetTester._propertyDetail[i].tester);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[8].position);
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetOperator.totalData; i++)
        {
            lines.AppendFormat("\n{0}", GameDesign.Instance._FileSkyDance_About._SheetOperator._propertyDetail[i].operators);
        }

        lines.AppendFormat("\n\n<size=22><color=#{0}>{1}</color></size>", _color, GameDesign.Instance._FileSkyDance_About._SheetPosition._propertyDetail[9].position);
        // Special thanks are packed four to a line with " - " between names. k is the position
        // within the line: k == 0 starts a new line, and k == 3 ends it without a separator and
        // sets k to -1, so the increment brings it back to 0. The last name gets no trailing
        // separator. Six names A to F give "\nA - B - C - D\nE - F".
        int k = 0;
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank.totalData; i++)
        {
            if (k == 0)
            {
                if (i == GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank.totalData - 1)
                {
                    lines.AppendFormat("{0}", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
                else
                {
                    lines.AppendFormat("\n{0} - ", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
            }
            else if (k == 1)
            {
                if (i == GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank.totalData - 1)
                {
                    lines.AppendFormat("{0}", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
                else
                {
                    lines.AppendFormat("{0} - ", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
            }
            else if (k == 2)
            {
                if (i == GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank.totalData - 1)
                {
                    lines.AppendFormat("{0}", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
                else
                {
                    lines.AppendFormat("{0} - ", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                }
            }
            else if (k == 3)
            {
                lines.AppendFormat("{0}", GameDesign.Instance._FileSkyDance_About._SheetSpecial_Thank._propertyDetail[i].special_thanks_to);
                k = -1;
            }
            k++;
        }

        _txtAbout.text = lines.ToString();
    }

    /// <summary>
    /// Redraws every label from the saved settings after any change, so the labels follow the save
    /// data rather than the clicks. It also hides the login button again and shows the difficulty
    /// enum's name as text.
    /// </summary>
    void ConfigButtonSoundMusic()
    {        
        var saveDetail = SaveGame._this.dataSaveDetail;

        if (saveDetail.isSoundOn)
        {
            _txtSound_ON_OFF.text = "ON";
        }
        else
        {
            _txtSound_ON_OFF.text = "OFF";
        }
        if (saveDetail.isMusicOn)
        {
            _txtMusic_ON_OFF.text = "ON";
        }
        else
        {
            _txtMusic_ON_OFF.text = "OFF";
        }
        if (saveDetail.enabledNotify)
        {
            _txtReminder_ON_OFF.text = "ON";
        }
        else
        {
            _txtReminder_ON_OFF.text = "OFF";
        }
        if (saveDetail._isTopFriend)
        {
            _txtTopFriend_ON_OFF.text = "ON";
        }
        else
        {
            _txtTopFriend_ON_OFF.text = "OFF";
        }

        if (saveDetail._isShadow)
        {
            _txtShadow_ON_OFF.text = "ON";
        }
        else
        {
            _txtShadow_ON_OFF.text = "OFF";            
        }

        if (saveDetail._signInGoogle)
        {
            _txtGoogleSigOut.text = "SIGN OUT";
        }
        else
        {
            _txtGoogleSigOut.text = "SIGN IN";
        }

        // A value of -1 leaves the quality label untouched. The remainder maps 0, 1 and 2 to LOW,
        // MEDIUM and HIGH and wraps larger values: 4 % 3 = 1 shows MEDIUM. Other negative values
        // give a negative remainder in C#, match no branch and also leave the text as it was.
        if (saveDetail.currentQualitySetting != -1)
        {
            var level = saveDetail.currentQualitySetting;
            level = level % 3;
            if (level == 0)
            {
                _txtQualityLevel.text = "LOW";
            }
            else if (level == 1)
            {
                _txtQualityLevel.text = "MEDIUM";
            }
            else if (level == 2)
            {
                _txtQualityLevel.text = "HIGH";
            }
        }
        _btnLoginFacebook.gameObject.SetActive(false);
        _txtDifficulty.text = SaveGame._this.dataSaveDetail._typeCurrentPlay.ToString();
    }

    /// <summary>
    /// Starts the credits at the origin, waits one second, then moves them up 40 units per second.
    /// When y reaches the content height plus 50, it restarts at -(mask height + 50) and scrolls up
    /// again. With content 600 tall, the wrap comes at y &gt;= 650, about 16 s in. The loop only
    /// ends when it is stopped or its object is deactivated.
    /// </summary>
    IEnumerator PlayIntroAbout()
    {
        AboutIntro.anchoredPosition = Vector2.zero;
        yield return new WaitForSeconds(1f);

        while (true)
        {
            var currentPostion = AboutIntro.anchoredPosition;
            currentPostion.y += 40 * Time.deltaTime;

            AboutIntro.anchoredPosition = currentPostion;
            if (currentPostion.y >= AboutIntro.sizeDelta.y + 50)
            {
                // loop

                var posstart = Vector2.zero;
                posstart.y = -(AboutIntroMask.sizeDelta.y + 50);
                AboutIntro.anchoredPosition = posstart;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The click plays before the flag changes. The toggle handlers here do not call DataSave; in
    /// this class only OnDifficultyChange and ChangeQuality do.
    /// </summary>
    public void OnButtonSoundClicked()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail.isSoundOn = !SaveGame._this.dataSaveDetail.isSoundOn;
        CharacterSoundPlay._this.SetSoundStatus(SaveGame._this.dataSaveDetail.isSoundOn);
        ConfigButtonSoundMusic();
        SegmentManager._this.ConfigSoundForDecord();
    }
    public void OnButtonMusicClicked()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail.isMusicOn = !SaveGame._this.dataSaveDetail.isMusicOn;
        SoundBackGroundManager._this.SetMusicStatus(SaveGame._this.dataSaveDetail.isMusicOn);
        ConfigButtonSoundMusic();
    }

    public void OnButtonReminder()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail.enabledNotify = !SaveGame._this.dataSaveDetail.enabledNotify;
        ConfigButtonSoundMusic();
    }
    public void OnButtonTopFriend()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail._isTopFriend = !SaveGame._this.dataSaveDetail._isTopFriend;
        ConfigButtonSoundMusic();
    }
    
    public void OnButtonShadow()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail._isShadow = !SaveGame._this.dataSaveDetail._isShadow;
        MainCharacter._this.UpdateShadow(SaveGame._this.dataSaveDetail._isShadow);
        ConfigButtonSoundMusic();
    }

    /// <summary>
    /// When signed in, this signs out and clears _signInGoogle at once. Otherwise it starts a
    /// manual sign-in whose callback sets the flag and label from the result.
    /// ConfigButtonSoundMusic at the end runs right after the request, so if the callback comes
    /// later, it redraws from the old flag first.
    /// </summary>
    public void OnButtonSigOut()
    {
        if(GoogleService._this.IsAuthenticated())
        {
            GoogleService._this.SignOut();
            GoogleService._this.IsAuthenticated();
            SaveGame._this.dataSaveDetail._signInGoogle = false;
            _txtGoogleSigOut.text = "SIGN IN";
        }else{

           GoogleService._this.SignInManual((bool complete) => {
                    Debug.Log("Googplay Sign In Result:" + complete);
                    if (complete)
                    {
                        SaveGame._this.dataSaveDetail._signInGoogle = true;
                        _txtGoogleSigOut.text = "SIGN OUT";
                    }
                    else
                    {
                        _txtGoogleSigOut.text = "SIGN IN";
                        SaveGame._this.dataSaveDetail._signInGoogle = false;
                    }
            });
        }
        ConfigButtonSoundMusic();
    }
    public void OnButtonAbout()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchShop(1);
    }
    public void OnButtonBack()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchShop(0);
    }
    /// <summary>
    /// A type of 1 shows the credits; any other value shows settings. Credits slide in from -200
    /// while settings slides out to +300, or credits slide out to -300 while settings comes in from
    /// +200. PlayIn waits 0.2 s, so the outgoing tween starts first.
    /// </summary>
    public void SwitchShop(int type)
    {
        if(this._about != null){

            StopCoroutine(this._about);
        }
        if (type == 1)
        {            
            StartCoroutine(PlayIn(_rectAbout.GetComponent<RectTransform>(), _rectAbout.GetComponent<CanvasGroup>(), 1));
            StartCoroutine(PlayOut(_rectSetting.GetComponent<RectTransform>(), _rectSetting.GetComponent<CanvasGroup>(), 1));
            this._about = StartCoroutine(PlayIntroAbout());
        }
        else
        {
            StartCoroutine(PlayOut(_rectAbout.GetComponent<RectTransform>(), _rectAbout.GetComponent<CanvasGroup>(), 0));
            StartCoroutine(PlayIn(_rectSetting.GetComponent<RectTransform>(), _rectSetting.GetComponent<CanvasGroup>(), 0));
        }
    }

    /// <summary>
    /// Killing the canvas tweens first stops a PlayOut fade whose completion would otherwise
    /// deactivate the panel that is being shown. The panel then starts at alpha 0 and x = -200
    /// (direc 1) or 200 (direc 0), and eases to x 0 and alpha 1 over 0.75 s.
    /// </summary>
    IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, int direc)
    {
        yield return new WaitForSeconds(0.2f);
        canvas.DOKill();
        rect.gameObject.SetActive(true);
        canvas.alpha = 0;
        int posX = -200;
        if (direc == 0)
        {
            posX = 200;
        }
        var posNew = new Vector2(posX, rect.anchoredPosition.y);
        rect.anchoredPosition = posNew;

        rect.DOAnchorPosX(0, 0.75f).SetEase(Ease.OutQuart);
        canvas.DOFade(1, 0.75f).SetEase(Ease.OutQuad);
        
    }
    /// <summary>
    /// Waits one frame, then eases to x = 300 (direc 1) or -300 (direc 0) and alpha 0 over 0.5 s.
    /// The panel is deactivated only when the fade completes.
    /// </summary>
    IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, int direc)
    {
        int posX = 300;
        if (direc == 0)
        {
            posX = -300;
        }
        yield return null;
        {
            rect.DOAnchorPosX(posX, 0.5f).SetEase(Ease.OutQuart);
            canvas.DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => { rect.gameObject.SetActive(false); });
        }
    }

    /// <summary>
    /// The next level is the saved level + 1 wrapped to 0..2, so 2 becomes 0 and -1 becomes 0.
    /// Invoke finds ChangeQuality by its string name, so renaming that method breaks the call
    /// without a compile error. The overlay covers the 0.5 s wait.
    /// </summary>
    public void OnQualityChange()
    {
        var qualityLevelCurrent = SaveGame._this.dataSaveDetail.currentQualitySetting;
        qualityLevelCurrent = qualityLevelCurrent + 1;
        targetlevel = qualityLevelCurrent % 3;

        LoadingMini.Instance.SetInLoading(0.9f);
        Invoke("ChangeQuality", 0.5f);
    }

    /// <summary>
    /// Cycles only through unlocked difficulties, because the modulus is typeUnlock + 1. With
    /// typeUnlock at enum value 2, the play type goes 0, 1, 2, 0; with it at 0, it stays 0. The
    /// choice is saved before SegmentManager changes mode.
    /// </summary>
    public void OnDifficultyChange()
    {
        var typeCurrent = SaveGame._this.dataSaveDetail._typeCurrentPlay;        
        var typeUnlock = SaveGame._this.dataSaveDetail._typeCurrentUnlock;
        typeCurrent = typeCurrent + 1;
        typeCurrent = (SaveGame.TypeDifficult)((int)typeCurrent % ((int)(typeUnlock + 1)));
        SaveGame._this.dataSaveDetail._typeCurrentPlay = typeCurrent;

        SaveGame._this.DataSave();
        SegmentManager._this.ChangeMode();
        ConfigButtonSoundMusic();
    }

    public void OnLoginFacebookClicked()
    {
        if(!SaveGame._this.dataSaveDetail._isLoginFB){
            HudController.Instance.InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!");
        }
    }

    /// <summary>
    /// A target of 1 is raised to 2, so only 0 or 2 reach AdaptQualityLevel: from a saved 0 the
    /// press gives target 1, which is applied as 2. The overlay closes last, after the save.
    /// </summary>
    void ChangeQuality()
    {
        if (targetlevel == 1)
        {
            targetlevel = 2;
        }
        QualityManager.instance.AdaptQualityLevel(targetlevel);
        ConfigButtonSoundMusic();
        SegmentManager._this.ChangeQuality();
        SegmentManager._this.ChangeMode();
        SaveGame._this.DataSave();
        LoadingMini.Instance.SetOutLoading();
    }
}
