/*
 * Drives the in-game top bar: coin, star, score and high-score labels, short multiplier popups,
 * and chest and shard pickup animations. Init must run first because it caches the character and
 * save data, and TopHudLateUpdate does nothing until it has. TopHudLateUpdate is not a Unity
 * message, so another script must call it each frame; it refreshes labels only while state is 1,
 * which StartGame sets. The same per-frame pass moves the high-score label through a small state
 * machine as the score nears and passes the saved best. OnGameOver sets state to 2, which stops
 * those updates, and reports the saved results to leaderboards and analytics.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainTopHud : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static MainTopHud Instance;
    public RectTransform _groupCoin;
    public RectTransform _groupStar;
    public Button btnGoogleService;
    [Header("Chest Collect")]
    public RectTransform _chestCollect;
    public RectTransform _chestFly;
    public RectTransform _shardCollect;
    public RectTransform _shardFly;
    public RectTransform _chestGlow;
    public Image _chestIcon;
    public Sprite _chestSp;

    public Text _strCoin, _strStar, _strScore, _strHighScore, _strShard;
    /// <summary>
    /// The last values written to the labels, so TopHudLateUpdate rewrites text only when a value
    /// changes; setting them to 0 forces a rewrite on the next change.
    /// </summary>
    private double oldCoin = 0;
    private double oldScore = 0;
    private double oldStar = 0;
    private double oldMet = 0;
    private int state; //0 idle, 1 runing, 2 game over 
    private MainCharacter mainChar;
    private SaveGame.DataSaveDetailNew saveGame;
    public Color colorStarScore;
    public Color colorStarHighScore;
    public Color colorHighScore80;
    public Color colorScoreNow;
    public Color colorHighScoreNow;
    public float timeDelayHighScore = 1f;
    [HideInInspector]
    public bool _isEfffectHighScore;

    [Header("Desplay Multi")]
    public CanvasGroup _baseCoin;
    public CanvasGroup _baseScore;
    public CanvasGroup _baseStar;
    public Text _strMulCoin;
    public Text _strMulScore;
    public Text _strMulStar;
    public Text _strMeter_1;
    private bool isNewHighScore = false;
    public enum StateHighScore
    {
        HS_OFF,
        HS_SHOW,
        HS_80_PER,
        HS_NOW
    }
    /// <summary>
    /// Advances only forward within a run (OFF, SHOW, 80_PER, NOW) inside TopHudLateUpdate, and is
    /// set back to HS_OFF by Respawn and StartGame.
    /// </summary>
    private StateHighScore stateHighScore = StateHighScore.HS_OFF;
    public StateHighScore GetStateHighScore()
    {
        return stateHighScore;
    }
    private bool _isInited = false;

    void Awake()
    {
        Instance = this;
    }
    public void UpdateCoinScoreStar()
    {
        Respawn();
    }
    /// <summary>
    /// Must run before TopHudLateUpdate or SaveProcessingGame can use mainChar and saveGame; it
    /// sets _isInited, which unblocks the per-frame update.
    /// </summary>
    public void Init()//called when game start
    {
        mainChar = MainCharacter._this;
        saveGame = SaveGame._this.dataSaveDetail;
        Respawn();
        isNewHighScore = false;
        _isEfffectHighScore = false;
        _strHighScore.text = saveGame.highScore.ToString("n0");
        _isInited = true;
    }
    /// <summary>
    /// Returns the HUD to its pre-run look: labels show saved totals, the score shows 0, high-score
    /// colours and alpha are reset, and popups and pickup slots are hidden. It leaves state at 0,
    /// so no per-frame updates happen until StartGame.
    /// </summary>
    public void Respawn()//called when repaw
    {
        _strCoin.text = saveGame.currentCoin.ToString("n0");
        _strStar.text = saveGame._star.ToString("n0");
        oldCoin = 0;
        oldScore = 0;
        oldMet = 0;
        _strScore.text = oldScore.ToString("n0");
        state = 0;
        _strHighScore.text = saveGame.highScore.ToString("n0");
        stateHighScore = StateHighScore.HS_OFF;
        _strHighScore.color = colorStarHighScore;
        _strScore.color = colorStarScore;
        // Stops any looping fade from PlayBlinkingHighScore; without this a blink from the last
        // run would keep going.
        StopBlinking();
        _strCoin.gameObject.SetActive(true);
        _strMeter_1.gameObject.SetActive(false);
        _baseCoin.gameObject.SetActive(false);
        _baseScore.gameObject.SetActive(false);
        _baseStar.gameObject.SetActive(false);
        _chestCollect.gameObject.SetActive(false);
        _shardCollect.gameObject.SetActive(false);
        _chestGlow.gameObject.SetActive(false);
        isNewHighScore = false;
    }
    /// <summary>
    /// Kills every tween on the high-score CanvasGroup and sets full opacity. The high-score Text
    /// needs a CanvasGroup, or GetComponent returns null here and in the other fade methods.
    /// </summary>
    public void StopBlinking()
    {
        _strHighScore.GetComponent<CanvasGroup>().DOKill();
        _strHighScore.GetComponent<CanvasGroup>().alpha = 1;
    }
    void PlayOffHighScore()
    {
        // The label is deactivated only after the 0.5 s fade finishes, so PlayOnHighScore must
        // reactivate it before fading it back in.
        _strHighScore.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(() => { _strHighScore.gameObject.SetActive(false); });
    }
    public void PlayOnHighScore()
    {
        _strHighScore.gameObject.SetActive(true);
        _strHighScore.GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
    }
    public IEnumerator PlayParticaleHighScore()
    {
        Vector3 size = new Vector3(30, 30, 30);
        if (mainChar.GetCurrentScore() >= 100000)
        {
            size = new Vector3(50, 50, 50);
        }
        else if (mainChar.GetCurrentScore() >= 10000)
        {
            size = new Vector3(38, 38, 38);
        }
        else if (mainChar.GetCurrentScore() >= 1000)
        {
            size = new Vector3(35, 35, 35);
        }
        // The coroutine's only lasting effect is this wait of timeDelayHighScore seconds.
        yield return new WaitForSeconds(timeDelayHighScore);
    }
    public void StartGame()
    {
        // Per-frame updates begin only once the tutorial is complete; otherwise state keeps its
        // earlier value.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            state = 1;
            TrophyManager._this.ReSpawn(true);
        }
        _baseCoin.gameObject.SetActive(false);
        _baseScore.gameObject.SetActive(false);
        _baseStar.gameObject.SetActive(false);
        // Special-event runs hide the score, distance and high-score labels, and TopHudLateUpdate
        // skips score tracking for them.
        if (SegmentManager._this._isSpecialEvent)
        {
            _strMeter_1.gameObject.SetActive(false);
            _strScore.gameObject.SetActive(false);
            _strHighScore.gameObject.SetActive(false);
        }
        else
        {
            _strMeter_1.text = "0ft";
            _strScore.gameObject.SetActive(true);
            UpdateCoin();
            stateHighScore = StateHighScore.HS_OFF;
            PlayOffHighScore();
        }



    }

    public void SaveProcessingGame()
    {


        // Writes a better score into save data and records whether this run set a new best, which
        // IsNewHighScore reports afterwards.
        if (mainChar.GetCurrentScore() > saveGame.highScore)
        {
            saveGame.highScore = mainChar.GetCurrentScore();
            isNewHighScore = true;
        }
        else
        {
            isNewHighScore = false;
        }

        // The social entry always receives the stored best, so a run that beat nothing still sends
        // the earlier high score.
        SocialController.Instance._myInfo._Score = SaveGame._this.dataSaveDetail.highScore;
        LocalFriendList.Instance.UpdateMyScore(SocialController.Instance._myInfo);

        if (mainChar.GetCurrentDistance() > saveGame.bestDistance)
        {
            saveGame.bestDistance = mainChar.GetCurrentDistance();
        }
    }
    /// <summary>
    /// _shardCollect is deactivated twice, which has the same effect as doing it once.
    /// </summary>
    public void OnGameOver()
    {
        _shardCollect.gameObject.SetActive(false);
        _chestCollect.gameObject.SetActive(false);
        _chestGlow.gameObject.SetActive(false);
        _shardCollect.gameObject.SetActive(false);


        // State 2 stops TopHudLateUpdate from changing labels after the run ends.
        state = 2;
        Pine.Unity.IOSGameCenter._this.ReportScore((long)saveGame.highScore, "SD_01");
        Pine.Unity.IOSGameCenter._this.ReportScore((long)saveGame.bestDistance, "SD_02");
        // Adding 1L widens the sum to long before it is reported.
        Pine.Unity.IOSGameCenter._this.ReportScore(saveGame.currentQuestGroup + 1L, "SD_03");
        GoogleService._this.ReportScore((long)saveGame.highScore, "YOUR_GOOGLE_PLAY_LEADERBOARD_ID");
        AchivementConfig._this.ReportAchivement();
        Firebase_Analytics.Analytics_Coin_Tracking(MainCharacter._this.GetCurrentCoin());
        HudManager._this.CloseDarkScreen();

    }
    /// <summary>
    /// Each label is rewritten only when its value differs from the cached old value, which avoids
    /// formatting strings every frame.
    /// </summary>
    public void TopHudLateUpdate()
    {
        if (!_isInited)
            return;
        if (state == 1)
        {
            double tmpCoin = saveGame.currentCoin;
            if (tmpCoin != oldCoin)
            {
                _strCoin.text = tmpCoin.ToString("n0");
                oldCoin = tmpCoin;
            }
            double tmpStar = saveGame._star;
            if (tmpStar != oldStar)
            {
                _strStar.text = tmpStar.ToString("n0");
                oldStar = tmpStar;

            }
            if (!SegmentManager._this._isSpecialEvent)
            {
                double tmpScore = mainChar.GetCurrentScore();
                if (tmpScore != oldScore)
                {
                    _strScore.text = tmpScore.ToString("n0");
                    oldScore = tmpScore;
                }
                double tmpMeter = mainChar.GetCurrentDistance();
                if (tmpMeter != oldMet)
                {
                    oldMet = tmpMeter;
                    // Runs only on frames where the distance changed, and that changed distance is
                    // passed to the quest.
                    UpdateDailyQuest(tmpMeter);
                }
                // Example with a saved best of 1000: at a score of 500 the label fades in
                // (HS_SHOW), at 800 it starts blinking (HS_80_PER), and at 1001 it stops blinking
                // and changes colour (HS_NOW). Each case checks only its own threshold, so at most
                // one step is taken per frame.
                switch (stateHighScore)
                {
                    case StateHighScore.HS_OFF:
                        // Division is in double. With a best of 0 and any positive score the ratio
                        // is infinity and passes; with both at 0 it is NaN, every comparison is
                        // false, and the state stays HS_OFF.
                        if (tmpScore / (saveGame.highScore) >= 0.5)
                        {
                            PlayOnHighScore();
                            stateHighScore = StateHighScore.HS_SHOW;
                        }
                        break;
                    case StateHighScore.HS_SHOW:
                        if (tmpScore / saveGame.highScore >= 0.8f)
                        {
                            stateHighScore = StateHighScore.HS_80_PER;
                            PlayBlinkingHighScore();
                            _strHighScore.color = colorHighScore80;
                        }
                        break;
                    case StateHighScore.HS_80_PER:
                        if (tmpScore > saveGame.highScore)
                        {
                            stateHighScore = StateHighScore.HS_NOW;
                            // The "New Highscore!" popup is skipped when the stored best is 0, for
                            // example on a first run.
                            if (SaveGame._this.dataSaveDetail.highScore > 0)
                            {
                                EffectInstantGame.Instance.AddNewHighScore("New Highscore!");
                            }
                            _strScore.color = colorScoreNow;
                            StopBlinking();
                            _strHighScore.color = colorHighScoreNow;
                        }
                        break;
                    case StateHighScore.HS_NOW:
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Kills earlier tweens first so loops do not stack, then fades alpha between 0.2 and 1 forever
    /// (-1 loops, yoyo) until StopBlinking kills it.
    /// </summary>
    private void PlayBlinkingHighScore()
    {
        _strHighScore.GetComponent<CanvasGroup>().DOKill();
        _strHighScore.GetComponent<CanvasGroup>().alpha = 0.2f;
        _strHighScore.GetComponent<CanvasGroup>().DOFade(1f, 0.5f).SetLoops(-1, LoopType.Yoyo);

    }

    public void UpdateCoin()
    {
        _strCoin.text = saveGame.currentCoin.ToString("n0");
        _strStar.text = saveGame._star.ToString("n0");
    }
    public void UpdateAddCoin(double coin)
    {
        _strCoin.text = (coin).ToString("n0");
    }
    public void UpdateAddStart(double star)
    {
        _strStar.text = (star).ToString("n0");
    }
    public bool IsNewHighScore()
    {
        return isNewHighScore;
    }

    /// <summary>
    /// Re-reads the save object from SaveGame, because a cached saveGame reference would still
    /// point at the old data after it is replaced.
    /// </summary>
    public void SynNewValue()
    {
        saveGame = SaveGame._this.dataSaveDetail;
        _strCoin.text = saveGame.currentCoin.ToString("n0");
        _strScore.text = "0";
        _strStar.text = saveGame._star.ToString("n0");
        _strHighScore.text = saveGame.highScore.ToString("n0");
    }

    /// <summary>
    /// Sends the distance still needed, clamped so it never goes below zero. Example: max 500 and
    /// distance 620 give -120, which is clamped to 0. This only runs while a daily quest is active
    /// and saved as Doing.
    /// </summary>
    public void UpdateDailyQuest(double distance)
    {
        if (HudController.Instance._dailyQuest.DoingDailyQuest && (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing))
        {
            double dis = HudController.Instance._dailyQuest.GetCurrentMaxDistance() - distance;
            if (dis < 0)
            {
                dis = 0;
            }
            HudController.Instance._dailyQuest.UpdateDistance(dis, distance);
        }
    }

    #region Desplay Multi

    /// <summary>
    /// The largest multiplier now shown in each popup. Each value returns to 0 when its popup
    /// finishes fading, so a smaller multiplier is accepted only after that.
    /// </summary>
    private float oldMullScore = 0, oldMullCoin = 0, oldMullStar = 0;
    /// <summary>
    /// A value below the one on screen is ignored. Example: with x3 showing, x2 is dropped, but an
    /// equal or larger value restarts the popup. When more is true the text is green with g =
    /// 195/255 (about 0.765).
    /// </summary>
    public void ShowMullStar(float mull, bool more)
    {
        if (mull >= oldMullStar)
        {
            oldMullStar = mull;
            _strMulStar.text = "x " + mull.ToString();
            if (more)
            {
                Color green = Color.green;
                green.g = 195.0f / 255.0f;
                _strMulStar.color = green;
            }
            else
            {
                _strMulStar.color = Color.white;
            }
            PlayMulStar();
        }
    }
    /// <summary>
    /// One cycle takes about 1.6 s: 0.3 s fade-in, 1 s hold, 0.3 s fade-out, then hide. DOKill
    /// cancels a running cycle, and its reset of oldMullStar never fires, so the newer value stays
    /// as the threshold.
    /// </summary>
    void PlayMulStar()
    {
        _baseStar.DOKill();
        _baseStar.gameObject.SetActive(true);
        _baseStar.DOFade(1f, 0.3f).OnComplete(() =>
        {
            _baseStar.DOFade(0f, 0.3f).SetDelay(1f).OnComplete(() =>
            {
                _baseStar.gameObject.SetActive(false);
                oldMullStar = 0;
            });
        });
    }


    public void ShowMullCoin(float mull, bool more)
    {
        if (mull >= oldMullCoin)
        {
            oldMullCoin = mull;
            _strMulCoin.text = "x " + mull.ToString();
            if (more)
            {
                Color green = Color.green;
                green.g = 195.0f / 255.0f;
                _strMulCoin.color = green;
            }
            else
            {
                _strMulCoin.color = Color.white;
            }
            PlayMulCoin();
        }
    }

    /// <summary>
    /// Same 1.6 s cycle as PlayMulStar, applied to the coin popup and oldMullCoin.
    /// </summary>
    void PlayMulCoin()
    {
        _baseCoin.DOKill();
        _baseCoin.gameObject.SetActive(true);
        _baseCoin.DOFade(1f, 0.3f).OnComplete(() =>
        {
            _baseCoin.DOFade(0f, 0.3f).SetDelay(1f).OnComplete(() =>
            {
                _baseCoin.gameObject.SetActive(false);
                oldMullCoin = 0;
            });
        });
    }
    /// <summary>
    /// Score multipliers are not shown during special events, and oldMullScore is left unchanged
    /// then.
    /// </summary>
    public void ShowMullScore(float mull, bool more)
    {
        if (!SegmentManager._this._isSpecialEvent)
        {
            if (mull >= oldMullScore)
            {
                oldMullScore = mull;
                _strMulScore.text = "x " + mull.ToString();
                if (more)
                {
                    Color green = Color.green;
                    green.g = 195.0f / 255.0f;
                    _strMulScore.color = green;
                }
                else
                {
                    _strMulScore.color = Color.white;
                }
                PlayMulScore();
            }
        }
    }
    void PlayMulScore()
    {
        _baseScore.DOKill();
        _baseScore.gameObject.SetActive(true);
        _baseScore.DOFade(1f, 0.3f).OnComplete(() =>
        {
            _baseScore.DOFade(0f, 0.3f).SetDelay(1f).OnComplete(() =>
            {
                _baseScore.gameObject.SetActive(false);
                oldMullScore = 0;
            });
        });
    }
    #endregion Desplay Multi

    #region Chest

    /// <summary>
    /// Ignored while a chest is already flying, so only one flight runs at a time. The world
    /// position becomes a viewport point (0 to 1) and is then scaled to screen pixels. Example:
    /// viewport (0.5, 0.25) on a 1080x1920 screen gives (540, 480).
    /// </summary>
    public void StartCollectChest(Vector3 positionStart)
    {
        if (!_chestFly.gameObject.activeSelf)
        {
            _chestFly.gameObject.SetActive(true);
            _chestFly.transform.localScale = new Vector3(0.75f, 0.75f);
            Vector3 viewPos = Camera.main.WorldToViewportPoint(positionStart);
            float x = viewPos.x * Screen.width;
            float y = viewPos.y * Screen.height;
            Vector2 start = new Vector2(x, y);
            _chestFly.gameObject.transform.position = start;

            // The icon's animation is turned off so the static chest sprite shows during the
            // flight; PlayChestCollect turns it back on at the end.
            _chestIcon.GetComponent<Animation2DUI>().enabled = false;
            _chestIcon.sprite = _chestSp;

            StartCoroutine(PlayChestCollect());
        }
    }
    /// <summary>
    /// Pops the icon up 50 units and scales it toward 1.5. After 0.15 s, before the first tweens
    /// end, it flies to the chest slot for 0.7 s while shrinking to 0.5. It then swaps to the slot
    /// with glow and sound, and pulses the slot to 1.25 and back to 1 over 0.4 s.
    /// </summary>
    IEnumerator PlayChestCollect()
    {
        float timePlay = 0.5f;
        _chestFly.DOScale(new Vector3(1.5f, 1.5f, 1.5f), timePlay).SetEase(Ease.OutBack);

        Vector3 pos = _chestFly.gameObject.transform.position;
        pos.y += 50;
        _chestFly.DOMove(pos, timePlay).SetEase(Ease.OutQuart);

        yield return new WaitForSeconds(timePlay * 0.3f);

        timePlay = 0.7f;
        _chestFly.DOMove(_chestCollect.transform.position, timePlay).SetEase(Ease.InQuart);
        _chestFly.DOScale(new Vector3(0.5f, 0.5f, 0.5f), timePlay).SetEase(Ease.InOutQuart);
        yield return new WaitForSeconds(timePlay);
        _chestFly.gameObject.SetActive(false);
        _chestCollect.gameObject.SetActive(true);
        _chestGlow.gameObject.SetActive(true);
        CharacterSoundPlay._this.PlaySoundCoinPickup();

        timePlay = 0.2f;
        _chestCollect.DOScale(new Vector3(1.25f, 1.25f, 1.25f), timePlay);
        yield return new WaitForSeconds(timePlay);
        timePlay = 0.2f;
        _chestCollect.DOScale(new Vector3(1f, 1f, 1f), timePlay);
        yield return new WaitForSeconds(timePlay);

        _chestIcon.GetComponent<Animation2DUI>().enabled = true;
        _chestIcon.GetComponent<Animation2DUI>().Play(false, true, true);

    }
    #endregion

    #region Shard
    /// <summary>
    /// Same guard and screen-position conversion as StartCollectChest, for the shard icon.
    /// </summary>
    public void StartCollectShard(Vector3 positionStart)
    {
        if (!_shardFly.gameObject.activeSelf)
        {
            _shardFly.gameObject.SetActive(true);
            _shardFly.transform.localScale = new Vector3(0.75f, 0.75f);
            Vector3 viewPos = Camera.main.WorldToViewportPoint(positionStart);
            float x = viewPos.x * Screen.width;
            float y = viewPos.y * Screen.height;
            Vector2 start = new Vector2(x, y);
            _shardFly.gameObject.transform.position = start;


            StartCoroutine(PlayShardCollect());
        }
    }
    /// <summary>
    /// Follows the chest timing but grows only to 1 and shows no glow. The shard count label is
    /// updated only at the end, after the pulse.
    /// </summary>
    IEnumerator PlayShardCollect()
    {
        float timePlay = 0.5f;
        _shardFly.DOScale(new Vector3(1f, 1f, 1f), timePlay).SetEase(Ease.OutBack);

        Vector3 pos = _shardFly.gameObject.transform.position;
        pos.y += 50;
        _shardFly.DOMove(pos, timePlay).SetEase(Ease.OutQuart);

        yield return new WaitForSeconds(timePlay * 0.3f);

        timePlay = 0.7f;
        _shardFly.DOMove(_shardCollect.transform.position, timePlay).SetEase(Ease.InQuart);
        _shardFly.DOScale(new Vector3(0.5f, 0.5f, 0.5f), timePlay).SetEase(Ease.InOutQuart);
        yield return new WaitForSeconds(timePlay);
        _shardFly.gameObject.SetActive(false);
        _shardCollect.gameObject.SetActive(true);
        CharacterSoundPlay._this.PlaySoundCoinPickup();
        timePlay = 0.2f;
        _shardCollect.DOScale(new Vector3(1.25f, 1.25f, 1.25f), timePlay);
        yield return new WaitForSeconds(timePlay);
        timePlay = 0.2f;
        _shardCollect.DOScale(new Vector3(1f, 1f, 1f), timePlay);
        yield return new WaitForSeconds(timePlay);

        _strShard.text = MainCharacter._this.GetCurrentShard().ToString("n0");

    }


    #endregion Shard
}
