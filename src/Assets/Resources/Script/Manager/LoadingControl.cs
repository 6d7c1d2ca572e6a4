/*
 * Runs the startup loading screen, which survives scene loads. InitLoading picks a random
 * background and logo layout, AddStatePercent feeds progress, and Update moves the bar toward it
 * one percent per frame. At 100 the screen hands its background and version text to GDPRControl,
 * moves both logos under it and fades itself out; OutLoading then opens at most one startup
 * dialog. A _percentLoading of 101 marks that the hand-off is done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Pine.Util;

public class LoadingControl : MonoBehaviour
{
    public static LoadingControl Instance;

    public RectTransform _loadingLogo;
    public bool _loadingComplete;

    public RectTransform _rectProcess;
    public Image _imgScreen;
    public Image _imgProcess;
    public Image _leftLogo;
    public Image _rightLogo;

    /// <summary>
    /// Fetched in InitLoading, so that must run before OutLoading fades it.
    /// </summary>
    CanvasGroup _canvasGroup;
    int _percentLoading;
    int _percentTarget;
    bool _isUpdatePercent;

    public RectTransform _tipBox;
    public Text _strTip;
    public Text _txtVersion;
    public Text _percentText;

    public Sprite _logo;
    public Sprite _logoParkour;
    public Sprite _logoFalling;
    public Sprite[] _spriteScreen;

    [Header("Pos Tip")]
    public ConfigLogo[] _listLogo;

    [System.Serializable]
    public class ConfigLogo
    {
        public LogoTrans _left;
        public LogoTrans _right;
        public Vector2 _posTip;
    }

    [System.Serializable]
    public struct LogoTrans
    {
        public Vector2 _pos;
        public Vector2 _size;
        public bool _isWeldenex;
    }

    void Awake ()
    {
        // Keeps only the first instance alive across scenes; later copies destroy themselves.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad (gameObject);
        }
        else
        {
            Destroy (gameObject);
        }
    }

    void Update ()
    {
        // 101 is past the end, so this block runs until the hand-off at 100 and never again.
        if (_percentLoading < 101)
        {
            if (_isUpdatePercent)
            {
                // Steps one percent per frame and clamps to the target; e.g. at 57 with target 60
                // it takes three frames, then stops animating.
                _percentLoading++;
                if (_percentLoading >= _percentTarget)
                {
                    _percentLoading = _percentTarget;
                    _isUpdatePercent = false;
                }
            }

            _imgProcess.fillAmount = ((float)_percentLoading / 100f);

            // Reached either by the animation or by a direct jump from AddStatePercent with update
            // false.
            if (_percentLoading == 100)
            {
                GDPRControl.instance.PlayIn (_imgScreen.sprite, _txtVersion.text);
                _leftLogo.transform.SetParent (GDPRControl.instance.transform);
                _rightLogo.transform.SetParent (GDPRControl.instance.transform);

                OutLoading ();
                _percentLoading = 101;
            }            
        }
    }

    /// <summary>
    /// With update true, the target only rises and the bar animates toward it. With update false,
    /// the bar jumps straight to target if that is higher, and any running animation stops.
    /// Example: bar 20, target 60, then AddStatePercent(50, false) leaves the bar at 50, halted
    /// until the next update-true call.
    /// </summary>
    public void AddStatePercent (int target, bool update = true)
    {
        _isUpdatePercent = update;
        if (update)
        {
            if (target > _percentTarget)
            {
                _percentTarget = target;
            }            
        }
        else
        {
            if (target > _percentLoading)
            {
                _percentLoading = target;
            }
        }
    }

    void OnGUI ()
    {
    }

    public void UpdateTip ()
    {
        _tipBox.gameObject.SetActive (true);
        // Integer Random.Range excludes the upper bound, so the index stays below the tip sheet's
        // totalData.
        int _random = Random.Range (0, GameDesign.Instance._FileSkyDance_Overall._SheetTip.totalData);
        _strTip.text = GameDesign.Instance._FileSkyDance_Overall._SheetTip._propertyDetail[_random].text;
        _tipBox.GetComponent<CanvasGroup> ().DOFade (1, 2f);
    }

    public void InitLoading ()
    {
        _loadingLogo.gameObject.SetActive (true);
        _canvasGroup = _loadingLogo.GetComponent<CanvasGroup> ();
        _loadingComplete = false;

        _imgProcess.fillAmount = 0;
        _txtVersion.text = "V." + Application.version;

        int _randomBG = Random.Range (0, _spriteScreen.Length);
        _imgScreen.sprite = _spriteScreen[_randomBG];
        _percentLoading = 0;

        var _random = _listLogo[UnityEngine.Random.Range (0, _listLogo.Length)];
        Vector2 _posLeft = _random._left._pos;
        Vector2 _posRight = _random._right._pos;
        _leftLogo.GetComponent<RectTransform> ().anchoredPosition = _posLeft;
        _rightLogo.GetComponent<RectTransform> ().anchoredPosition = _posRight;

        _leftLogo.transform.localScale = _random._left._size;
        _rightLogo.transform.localScale = _random._right._size;

        if (_random._left._isWeldenex)
        {
            _leftLogo.sprite = _logo;
        }
        else
        {
            _leftLogo.sprite = _logoParkour;
        }

        if (_random._right._isWeldenex)
        {
            _rightLogo.sprite = _logo;
        }
        else
        {
            _rightLogo.sprite = _logoParkour;
        }

        _leftLogo.SetNativeSize ();
        _rightLogo.SetNativeSize ();

        // On iPad the tip x positions -347 and 328 move 100 units toward the centre, to -247 and
        // 228. ConfigLogo is a class, so the shift is written into the _listLogo entry itself, and
        // a later pick of that entry keeps the shifted value.
        if (DeviceSpecific.Ipad ())
        {
            if (_random._posTip.x == -347)
            {
                _random._posTip.x += 100;
            }
            else if (_random._posTip.x == 328)
            {
                _random._posTip.x -= 100;
            }
        }

        _tipBox.transform.localPosition = _random._posTip;


        // iPhone X layouts override the logo x positions picked above and move the progress bar
        // and version text.
        if (DeviceSpecific.IphoneX ())
        {
            _posLeft.x = 66f;
            _posRight.x = -66f;
            _leftLogo.GetComponent<RectTransform> ().anchoredPosition = _posLeft;
            _rightLogo.GetComponent<RectTransform> ().anchoredPosition = _posRight;
            _rectProcess.anchoredPosition = new Vector2 (0, 40);
            _txtVersion.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-160, 55);
        }
    }

    public void OutLoading ()
    {
        _canvasGroup.DOFade (0, 0.3f).OnComplete (() =>
        {
            _loadingComplete = true;
            _loadingLogo.gameObject.SetActive (false);
            SaveGame._this.dataSaveDetail._showBeginning = true;
            // Only players past the tutorial get a startup popup, checked in order: daily reward,
            // trophy conversion, then login reward; the first match wins.
            if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
            {
                if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE)
                {
                    HudController.Instance.LoadDailyInfo (0f);
                }
                else if (SaveGame._this.dataSaveDetail._stateConvertTrophy == 1)
                {
                    DialogInterface.BoxConfig _boxConfig = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0, 0, 0, StaticFunction.GetValueColor(50)));
                    HudController.Instance.InitDialog (Dialog.TypeDialog.Convert_Trophies, "NO MORE TROPHIES!", "We've converted your trophies to stars\nYou will enjoy it!", _boxConfig, null, false, true, "NO", "OK");
                }
                else if (SaveGame._this.dataSaveDetail._stateRewardLogin == 1)
                {
                    HudController.Instance.LoadOpenReward (HudController.TypeOpenChest._Character_LoginFB, 0f);
                }
            }
        });
    }
}
