/*
 * Drives the two pre-run boost toggles, Head Start and Double Score, from the counts and toggle
 * states in SaveGame's dataSaveDetail. LoadActivePower runs first: it stores the event flag that
 * later redraws reuse, forces any toggle with no stock to state 2 with a count of 0, then redraws
 * both buttons. While stock remains, the button handlers flip a toggle between 1 and 2 and redraw
 * through the same Load methods. With no stock they blur the camera and open the buy-more dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class HudActivePower : MonoBehaviour
{
    public Button _buttonHeadStart;
    public Button _buttonDoubleScore;

    [Header ("Head Start")]
    public Image _iconHeadStart;

    public Image _stickHeadStart;
    public Text _numHeadStart;
    public Sprite _spriteHeadLock;
    public Sprite _spriteHeadActive;
    public Animator _animHint;

    [Header ("Double Score")]
    public Image _iconDoubleScore;

    public Image _stickDoubleScore;
    public Text _numDoubleScore;
    public Sprite _spriteDoubleLock;
    public Sprite _spriteDoubleActive;

    /// <summary>
    /// Set only by LoadActivePower; the handlers pass it back to the Load methods so a redraw keeps
    /// the same event mode.
    /// </summary>
    bool _playEvent;
    
    public void LoadActivePower (bool playEvent)
    {
        // Copies the restart flag, so OnButtonHeadStart respawns segments only when this load did
        // not come from a restart.
        HudController.Instance._useBoostInGame = HudController.Instance._isRestartGame;
        _playEvent = playEvent;
        // A non-zero toggle with no stock is switched to 2 and its count floored at 0; e.g. auto 1
        // with count -1 becomes auto 2, count 0.
        if(SaveGame._this.dataSaveDetail._autoDoubleScore != 0 && SaveGame._this.dataSaveDetail._numDoubleScore <= 0) {
            SaveGame._this.dataSaveDetail._numDoubleScore = 0;
            SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
        }

        if(SaveGame._this.dataSaveDetail._autoHeadStart != 0 && SaveGame._this.dataSaveDetail._numHeadStart <= 0) {
            SaveGame._this.dataSaveDetail._numHeadStart = 0;
            SaveGame._this.dataSaveDetail._autoHeadStart = 2;
        }

        LoadDoubleScore (SaveGame._this.dataSaveDetail._autoDoubleScore, _playEvent);
        LoadHeadStart (SaveGame._this.dataSaveDetail._autoHeadStart, _playEvent);
    }

    /// <summary>
    /// State 1 shows the active sprite and the stick, 2 the lock sprite without it; other values
    /// leave both as they were. playEvent is not read here, so the Head Start button stays visible
    /// during events.
    /// </summary>
    public void LoadHeadStart (int active, bool playEvent)
    {
        // Once Head Start has been toggled, the hint animator is stopped and its scale reset to 1.
        if (SaveGame._this.dataSaveDetail._hadUseHeadStart)
        {
            _animHint.enabled = false;
            _animHint.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        }

        _buttonHeadStart.gameObject.SetActive (true);
        Color _active = Color.white;
        if (active == 1)
        {
            _iconHeadStart.sprite = _spriteHeadActive;
            _stickHeadStart.gameObject.SetActive (true);
        }
        else if (active == 2)
        {
            _iconHeadStart.sprite = _spriteHeadLock;
            _stickHeadStart.gameObject.SetActive (false);
        }

        // The "n0" format gives group separators and no decimals, e.g. 1234 shows as 1,234 in an
        // English culture.
        _numHeadStart.text = SaveGame._this.dataSaveDetail._numHeadStart.ToString ("n0");

        _iconHeadStart.color = _active;
        _numHeadStart.color = _active;
    }

    /// <summary>
    /// Turning the boost off (1 to 2) resets the character's boost; turning it on (2 to 1)
    /// re-enables touch input.
    /// </summary>
    public void OnButtonHeadStart ()
    {
        if (SaveGame._this.dataSaveDetail._numHeadStart > 0)
        {
            if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
            {
                SaveGame._this.dataSaveDetail._autoHeadStart = 2;
                MainCharacter._this.ResetBoost();
            }
            else if (SaveGame._this.dataSaveDetail._autoHeadStart == 2)
            {
                SaveGame._this.dataSaveDetail._autoHeadStart = 1;
                TouchControl._this.SetTouchControlCanTouch (true);
            }

            if (SaveGame._this.dataSaveDetail._hadUseHeadStart == false)
            {
                SaveGame._this.dataSaveDetail._hadUseHeadStart = true;
            }

            LoadHeadStart (SaveGame._this.dataSaveDetail._autoHeadStart, _playEvent);
            // Respawning is skipped when the load came from a restart, per the flag copied in
            // LoadActivePower.
            if (HudController.Instance._useBoostInGame == false)
            {
                SegmentManager._this.Respawn (false);
            }
        }
        else
        {
            // TypeSingleUse.HeadStart tells the ConfirmBoostBuy dialog which boost to offer.
            CameraControl._this.EnableBlurCamera ();
            HudController.Instance.InitDialog (Dialog.TypeDialog.ConfirmBoostBuy, "You have run out of this boost", "Do you want to buy more?", null, SingleUseInterface.TypeSingleUse.HeadStart, true, true, "No", "Yes");
        }
    }

    public void LoadDoubleScore (int active, bool playEvent)
    {
        // During an event the Double Score button is hidden and nothing else is refreshed.
        if (playEvent)
        {
            _buttonDoubleScore.gameObject.SetActive (false);
        }
        else
        {
            _buttonDoubleScore.gameObject.SetActive (true);
            Color _active = Color.white;
            if (active == 1)
            {
                _iconDoubleScore.sprite = _spriteDoubleActive;
                _stickDoubleScore.gameObject.SetActive (true);
            }
            else if (active == 2)
            {
                _iconDoubleScore.sprite = _spriteDoubleLock;
                _stickDoubleScore.gameObject.SetActive (false);
            }

            _numDoubleScore.text = SaveGame._this.dataSaveDetail._numDoubleScore.ToString ("n0");

            _iconDoubleScore.color = _active;
            _numDoubleScore.color = _active;
        }
    }

    public void OnButtonDoubleScore ()
    {
        // Same toggle as Head Start but with no side effects beyond the redraw; values other than
        // 1 or 2 stay unchanged.
        if (SaveGame._this.dataSaveDetail._numDoubleScore > 0)
        {
            if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1)
            {
                SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
            }
            else if (SaveGame._this.dataSaveDetail._autoDoubleScore == 2)
            {
                SaveGame._this.dataSaveDetail._autoDoubleScore = 1;
            }
            LoadDoubleScore (SaveGame._this.dataSaveDetail._autoDoubleScore, _playEvent);
        }
        else
        {
            Debug.Log("OnButtonDoubleScore. Show confirm boost buy");
            CameraControl._this.EnableBlurCamera ();
            HudController.Instance.InitDialog (Dialog.TypeDialog.ConfirmBoostBuy, "You have run out of this boost", "Do you want to buy more?", null, SingleUseInterface.TypeSingleUse.DoubleScore, true, true, "No", "Yes");
        }
    }
}
