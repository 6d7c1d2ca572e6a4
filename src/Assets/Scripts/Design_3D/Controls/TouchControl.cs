/*
 * Turns screen touches into left and right input for MainCharacter, tracking one finger per screen
 * half. UpdateTouch is not a Unity callback, so another owner must drive it each frame. When the
 * second half is pressed within 0.2 s of the first, a jump fires and both side touches are ended
 * on the character. Respawn returns the finger ids, state and timer to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControl : MonoBehaviour
{
    public static TouchControl _this;

    private int LastFingerLeftId;

    private int LastFingerRightId;

    /// <summary>
    /// Sentinel finger id marking a side that no finger holds.
    /// </summary>
    private int DefaultTouchId = -255;

    public bool IsCanTouch = true;

    private float _timeDelayTouch;

    /// <summary>
    /// 0 means idle, 1 means one side is pressed and the jump window is open, and 2 means a jump
    /// fired; new presses are ignored in state 2 until a release resets it to 0.
    /// </summary>
    private int _touchState;

    public Text _text;

    private void Awake()
    {
        TouchControl._this = this;
    }

    private void Start()
    {
        this.Respawn();
    }

    public void Respawn()
    {
        this.LastFingerLeftId = this.DefaultTouchId;
        this.LastFingerRightId = this.DefaultTouchId;
        this._touchState = 0;
        this._timeDelayTouch = 0f;
    }

    public void UpdateTouch()
    {
        if (this.IsCanTouch)
        {
            if (Input.touchSupported)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // Touches in the bottom 150 pixels of the screen are ignored.
                    if (touch.position.y >= 150f)
                    {
                        // Stationary touches are offered as well, but OnPointerDown acts only on a
                        // free side, so a finger already holding its side does nothing.
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                        {
                            if (this._touchState == 0 || this._touchState == 1)
                            {
                                this.OnPointerDown(touch);
                            }
                        }
                        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            this.OnPointerUp(touch);
                        }
                    }
                }
            }
            // Jump window: 0.2 s after a single-side press the state returns to 0. For example,
            // with left pressed at 0 s and right at 0.3 s, both sides end up held but no jump
            // fires.
            if (this._touchState == 1)
            {
                this._timeDelayTouch += Time.deltaTime;
                if (this._timeDelayTouch >= 0.2f)
                {
                    this._touchState = 0;
                }
            }
        }
    }

    /// <summary>
    /// Turning touch off ends both sides on the character, calls JumpEnd and clears the stored
    /// finger ids.
    /// </summary>
    public void SetTouchControlCanTouch(bool canTouch)
    {
        this.IsCanTouch = canTouch;
        if (!this.IsCanTouch)
        {
            if (this.LastFingerLeftId != -1)
            {
                MainCharacter._this.TouchLeftEnd();
                this.LastFingerLeftId = this.DefaultTouchId;
                MainCharacter._this.JumpEnd();
                if (this.LastFingerRightId == this.DefaultTouchId)
                {
                    this._touchState = 0;
                }
            }
            if (this.LastFingerRightId != -1)
            {
                MainCharacter._this.TouchRightEnd();
                this.LastFingerRightId = this.DefaultTouchId;
                MainCharacter._this.JumpEnd();
                if (this.LastFingerLeftId == this.DefaultTouchId)
                {
                    this._touchState = 0;
                }
            }
        }
    }

    private void OnPointerDown(Touch touch)
    {
        bool flag = false;
        // Uses integer half width: on a 1080-pixel screen, x values up to 540 count as left.
        if (touch.position.x <= Screen.width / 2)
        {
            if (this.LastFingerLeftId == this.DefaultTouchId)
            {
                this.LastFingerLeftId = touch.fingerId;
                MainCharacter._this.TouchLeftBegin();
                flag = true;
            }
        }
        else if (this.LastFingerRightId == this.DefaultTouchId)
        {
            this.LastFingerRightId = touch.fingerId;
            MainCharacter._this.TouchRightBegin();
            flag = true;
        }
        if (flag)
        {
            // Example: pressing left at 0 s sets state 1; pressing right at 0.1 s finds both sides
            // held in state 1, so it jumps, ends both side touches and moves to state 2, while the
            // finger ids stay stored for the later releases.
            if (this.LastFingerLeftId != this.DefaultTouchId && this.LastFingerRightId != this.DefaultTouchId)
            {
                if (this._touchState == 1)
                {
                    MainCharacter._this.Jump();
                    MainCharacter._this.TouchLeftEnd();
                    MainCharacter._this.TouchRightEnd();
                    this._touchState = 2;
                }
            }
            else
            {
                this._touchState = 1;
                this._timeDelayTouch = 0f;
            }
        }
    }

    private void OnPointerUp(Touch touch)
    {
        // Only the finger that claimed a side can release it, and each release also ends any jump.
        if (this.LastFingerLeftId == touch.fingerId)
        {
            MainCharacter._this.TouchLeftEnd();
            this.LastFingerLeftId = this.DefaultTouchId;
            MainCharacter._this.JumpEnd();
            if (this.LastFingerRightId == this.DefaultTouchId)
            {
                this._touchState = 0;
            }
        }
        else if (this.LastFingerRightId == touch.fingerId)
        {
            MainCharacter._this.TouchRightEnd();
            this.LastFingerRightId = this.DefaultTouchId;
            MainCharacter._this.JumpEnd();
            if (this.LastFingerRightId == this.DefaultTouchId)
            {
                this._touchState = 0;
            }
        }
    }
}
