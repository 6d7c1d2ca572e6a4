/*
 * Queues and animates the in-game banners: daily challenge, mode and map unlocks, quest
 * completion, relic and high-score notices, special-event progress and friend-rank challenges.
 * Each Add method appends an Effect entry to _listEffect. It then either starts its banner at once
 * through StartIn or leaves it to CheckContinueEffect, which starts a text banner only while
 * _isDownPlaying is false. PlayIn slides and fades a banner in with DOTween and may wait
 * _timeWaiteOut before calling PlayOut. PlayOut's fade-out callback clears flags, removes the
 * entry and asks for the next queued banner. Daily, mode-unlock and friend banners use a top slot
 * and push other banners 130 units lower, and a mode unlock first fades out a showing daily or
 * friend banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Pine.Util;

/// <summary>
/// Reached through the static Instance, and Awake must run before any Add call because it creates
/// the list.
/// </summary>
public class EffectInstantGame : MonoBehaviour
{

    /// <summary>
    /// Each value tags a queued Effect and selects the banner object, the layout offset and which
    /// busy flag applies.
    /// </summary>
    public enum TypeEffectInstant
    {
        _DailyChallenge,
        _ModeUnlock,
        _QuestComplete,
        _UnlockDaily,
        _UnlockRelic,
        _NewHightScore,
        _SpecialEvent,
        _FriendChallenge,
        _ModeMap,
        _NotifyText
    }
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static EffectInstantGame Instance;
    public EffectDailyChallenge _effDailyChallenge;
    public EffectUnlockMode _effModeUnlock;
    public EffectUnlock _effQuestComplete;
    /// <summary>
    /// Shared by _UnlockDaily, _UnlockRelic, _NotifyText and _NewHightScore entries, while quest
    /// completion has its own banner of the same type.
    /// </summary>
    public EffectUnlock _effUnlock;
    public EffectSpecialEvent _effSpecial;
    public EffectFriendChallenge _effFriendChallenge;
    public EffectUnlockMap _effUnlockMap;

    /// <summary>
    /// Entries in arrival order, and each stays listed until PlayOut with isContinus true removes
    /// it. That lets HasEffect treat daily, mode and friend entries as markers for the top slot.
    /// </summary>
    public List<Effect> _listEffect;

    /// <summary>
    /// True while a banner started by CheckContinueEffect is showing. It is cleared in PlayOut's
    /// callback for types other than daily and mode unlock, and it gates both CheckContinueEffect
    /// and the waits in PlayIn.
    /// </summary>
    bool _isDownPlaying;
    /// <summary>
    /// _isDailyPlay and _isModePlay are raised while those banners animate, and CheckContinueEffect
    /// starts nothing while either is true.
    /// </summary>
    bool _isDailyPlay;
    bool _isModePlay;
    bool _isFriendChallenge;

    /// <summary>
    /// Seconds a banner stays fully shown before fading out. It is read after the 0.5 s fade-in, so
    /// an Add call arriving in between changes the hold time of the banner already on screen.
    /// </summary>
    private float _timeWaiteOut;

    /// <summary>
    /// Indexes into LocalFriendList's friend list: _friendRank is the entry the player is trying to
    /// beat next, and _currentRank is the position the player holds now.
    /// </summary>
    int _currentRank;
    int _friendRank;
    /// <summary>
    /// True while SetNextFriend swaps the friend banner, and UpdateCheckFriendChallenge does
    /// nothing during that time.
    /// </summary>
    bool _isPlayNext;

    /// <summary>
    /// Queue entry holding a banner type and, for text banners, the text to show; other types leave
    /// _text null.
    /// </summary>
    [Serializable]
    public class Effect
    {

        public TypeEffectInstant _type;
        public string _text;
    }



    void Awake()
    {
        Instance = this;
        _listEffect = new List<Effect>();
    }

    /// <summary>
    /// Banners are hidden by alpha, not deactivated, so PlayIn's fade always starts from zero
    /// opacity.
    /// </summary>
    private void Start()
    {
        _effDailyChallenge.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effModeUnlock.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effQuestComplete.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effUnlock.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effSpecial.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effFriendChallenge.GetComponent<CanvasGroup>().alpha = 0.0f;
        _effUnlockMap.GetComponent<CanvasGroup>().alpha = 0.0f;

        _timeWaiteOut = 2.0f;

        _isDownPlaying = false;
        _isDailyPlay = false;
        _isModePlay = false;
        _isFriendChallenge = false;
    }

    #region "SpecialEvent"

    /// <summary>
    /// With isNew the track is rebuilt for maxRoad; otherwise only the event's running effects and
    /// flags are reset and progress is kept. StartIn gives this type no timed fade-out.
    /// </summary>
    public void AddSpecialEvent(int maxRoad, bool isNew)
    {
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._SpecialEvent;
        if (isNew)
            _effSpecial.Init(maxRoad);
        else _effSpecial.SetSetValue();

        _listEffect.Add(eff);

        StartIn(_effSpecial, eff._type, false);
    }

    /// <summary>
    /// Progress is forwarded only while the special-event banner is active, so calls before
    /// AddSpecialEvent or after SetEndGame have no effect.
    /// </summary>
    public void UpdateSpecialEvent(int currentRoad)
    {
        if (_effSpecial.gameObject.activeSelf)
            _effSpecial.UpdateEvent(currentRoad);
    }

    public void SetEndEvent()
    {
        if (_effSpecial.gameObject.activeSelf)
            _effSpecial.SetEndEvent();
    }

    #endregion

    #region  "DailyChallenge"

    /// <summary>
    /// Nothing is queued unless the HUD's daily quest is running and the saved quest state is
    /// Doing. With isNew false the banner reappears with its previous content.
    /// </summary>
    public void AddDailyChallenge(int day, bool isNew)
    {
        if (!HudController.Instance._dailyQuest.DoingDailyQuest || SaveGame._this.dataSaveDetail.dailyQuest.QuestState != SaveGame.enumQuestState.Doing)
            return;

        Effect eff = new Effect();
        eff._type = TypeEffectInstant._DailyChallenge;
        if (isNew)
            _effDailyChallenge.Init(day);
        _listEffect.Add(eff);

        StartIn(_effDailyChallenge, eff._type, false);
    }

    /// <summary>
    /// Unlike UpdateSpecialEvent, this forwards the values even while the banner is hidden.
    /// </summary>
    public void UpdateDailyChallengeValue(double dist, float val)
    {
      _effDailyChallenge.UpdateDaily(dist, val);
    }

    /// <summary>
    /// _isDailyPlay holds back text banners during the fade. The callback then clears it, offers
    /// the friend challenge, removes the daily entry and resumes the text queue.
    /// </summary>
    public void OutDailyChallenge()
    {
        _isDailyPlay = true;
        PlayOut(_effDailyChallenge, TypeEffectInstant._DailyChallenge, true);
    }

    #endregion


    #region "UnlockMode"

    /// <summary>
    /// Starts immediately with a timed fade-out. PlayIn first fades any daily or friend banner out
    /// of the top slot, and PlayOut's callback brings one back if it is still listed.
    /// </summary>
    public void AddUnlockMode(SaveGame.TypeDifficult mode)
    {
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._ModeUnlock;
        _timeWaiteOut = 2.0f;
        _effModeUnlock.Init(mode);
        _listEffect.Add(eff);

        StartIn(_effModeUnlock, eff._type, true);
    }

    #endregion

    #region "UnlockMap"

    /// <summary>
    /// Goes straight to StartIn's default branch, so the banner animates and fades out on a timer
    /// without passing through CheckContinueEffect.
    /// </summary>
    public void AddUnlockMap()
    {
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._ModeMap;
        _listEffect.Add(eff);

        StartIn(_effUnlockMap, eff._type, true);
    }


    #endregion

    #region "QuestComplete"

    /// <summary>
    /// Queued rather than shown. CheckContinueEffect starts it only when no text banner is showing
    /// and no daily or mode banner is animating; otherwise the current banner's fade-out picks it
    /// up.
    /// </summary>
    public void AddQuestComplete(string text)
    {
        _timeWaiteOut = 2.0f;
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._QuestComplete;
        eff._text = text;
        _listEffect.Add(eff);
        CheckContinueEffect();

        
    }

    #endregion

    #region "Unlock"

    /// <summary>
    /// Same queuing as AddQuestComplete, shown on the shared _effUnlock banner.
    /// </summary>
    public void AddDailyChallengeUnlock(string text)
    {

        _timeWaiteOut = 2.0f;
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._UnlockDaily;
        eff._text = text;
        _listEffect.Add(eff);
        CheckContinueEffect();


    }

    #endregion


    #region "UnlockData"

    /// <summary>
    /// Same queuing as AddQuestComplete, shown on the shared _effUnlock banner.
    /// </summary>
    public void AddRelicUnlock(string text)
    {

        _timeWaiteOut = 2.0f;
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._UnlockRelic;
        eff._text = text;
        _listEffect.Add(eff);
        CheckContinueEffect();


    }

    #endregion


    #region "NotifyText"

    /// <summary>
    /// Queued like the other text banners but held for 3 s instead of 2.
    /// </summary>
    public void AddNotify(string text)
    {

        _timeWaiteOut = 3.0f;
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._NotifyText;
        eff._text = text;
        _listEffect.Add(eff);
        CheckContinueEffect();


    }

    #endregion



    #region "NewHighScore"

    /// <summary>
    /// Queued like the other text banners; SetTextValue gives it a tinted colour.
    /// </summary>
    public void AddNewHighScore(string text)
    {

        _timeWaiteOut = 2.0f;
        Effect eff = new Effect();
        eff._type = TypeEffectInstant._NewHightScore;
        eff._text = text;
        _listEffect.Add(eff);
        CheckContinueEffect();
    }

    #endregion

    /// <summary>
    /// Writes the text and colour onto the banner that will show this type. The alpha comes from
    /// StaticFunction.GetValueColor(178), and high scores also get their own red, green and blue
    /// values. Special event, friend challenge and map types have no case and are left untouched.
    /// </summary>
    void SetTextValue(TypeEffectInstant type, string text)
    {
        Color co = Color.white;
        co.a = StaticFunction.GetValueColor(178);

        switch(type)
        {
            case TypeEffectInstant._DailyChallenge:
                _effDailyChallenge._txtUnlock.color = co;
                _effDailyChallenge._txtUnlock.text = text;
                break;

            case TypeEffectInstant._ModeUnlock:
                _effModeUnlock._txtUnlock.color = co;
                _effModeUnlock._txtUnlock.text = text;
                break;

            case TypeEffectInstant._QuestComplete:
                _effQuestComplete._txtUnlock.color = co;
                _effQuestComplete._txtUnlock.text = text;
                break;

            case TypeEffectInstant._UnlockDaily:
                _effUnlock._txtUnlock.color = co;
                _effUnlock._txtUnlock.text = text;
                break;

            case TypeEffectInstant._UnlockRelic:
            case TypeEffectInstant._NotifyText:
                _effUnlock._txtUnlock.color = co;
                _effUnlock._txtUnlock.text = text;
                break;

            case TypeEffectInstant._NewHightScore:
                Color col = Color.white;
                col.r = StaticFunction.GetValueColor(184);
                col.g = StaticFunction.GetValueColor(235);
                col.b = StaticFunction.GetValueColor(156);
                col.a = StaticFunction.GetValueColor(178);
                _effUnlock._txtUnlock.color = col;
                _effUnlock._txtUnlock.text = text;
                break;
        }
    }

    /// <summary>
    /// Removes only the first entry of the type, so a duplicate stays queued; with no match the
    /// list is unchanged.
    /// </summary>
    public void RemoveEffect(TypeEffectInstant type)
    {
        if(_listEffect.Count > 0)
        {
            for (int i = 0; i < _listEffect.Count; i++)
            {
                if(_listEffect[i]._type == type)
                {
                    _listEffect.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Linear scan, used mostly to decide layout offsets and whether a banner must give up the top
    /// slot.
    /// </summary>
    public bool HasEffect(TypeEffectInstant type)
    {
        for(int i = 0; i < _listEffect.Count; i++)
        {
            if (_listEffect[i]._type == type)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Scans in order for the first entry that is not daily, mode unlock or friend challenge. It
    /// starts that entry only if nothing blocks it, and the entry stays listed until its PlayOut.
    /// Example: list [Daily, Quest, Relic] with all flags false shows Quest on _effQuestComplete
    /// and sets _isDownPlaying. Relic then waits for Quest's fade-out callback.
    /// </summary>
    public void CheckContinueEffect()
    {
        if (_listEffect.Count > 0)
        {
            for (int i = 0; i < _listEffect.Count; i++)
            {
                if(_listEffect[i]._type != TypeEffectInstant._DailyChallenge && _listEffect[i]._type != TypeEffectInstant._ModeUnlock && _listEffect[i]._type != TypeEffectInstant._FriendChallenge)
                {
                    if(!_isDailyPlay && !_isModePlay)
                    {
                        if(!_isDownPlaying)
                        {
                            _isDownPlaying = true;
                            SetTextValue(_listEffect[i]._type, _listEffect[i]._text);
                            if (_listEffect[i]._type == TypeEffectInstant._QuestComplete)
                                StartIn(_effQuestComplete, _listEffect[i]._type, true);
                            else
                                StartIn(_effUnlock, _listEffect[i]._type, true);
                            
                            break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// The busy flags are raised before the coroutine starts, so text banners are blocked from the
    /// first frame. Each case picks its own fade-out choice rather than using outNow: only mode
    /// unlocks and the default branch fade out on a timer.
    /// </summary>
    public void StartIn(EffectInstant effect, TypeEffectInstant type, bool outNow)
    {
        switch (type)
        {
            case TypeEffectInstant._ModeUnlock:
                _isModePlay = true;
                StartCoroutine(PlayIn(effect, type, true));
                break;

            case TypeEffectInstant._DailyChallenge:
                _isDailyPlay = true;
                StartCoroutine(PlayIn(effect, type, false));
                break;

            case TypeEffectInstant._SpecialEvent:
                StartCoroutine(PlayIn(effect, type, false));
                break;

            case TypeEffectInstant._FriendChallenge:
                _isFriendChallenge = true;
                StartCoroutine(PlayIn(effect, type, false));
                break;

            default:
                StartCoroutine(PlayIn(effect, type, true));
                break;
        }
    }

    IEnumerator PlayIn(EffectInstant effect, TypeEffectInstant type, bool outNow)
    {
        // A mode unlock needs the top slot. The daily banner fades without being removed, and the
        // wait lets any showing text banner finish first. The friend check below works the same
        // way.
        if (HasEffect(TypeEffectInstant._DailyChallenge))
        {
            if(type == TypeEffectInstant._ModeUnlock)
            {
                PlayOut(_effDailyChallenge, TypeEffectInstant._DailyChallenge, false);
                while(_isDownPlaying)
                    yield return null;
            }
        }

        if (HasEffect(TypeEffectInstant._FriendChallenge))
        {
            if (type == TypeEffectInstant._ModeUnlock)
            {
                PlayOut(_effFriendChallenge, TypeEffectInstant._FriendChallenge, false);
                while (_isDownPlaying)
                    yield return null;
            }
        }

        // Every type except daily and friend also waits until HudQuestInGame's own effect has
        // finished.
        if (type != TypeEffectInstant._DailyChallenge && type != TypeEffectInstant._FriendChallenge)
        {
            while (HudQuestInGame.Instance._isPlayEffect)
                yield return null;
        }

        effect.gameObject.SetActive(true);
        float y = 0.0f;
        float targetY = 0.0f;
        RectTransform rect = effect.GetComponent<RectTransform>();
        CanvasGroup canvas = effect.GetComponent<CanvasGroup>();
        // Top-slot banners end at -75. Others end at -50, or 130 lower when a top-slot entry is
        // listed; for example, Quest with Daily listed ends at -50 - 130 = -180.
        if (type == TypeEffectInstant._DailyChallenge || type == TypeEffectInstant._ModeUnlock || type == TypeEffectInstant._FriendChallenge)
        {
            y = 75.0f;
            targetY = -75.0f;

        }
        else
        {
            y = 30.0f;
            targetY = -50.0f;
            if (HasEffect(TypeEffectInstant._DailyChallenge) || HasEffect(TypeEffectInstant._ModeUnlock) || HasEffect(TypeEffectInstant._FriendChallenge))
            {
                y -= 130.0f;
                targetY -= 130.0f;
            }
        }

        // Every banner restarts from 75 and takes 0.5 s to reach its target and full opacity.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 75.0f);
        rect.DOAnchorPosY(targetY, 0.5f).SetEase(Ease.Linear);
        canvas.DOFade(1.0f, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);

        if (type != TypeEffectInstant._SpecialEvent && type != TypeEffectInstant._DailyChallenge && type != TypeEffectInstant._FriendChallenge)
            CharacterSoundPlay._this.PlaySoundQuestComplete();

        // Clearing the busy flag after the fade-in lets a later CheckContinueEffect call start
        // text banners while the daily or friend banner stays on screen.
        if (type == TypeEffectInstant._DailyChallenge)
            _isDailyPlay = false;
        else if (type == TypeEffectInstant._ModeUnlock)
            _isModePlay = false;
        else if (type == TypeEffectInstant._FriendChallenge)
            _isFriendChallenge = false;


        if (outNow)
        {
            yield return new WaitForSeconds(_timeWaiteOut);
            // _isModePlay is raised again only for the fade-out, so text banners stay blocked
            // until PlayOut's callback clears it.
            if (type == TypeEffectInstant._ModeUnlock)
                _isModePlay = true;
            PlayOut(effect, type, true);
        }



    }

    /// <summary>
    /// Moves the banner to 75 for daily and mode banners, otherwise to 30, or to -100 when a daily
    /// or mode entry is listed, while fading over 0.5 s. With isContinus false it only animates and
    /// runs the type hooks, leaving the object active and the entry listed.
    /// </summary>
    void PlayOut(EffectInstant effect, TypeEffectInstant type, bool isContinus)
    {
        float y = 30.0f;
        RectTransform rect = effect.GetComponent<RectTransform>();
        CanvasGroup canvas = effect.GetComponent<CanvasGroup>();
        if (type == TypeEffectInstant._DailyChallenge || type == TypeEffectInstant._ModeUnlock)
        {
            y = 75.0f;
        }
        else
        {
            if (HasEffect(TypeEffectInstant._DailyChallenge) || HasEffect(TypeEffectInstant._ModeUnlock))
            {
                y -= 130.0f;
            }
        }

        rect.DOAnchorPosY(y, 0.5f).SetEase(Ease.Linear);
        canvas.DOFade(0.0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            // These hooks run even when isContinus is false: a daily fade-out offers the friend
            // challenge, and a mode fade-out restarts a still-listed daily banner, or else the
            // friend banner.
            if (type == TypeEffectInstant._DailyChallenge)
            {
                _isDailyPlay = false;
                AddFriendChallenge(true);
            }
            else if (type == TypeEffectInstant._ModeUnlock)
            {
                _isModePlay = false;
                if (HasEffect(TypeEffectInstant._DailyChallenge))
                {
                    StartIn(_effDailyChallenge, TypeEffectInstant._DailyChallenge, false);
                }
                else if (HasEffect(TypeEffectInstant._FriendChallenge))
                {
                    StartIn(_effFriendChallenge, TypeEffectInstant._FriendChallenge, false);
                }
            }
            

            if (!isContinus)
                return;

            // Daily and mode banners never set _isDownPlaying, so they leave it unchanged.
            if (type != TypeEffectInstant._DailyChallenge && type != TypeEffectInstant._ModeUnlock)
                _isDownPlaying = false;
            
            effect.gameObject.SetActive(false);
            RemoveEffect(type);
            CheckContinueEffect();
        });
    }

    /// <summary>
    /// Deactivates every banner and empties the queue; busy flags and running coroutines are not
    /// touched.
    /// </summary>
    public void SetEndGame()
    {
        _effDailyChallenge.gameObject.SetActive(false);
        _effModeUnlock.gameObject.SetActive(false);
        _effQuestComplete.gameObject.SetActive(false);
        _effUnlock.gameObject.SetActive(false);
        _effSpecial.gameObject.SetActive(false);
        _effFriendChallenge.gameObject.SetActive(false);
        _effUnlockMap.gameObject.SetActive(false);
        _listEffect.Clear();
    }



    #region "FakeFunction"

    /// <summary>
    /// Fades the whole container rather than one banner: setNow sets alpha at once, otherwise a 0.5
    /// s tween runs. FakeOut mirrors this.
    /// </summary>
    public void FakeIn(bool setNow)
    {
        if(setNow)
        {
            gameObject.GetComponent<CanvasGroup>().alpha = 1.0f;
        }
        else
        {
            gameObject.GetComponent<CanvasGroup>().DOFade(1.0f,0.5f);
        }
    }


    public void FakeOut(bool setNow)
    {
        if(setNow)
        {
            gameObject.GetComponent<CanvasGroup>().alpha = 0.0f;
        }
        else
        {
            gameObject.GetComponent<CanvasGroup>().DOFade(0.0f, 0.5f);
        }
    }

    #endregion


    #region "FriendChallenge"

    /// <summary>
    /// Runs only for a player flagged as top friend, with the tutorial complete and the character
    /// alive. With isNew the target is the entry just above the end of the list, skipping one more
    /// when IsMy is true for it. Example: 5 friends gives current 5 and target 4; if IsMy(4), the
    /// target becomes 3. A target of 0 or below shows nothing.
    /// </summary>
    public void AddFriendChallenge(bool isNew)
    {
        if (!SaveGame._this.dataSaveDetail._isTopFriend)
            return;

        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
            return;

        if (MainCharacter._this._characterState == MainCharacter.enumCharacterState.CHARACTER_STATE_DIE)
            return;

        _isPlayNext = false;

        if(isNew)
        {
            _currentRank = LocalFriendList.Instance._saveDetail._listFriend.Count;
            _friendRank = _currentRank - 1;
            if (LocalFriendList.Instance.IsMy(_friendRank))
                _friendRank--;
        }
        
        if(_friendRank > 0)
        {
            Effect eff = new Effect();
            eff._type = TypeEffectInstant._FriendChallenge;
            if (isNew)
                _effFriendChallenge.InitFriend(_friendRank);
            _listEffect.Add(eff);

            StartIn(_effFriendChallenge, eff._type, false);
        }
      
    }

    /// <summary>
    /// Drops the banner 150 below where it is while fading it out, loads friend index, then replays
    /// the in-animation from 75 to -75. _isPlayNext stays true for the whole second.
    /// </summary>
    public void SetNextFriend(int index)
    {
        _isPlayNext = true;
        RectTransform rect = _effFriendChallenge.GetComponent<RectTransform>();
        CanvasGroup canvas = _effFriendChallenge.GetComponent<CanvasGroup>();
        float targetY = rect.anchoredPosition.y;
        targetY -= 150;
        rect.DOAnchorPosY(targetY, 0.5f).SetEase(Ease.Linear);
        canvas.DOFade(0.0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            _effFriendChallenge.InitFriend(index);
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 75.0f);
            targetY = -75;
            rect.DOAnchorPosY(targetY, 0.5f).SetEase(Ease.Linear);
            canvas.DOFade(1.0f, 0.5f).SetEase(Ease.Linear).OnComplete(()=>
            {
                CharacterSoundPlay._this.PlaySoundNewHighScore();
                _isPlayNext = false;
            });

        });
    }


    /// <summary>
    /// When the score beats the target, the loop climbs past every friend already beaten. Each
    /// non-local friend not yet passed is marked passed, recorded on the HUD and saved. Example,
    /// assuming IsMy is false: scores [900, 500, 300], target 2 and score 600 pass indexes 2 and 1
    /// and stop at 0. check stays true, so the banner switches to friend 0. Otherwise the remaining
    /// gap is shown, clamped at 0 and formatted with group separators.
    /// </summary>
    public void UpdateCheckFriendChallenge()
    {
        // Does nothing before initialisation (rank 0), when the target equals the current rank, or
        // once the target drops below 0.
        if (_friendRank != _currentRank && _currentRank > 0 && _friendRank >= 0)
        {
            if(!_isPlayNext)
            {
                if (MainCharacter._this.GetCurrentScore() > LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._Score)
                {
                    bool check = false;
                    do
                    {
                        if (!LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._localFriend && !LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._passChallenge)
                        {
                            LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._passChallenge = true;
                            HudController.Instance._passFriendChalenge = true;
                            HudController.Instance._friendID = LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._Auth_ID;

                            LocalFriendList.Instance.Save();
                        }

                        _currentRank = _friendRank;
                        if (_currentRank > 0)
                        {
                            _friendRank = _currentRank - 1;
                            if (LocalFriendList.Instance.IsMy(_friendRank))
                                _friendRank--;
                            if (_friendRank > 0)
                                check = true;
                        }

                    } while (_friendRank >= 0 && _friendRank != _currentRank && MainCharacter._this.GetCurrentScore() > LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._Score);

                    if (check)
                        SetNextFriend(_friendRank);
                }
                else
                {
                    double val = LocalFriendList.Instance._saveDetail._listFriend[_friendRank]._Score - MainCharacter._this.GetCurrentScore();
                    if (val < 0)
                        val = 0;
                    _effFriendChallenge._score.text = val.ToString("n0");
                }
            }
            
        }
    }

    #endregion
}
