/*
 * Drives a horizontal progress track for a special event. A pointer moves across a 639-unit bar
 * starting at x -335 as the road count rises toward its maximum. Two milestone chests and a row of
 * small coin boxes sit at positions taken from GameDesign distance percentages. UpdateEvent turns
 * road progress into a LeanTween move of the pointer and, once the pointer has passed a milestone,
 * plays that chest or box effect. _playActiveChest pauses updates while such an effect plays, and
 * SetEndEvent finishes the track by opening the third chest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Pine.Util;

public class EffectSpecialEvent : EffectInstant
{

    /// <summary>
    /// _pos is the box's x on the track. Boxes beyond the configured count are hidden and
    /// pre-marked collected so UpdateSmallBox skips them.
    /// </summary>
    [System.Serializable]
    public class BoxSmall
    {
        public RectTransform _box;
        public Image _icon;
        public GameObject _par;
        public bool _collected;
        public float _pos;
    }

    public Image _point;

    /// <summary>
    /// Track positions are -335 + _w * fraction, so 0% is -335 and 100% is 304.
    /// </summary>
    float _w = 639.0f;
    int _currentRoad;
    int _maxRoad;
    /// <summary>
    /// _per is the clamped fraction of _maxRoad reached, and _oldPer keeps the highest value so the
    /// pointer only moves forward.
    /// </summary>
    float _per;
    float _oldPer;
    bool _isFinish;
    bool _playActiveChest;

    public Image _base_1;
    public Image _base_2;
    public Image _base_3;

    public GameObject _par_1;
    public GameObject _par_2;
    public GameObject _par_3;

    public Sprite _lock;
    public Sprite _active;

    float _posNormal;
    float _normal_1;
    float _normal_2;

    float _posHard;
    float _hard_1;
    float _hard_2;

    public Sprite _bcoinOff;
    public Sprite _bcoinOn;

    public BoxSmall[] _listBoxSmall;


    /// <summary>
    /// Resets the pointer, flags, chest sprites and box layout for a new event. Example: a
    /// distance_percent of 50 places a chest at -335 + 639 * 0.5 = -15.5.
    /// </summary>
    public void Init(int maxRoad)
    {
        _playActiveChest = false;
        _point.transform.localPosition = new Vector2(-335.0f, _point.transform.localPosition.y);
        Debug.Log("maxRoad: " + maxRoad);
        _maxRoad = maxRoad;
        _per = 0.0f;
        _oldPer = 0.0f;
        _currentRoad = 0;
        _isFinish = false;

        _posNormal = -335.0f + (_w * (GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].distance_percent / 100.0f));
        _normal_1 = _posNormal - 32.0f;
        _normal_2 = _posNormal + 32.0f;

        _posHard = -335.0f + (_w * (GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[1].distance_percent / 100.0f));
        _hard_1 = _posHard - 32.0f;
        _hard_2 = _posHard + 32.0f;


        _base_1.transform.localPosition = new Vector3(_posNormal, _base_1.transform.localPosition.y);
        _base_2.transform.localPosition = new Vector3(_posHard, _base_2.transform.localPosition.y);

        _par_1.SetActive(false);
        _par_2.SetActive(false);
        _par_3.SetActive(false);

        _base_1.sprite = _lock;
        _base_2.sprite = _lock;
        _base_3.sprite = _lock;

        _base_1.SetNativeSize();
        _base_2.SetNativeSize();
        _base_3.SetNativeSize();

        for(int i = 0; i < _listBoxSmall.Length; i++)
        {
            if(i < GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter_Smallchest.totalData)
            {
                _listBoxSmall[i]._box.gameObject.SetActive(true);
                _listBoxSmall[i]._icon.sprite = _bcoinOff;
                _listBoxSmall[i]._icon.SetNativeSize();

                _listBoxSmall[i]._pos = -335.0f + (_w * (GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter_Smallchest._propertyDetail[i].distance_percent / 100.0f));
                _listBoxSmall[i]._box.transform.localPosition = new Vector3(_listBoxSmall[i]._pos, _listBoxSmall[i]._box.transform.localPosition.y);

                _listBoxSmall[i]._collected = false;
            }
            else
            {
                _listBoxSmall[i]._box.gameObject.SetActive(false);
                _listBoxSmall[i]._collected = true;
            }
        }

    }

    /// <summary>
    /// Resumes an event already on the track. It stops this component's coroutines and clears the
    /// finish and busy flags so UpdateEvent accepts progress again; pointer position and collected
    /// boxes are kept.
    /// </summary>
    public void SetSetValue()
    {
        StopAllCoroutines();
        _isFinish = false;
        _playActiveChest = false;
    }

    /// <summary>
    /// Only a larger road count is accepted, and it is ignored while finished, at 100%, or while a
    /// chest or box effect plays. An ignored count is not stored, so the next larger call applies
    /// it.
    /// </summary>
    public void UpdateEvent(int currentRoad)
    {
        if(currentRoad > _currentRoad)
        {
            if(_per < 1.0f && !_isFinish)
            {
                if(!_playActiveChest)
                {
                    _currentRoad = currentRoad;
                    // Cancelling first lets the new tween continue from wherever the pointer
                    // currently is.
                    LeanTween.cancel(_point.gameObject);
                    // With maxRoad 0 any positive road gives an infinite fraction, which the clamp
                    // turns into 1.
                    _per = (float)_currentRoad / (float)_maxRoad;
                    if (_per > 1.0f)
                        _per = 1.0f;
                    if (_per > _oldPer)
                    {
                        _oldPer = _per;
                        // Example: maxRoad 20 and road 5 give 0.25, so the target is -335 + 639 *
                        // 0.25 = -175.25, reached over 4 s.
                        float pos = -335 + (_w * _oldPer);

                        if (pos > _point.transform.localPosition.x)
                        {
                            HudController.Instance.StartCoroutine(PlayToPercent(pos, 4.0f));
                        }
                    }


                    // Chest checks read the pointer's current x, not its tween target, so a chest
                    // opens on a later update once the pointer has actually passed it. Chest 2 is
                    // checked only after MainCharacter flags chest 1.
                    if (!MainCharacter._this._pasNo)
                    {
                        if (_point.transform.localPosition.x >= _posNormal)
                        {
                            ActiveChest(1);
                        }
                    }
                    else if (!MainCharacter._this._pasHa)
                    {
                        if (_point.transform.localPosition.x >= _posHard)
                        {
                            ActiveChest(2);
                        }
                    }
                    // Opens at most one box per call: the first uncollected box the pointer has
                    // passed.
                    UpdateSmallBox(_point.transform.localPosition.x);
                }
            }


        }
    }

    IEnumerator PlayToPercent(float target, float time)
    {
       
        LeanTween.moveLocalX(_point.gameObject, target, time).setOnUpdate((float val) =>
        {

        });
        yield return new WaitForSeconds(time);
    }

    void UpdateSmallBox(float pos)
    {
        for(int i = 0; i < _listBoxSmall.Length; i++)
        {
            if(!_listBoxSmall[i]._collected)
            {
                if(pos >= _listBoxSmall[i]._pos)
                {
                    StartCoroutine(PlayParticalBox(i));
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Blocks updates for 2 s and stores the 1-based box index in MainCharacter._numBigCoin.
    /// </summary>
    IEnumerator PlayParticalBox(int i)
    {
        _playActiveChest = true;

        _listBoxSmall[i]._collected = true;
        _listBoxSmall[i]._icon.sprite = _bcoinOn;
        _listBoxSmall[i]._icon.SetNativeSize();
        _listBoxSmall[i]._par.gameObject.SetActive(true);
        CharacterSoundPlay._this.PlaySoundNewHighScore();
        MainCharacter._this._numBigCoin = i + 1;
        yield return new WaitForSeconds(2.0f);
        _playActiveChest = false;
        _listBoxSmall[i]._par.gameObject.SetActive(false);
    }

    /// <summary>
    /// For chest 1 or 2 this sets MainCharacter's flag so the next update moves on to the following
    /// chest. Updates stay blocked until PlayPartical's 4 s end.
    /// </summary>
    public void ActiveChest(int chest)
    {
        _playActiveChest = true;
        if(chest == 1)
        {
            StartCoroutine(PlayPartical(1));
            _base_1.sprite = _active;
            _base_1.SetNativeSize();
            MainCharacter._this._pasNo = true;
            Firebase_Analytics.Analytics_chest_1();
            CharacterSoundPlay._this.PlaySoundNewHighScore();
        }
        else if(chest == 2)
        {
            StartCoroutine(PlayPartical(2));
            _base_2.sprite = _active;
            _base_2.SetNativeSize();
            Firebase_Analytics.Analytics_chest_2();
            MainCharacter._this._pasHa = true;
            CharacterSoundPlay._this.PlaySoundNewHighScore();
        }
    }

    /// <summary>
    /// Stops UpdateEvent and tweens the pointer to the 100% point over 1.5 s. On arrival it opens
    /// chest 3 and places the pointer at 270.
    /// </summary>
    public void SetEndEvent()
    {
        _isFinish = true;
        _per = 1.0f;
        MainCharacter._this._pasIn = true;
        LeanTween.cancel(_point.gameObject);
        LeanTween.moveLocalX(_point.gameObject, 304, 1.5f).setOnComplete(()=>
        {
            StartCoroutine(PlayPartical(3));
            _base_3.sprite = _active;
            _base_3.SetNativeSize();
            Firebase_Analytics.Analytics_chest_3();
            CharacterSoundPlay._this.PlaySoundNewHighScore();
            _point.transform.localPosition = new Vector2(270.0f, _point.transform.localPosition.y);
        });
    }

    /// <summary>
    /// Shows one chest's particles for 4 s, then hides all three and releases the busy flag.
    /// </summary>
    IEnumerator PlayPartical(int chest)
    {
        if (chest == 1)
            _par_1.SetActive(true);
        else if (chest == 2)
            _par_2.SetActive(true);
        else if (chest == 3)
            _par_3.SetActive(true);

        yield return new WaitForSeconds(4.0f);
        _playActiveChest = false;
        _par_1.SetActive(false);
        _par_2.SetActive(false);
        _par_3.SetActive(false);
    }




}
