/*
 * Runs the main menu's bottom button bar. Clicking a tab animates the previously selected button
 * back to its small look and the clicked one to an enlarged, highlighted look, moves the
 * surrounding HUD areas in or out, and switches HudController's screen to the matching view.
 * Clicking the selected tab again deselects it and restores the menu. The run button instead opens
 * the boost dialog or starts the game, first re-clicking any open tab to close it. _currentButton
 * is BT_None when no tab is open, _oldButton feeds the slide direction, and _playingEffect
 * together with AllButtonEnableTouch blocks input for the whole animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class HudMainMenu : MonoBehaviour
{
    public static HudMainMenu Instance;
    /// <summary>
    /// The default length of five covers BT_Dancers through BT_Run; BT_None has no entry and serves
    /// only as the no-tab state.
    /// </summary>
    public MainButtonInterface[] _listButton = new MainButtonInterface[5];
    public bool _playingEffect;
    [HideInInspector]
    public TypeButton _currentButton = TypeButton.BT_None;
    public TypeButton _oldButton = TypeButton.BT_None;
    public RectTransform _notify;
    public RectTransform _notifyDancer;
    /// <summary>
    /// Slide direction for the current transition, set in ActiveFunction from the clicked type
    /// compared with _oldButton.
    /// </summary>
    public TypeMove _typeMove;
    private void Awake()
    {
        Instance = this;
        // The scene's buttons, in the order OnButtonClick(TypeButton) indexes them: each of its type.
        for (int i = 0; i < _listButton.Length; i++) _listButton[i]._type = (TypeButton)i;
    }
    private void Start()
    {
        _notifyDancer.gameObject.SetActive(false);
        _notify.gameObject.SetActive(false);
        _currentButton = TypeButton.BT_None;
        _oldButton = TypeButton.BT_None;
        _playingEffect = false;

        // On iPhone X the bar is moved and resized with fixed offsets and each button's height is
        // set to 65. On iPad each button's info is scaled to 0.9.
        if (DeviceSpecific.IphoneX())
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(66, 36);
            gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(-66, 156);
            for (int i = 0; i < _listButton.Length; i++)
            {
                Vector2 tempSize = _listButton[i].GetComponent<RectTransform>().sizeDelta;
                tempSize = new Vector2(tempSize.x, 65);
                _listButton[i].GetComponent<RectTransform>().sizeDelta = tempSize;
            }
        }
        else if (DeviceSpecific.Ipad())
        {
            for (int i = 0; i < _listButton.Length; i++)
            {
                _listButton[i]._info.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
    }

    public void OnButtonClick(MainButtonInterface bt)
    {
        if (HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            // Run is never made the selected tab; it only starts play.
            if (bt._type == TypeButton.BT_Run)
            {
                if (_currentButton == TypeButton.BT_None)
                {
                    if (HudController.Instance.ShowSubMenu())
                    {
                        CameraControl._this.EnableBlurCamera();
                        HudController.Instance._playEvent = false;
                        HudController.Instance._isRestartGame = false;
                        HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run,
                            "Select Boosts",
                            string.Empty,
                            null, null, true, true, "No", "Yes");
                    }
                    else
                        HudController.Instance.StartGameClick(true);
                }
                else
                {
                    // With a tab open, that tab is clicked again first, which starts its deselect
                    // animation. StartGameClick then gets false here, where it gets true when no
                    // tab was open.
                    OnButtonClick(_currentButton);
                    if (HudController.Instance.ShowSubMenu())
                    {
                        CameraControl._this.EnableBlurCamera();
                        HudController.Instance._playEvent = false;
                        HudController.Instance._isRestartGame = false;
                        HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run,
                            "Select Boosts",
                            string.Empty, null, null, true, true, "No", "Yes");
                    }
                    else
                        HudController.Instance.StartGameClick(false);
                }
            }
            else
            {
                // Tab clicks are dropped while this bar or the teleport effect is animating;
                // _playingEffect is cleared at the end of AcctiveButton.
                if (_playingEffect == false && EffectTeleport._this.IsEffectDoing() == false)
                {
                    CharacterSoundPlay._this.PlaySoundButton();
                    _playingEffect = true;
                    StartCoroutine(AcctiveButton(bt));
                }
            }
        }
    }
    public void OnButtonClick(TypeButton type)
    {
        OnButtonClick(_listButton[(int)type]);
    }
    IEnumerator AcctiveButton(MainButtonInterface bt)
    {
        //animl button bottom 
        HudController.Instance._btStartGame.gameObject.SetActive(false);
        // Disables every button and hides every _animBack; at the end only the selected tab's back
        // is shown again.
        AllButtonEnableTouch(false);
        LeanTweenType typeEffect = LeanTweenType.easeOutQuad;
        // Every tween here lasts 0.2 s, and the coroutine waits 0.2 + 0.75 = 0.95 s before
        // releasing input.
        float timeWaite = 0.2f;
        Color colorOff = new Color(0, 0, 0, 0.5f);
        // Saves the outgoing tab before _currentButton changes, because GetDirectionBt compares
        // against it.
        _oldButton = _currentButton;

        // Finds the previously selected tab. With BT_None nothing matches and the shrink step is
        // skipped.
        MainButtonInterface btx = null;
        for (int i = 0; i < _listButton.Length; i++)
        {
            if (_listButton[i]._type == _currentButton)
            {
                btx = _listButton[i];
                break;
            }
        }
        if (btx != null)
        {
            // Shrinks the old tab: its LayoutElement flex width goes to 1 and the component is
            // then removed. Its height goes to 62, tint to half-transparent black, font to 22,
            // icon scale to 0.75 and spacing to 5. This also runs when the same tab is clicked
            // again.
            var flexL = btx.gameObject.GetComponent<LayoutElement>();
            flexL.DOFlexibleSize(new Vector2(1, flexL.flexibleHeight), timeWaite).SetEase(Ease.OutQuad).OnComplete(() =>
               {
                   Destroy(btx.gameObject.GetComponent<LayoutElement>());
               });
            var recX = btx._contance.gameObject.GetComponent<RectTransform>();
            Vector2 sizeX = recX.sizeDelta;
            LeanTween.value(btx.gameObject, sizeX.y, 62, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
            {
                sizeX.y = val;
                recX.sizeDelta = sizeX;
                // The anchored y is kept at half the height; a height of 62, for example, gives y
                // 31.
                Vector2 pos = new Vector2(0, val / 2);
                recX.anchoredPosition = pos;
            });
            btx._contance.GetComponent<Image>().DOColor(colorOff, timeWaite).SetEase(Ease.OutQuad);
            if (btx._type != TypeButton.BT_Run)
                btx._textBt.fontSize = 22;
            if (btx._type != TypeButton.BT_Run)
            {
                float iconSize = btx._iconBt.transform.localScale.x;
                LeanTween.value(btx.gameObject, iconSize, 0.75f, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
                {
                    iconSize = val;
                    btx._iconBt.transform.localScale = new Vector2(iconSize, iconSize);
                });
            }
            HorizontalLayoutGroup _horizontal = btx.GetComponentInChildren<HorizontalLayoutGroup>();
            float spacing = _horizontal.spacing;
            LeanTween.value(btx.gameObject, spacing, 5, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
            {
                spacing = val;
                btx.GetComponentInChildren<HorizontalLayoutGroup>().spacing = spacing;
            });
        }
        // For a different tab: hide the top centre, top right and middle HUD. The top left slides
        // out only for settings and in for other tabs, and the blur turns on for any tab but run.
        if (_currentButton != bt._type)
        {
            HudController.Instance.PlayOut_TopCenter();
            HudController.Instance.PlayOut_TopRight();
            HudController.Instance.SetOutMidHud();
            if (bt._type == TypeButton.BT_Setting)
                HudController.Instance.PlayOut_TopLeft();
            else
                HudController.Instance.PlayIn_TopLeft();
            if (bt._type != TypeButton.BT_Run)
                CameraControl._this.EnableBlurCamera();
            _currentButton = bt._type;
            //anim botton click
            LayoutElement layout = bt.gameObject.AddComponent<LayoutElement>();
            layout.flexibleWidth = 1;
            LeanTween.value(bt.gameObject, layout.flexibleWidth, 1.4f, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
            {
                layout.flexibleWidth = val;
            });
            // Selected height is 86, or 62 on iPhone X.
            int barHeight = 86;
            if (DeviceSpecific.IphoneX())
            {
                barHeight = 62;
            }
            var rec = bt._contance.gameObject.GetComponent<RectTransform>();
            Vector2 size = rec.sizeDelta;
            LeanTween.value(bt.gameObject, size.y, barHeight, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
            {
                size.y = val;
                rec.sizeDelta = size;
                Vector2 pos = new Vector2(0, val / 2);
                rec.anchoredPosition = pos;
            });
            // Color is a struct, so the old tab's DOColor already holds its half-black copy before
            // colorOff is reused here for white at 0.15 alpha.
            colorOff = Color.white;
            colorOff.a = 0.15f;
            LeanTween.value(bt.gameObject, bt._contance.GetComponent<Image>().color, colorOff, timeWaite).setEase(typeEffect).setOnUpdate((Color val) =>
            {
                bt._contance.GetComponent<Image>().color = val;
            });
            if (bt._type != TypeButton.BT_Run)
            {
                // The font tweens to 35 and is truncated to int on each update; the icon tweens to
                // scale 1.
                LeanTween.value(bt.gameObject, bt._textBt.fontSize, 35 , timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
                {
                    bt._textBt.fontSize = (int)val;
                });

                float iconSize = bt._iconBt.transform.localScale.x;
                LeanTween.value(bt.gameObject, iconSize, 1, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
                {
                    iconSize = val;
                    bt._iconBt.transform.localScale = new Vector2(iconSize, iconSize);
                });
            }
            float spacing = bt.GetComponentInChildren<HorizontalLayoutGroup>().spacing;
            LeanTween.value(bt.gameObject, spacing, 15, timeWaite).setEase(typeEffect).setOnUpdate((float val) =>
            {
                spacing = val;
                bt.GetComponentInChildren<HorizontalLayoutGroup>().spacing = spacing;
            });
        }
        else
        {
            // Same tab clicked again: deselect. If _charTelePort is set, HudController runs its
            // teleport wait; otherwise all four HUD areas come back. The blur is dropped in both
            // cases.
            _currentButton = TypeButton.BT_None;
            if (_currentButton == TypeButton.BT_None && HudController.Instance._charTelePort != -1)
            {
                HudController.Instance.StartCoroutine(HudController.Instance.WaiteEffectTelePort());
            }
            else
            {
                HudController.Instance.PlayIn_TopLeft();
                HudController.Instance.PlayIn_TopCenter();
                HudController.Instance.PlayIn_TopRight();
                HudController.Instance.SetInMidHud();
            }
            CameraControl._this.DisableBlurCamera();
        }

        // ActiveFunction runs after _currentButton is updated, so on a deselect it sees BT_None.
        ActiveFunction(bt);

        yield return new WaitForSeconds(timeWaite + 0.75f);

        // After the wait, a deselect also removes the 3D model and the relic textures.
        if (_currentButton == TypeButton.BT_None)
        {
            HudCharacter3dModel._this.DestroyModel();
            RelicHudObject._this.SetOffAllTexture();
        }
        AllButtonEnableTouch(true);
        _playingEffect = false;

        bt._button.interactable = true;
    }
    void AllButtonEnableTouch(bool val)
    {
        for (var i = 0; i < _listButton.Length; i++)
        {
            _listButton[i]._button.interactable = val;
            if (val)
            {
                // On re-enable, only the selected tab's _animBack is shown.
                _listButton[i]._animBack.gameObject.SetActive(_currentButton == _listButton[i]._type);
            }
            else
            {
                _listButton[i]._animBack.gameObject.SetActive(false);
            }
        }
    }
    void ActiveFunction(MainButtonInterface bt)
    {
        // Direction compares the clicked type with _oldButton, which AcctiveButton has already
        // saved.
        _typeMove = GetDirectionBt(bt._type);
        HudController.Instance.OutHud();
        float delay = 0.25f;
        // With a tab now selected, the last screen is popped unless it is the main menu, then the
        // screen for the clicked type is set and loaded, with settings given a 0.25 s delay. On a
        // deselect only the pop happens.
        if (_currentButton != TypeButton.BT_None)
        {
            switch (bt._type)
            {
                case TypeButton.BT_Dancers:
                    if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
                    {
                        HudController.Instance.RemoveLastScreen();
                    }
                    HudController.Instance.SetScreenStatus(HudController.ScreenStatus._DANCER);
                    HudController.Instance.LoadCharacterShop(HudCharacterShop.Tag.Dancer);
                    break;
                case TypeButton.BT_Upgrade:
                    if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
                    {
                        HudController.Instance.RemoveLastScreen();
                    }
                    HudController.Instance.SetScreenStatus(HudController.ScreenStatus._UPGRADE);
                    HudController.Instance.LoadUpgrade();
                    break;
                case TypeButton.BT_Shop:
                    if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
                    {
                        HudController.Instance.RemoveLastScreen();
                    }
                    HudController.Instance.SetScreenStatus(HudController.ScreenStatus._SHOP);
                    HudController.Instance.LoadShop();
                    break;
                case TypeButton.BT_Setting:
                    if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
                    {
                        HudController.Instance.RemoveLastScreen();
                    }
                    HudController.Instance.SetScreenStatus(HudController.ScreenStatus._SETTING);
                    HudController.Instance.LoadHudSetting(delay);
                    break;
                case TypeButton.BT_None:
                    if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
                    {
                        HudController.Instance.RemoveLastScreen();
                    }
                    HudController.Instance.SetScreenStatus(HudController.ScreenStatus._MAINMENU);
                    break;
                case TypeButton.BT_Run:
                    break;
            }
        }
        else
        {
            if (HudController.Instance.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU)
            { 
                HudController.Instance.RemoveLastScreen();
            }
        }
    }
    public TypeMove GetDirectionBt(TypeButton crType)
    {
        // Compares enum values on the static Instance. Going from Dancers (0) to Shop (2) gives
        // RightToLeft; any tab after BT_None (5), or the same type, gives LeftToRight.
        if (crType > Instance._oldButton)
            return TypeMove.RightToLeft;
        return TypeMove.LeftToRight;
    }
    /// <summary>
    /// Values double as _listButton indexes; BT_None (5) lies past the five-slot default.
    /// </summary>
    public enum TypeButton
    {
        BT_Dancers = 0,
        BT_Upgrade = 1,
        BT_Shop = 2,
        BT_Setting = 3,
        BT_Run = 4,
        BT_None = 5,
    }
    public enum TypeMove
    {
        RightToLeft = 0,
        LeftToRight = 1,
    }
}
