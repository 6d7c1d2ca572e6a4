/*
 * Runs the end-of-run result screen. StartResult records where the banner and side images are laid
 * out. InitValue then resets and hides everything and snapshots score, coins and shards.
 * PlayResult runs on HudController: it animates these in, awards random shards and reveals the
 * buttons, then a countdown closes the screen unless Review or Share cancels it. Closing fades the
 * panel out, opens boost selection on restart or returns to the main menu, and destroys
 * HudController's result instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudResult : MonoBehaviour
{
	public CanvasGroup _canvas;

	[Header("your score")]
	public Image _yourScore;

	public Text _score;

	public Image _left;

	public Image _right;

	public Font _fontScore;

	public Font _fontHighScore;

	public Sprite _spScore;

	public Sprite _spHighScore;

	public Sprite _spRice;

	public Sprite _spRiceHigh;

	public RectTransform _rectCoin;

	public RectTransform _rectShard;

	public Text _strCoin;

	[Header("Button")]
	public RectTransform _rectTop;

	public CanvasGroup _canvasButton;

	public RectTransform _btReview;

	public RectTransform _btShare;

	public RectTransform _btRestart;

	public Image _colReaction;

	public Image _colStart;

	public Image _colShare;

	public ShardLootInterface _shardLootInterface;

	public Button _btContinue;

	private bool _isPlayEffect;

	/// <summary>
	/// These are the layout positions recorded in StartResult; PlayResult starts the elements
	/// offset from them and tweens them back.
	/// </summary>
	private Vector3 _targetScore;

	private Vector3 _targetRiceLeft;

	private Vector3 _targetRiceRight;

	/// <summary>
	/// Run totals are snapshotted in InitValue; the score and coin counters tween up to them, and
	/// _shardLoot feeds the shard roll.
	/// </summary>
	private double _scoreRune;

	private double _coinLoot;

	private double _shardLoot;

	public void InitValue()
	{
		_canvas.alpha = 1f;
		_scoreRune = MainCharacter._this.GetCurrentScore();
		_coinLoot = MainCharacter._this.GetCurrentCoin();
		_shardLoot = MainCharacter._this.GetCurrentShard();
		this._score.text = _scoreRune.ToString("n0");
		// A new high score swaps the banner, side images and score font to their high-score
		// variants.
		if (MainTopHud.Instance.IsNewHighScore())
		{
			_yourScore.sprite = _spHighScore;
			_left.sprite = _spRiceHigh;
			_right.sprite = _spRiceHigh;
			_score.font = _fontHighScore;
		}
		else
		{
			_yourScore.sprite = _spScore;
			_left.sprite = _spRice;
			_right.sprite = _spRice;
			_score.font = _fontScore;
		}
		// Everything starts transparent or hidden so PlayResult can reveal it step by step; the
		// three fills start full for the countdown.
		_score.GetComponent<CanvasGroup>().alpha = 0f;
		_yourScore.SetNativeSize();
		_yourScore.GetComponent<CanvasGroup>().alpha = 0f;
		_left.GetComponent<CanvasGroup>().alpha = 0f;
		_right.GetComponent<CanvasGroup>().alpha = 0f;
		_canvasButton.alpha = 0f;
		_canvasButton.gameObject.SetActive(false);
		_canvasButton.interactable = false;
		_btContinue.gameObject.SetActive(false);
		_btContinue.interactable = false;
		_btReview.gameObject.SetActive(false);
		_btShare.gameObject.SetActive(false);
		_colReaction.fillAmount = 1f;
		_colStart.fillAmount = 1f;
		_colShare.fillAmount = 1f;
		_rectCoin.GetComponent<CanvasGroup>().alpha = 0f;
		_strCoin.text = "0";
	}

	public void StartResult()
	{
		_isPlayEffect = false;
		HudController.Instance.SetOffBoost();
		TouchControl._this.SetTouchControlCanTouch(true);
		// These are read before PlayResult moves the elements, so the tweens have the laid-out
		// positions as their end points.
		_targetScore = _yourScore.transform.localPosition;
		_targetRiceLeft = _left.transform.localPosition;
		_targetRiceRight = _right.transform.localPosition;
		InitValue();
		// Started on HudController, so the coroutine belongs to that object rather than to this
		// one.
		HudController.Instance.StartCoroutine(PlayResult());
	}

	private IEnumerator PlayResult()
	{
		// The base step is 0.75 s and the waits below are fractions of it, e.g. 0.1875 s before
		// the side images and 1.125 s before the coins.
		float time = 0.75f;
		// Special events skip the whole score sequence and only show a trimmed button panel
		// without the top section or restart button.
		if (!SegmentManager._this._isSpecialEvent)
		{
			Vector3 pos2 = _targetScore;
			pos2.y += 100f;
			_yourScore.transform.localPosition = pos2;
			LeanTween.value(_yourScore.gameObject, pos2.y, _targetScore.y, time).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate(float val)
			{
				pos2 = new Vector2(pos2.x, val);
				_yourScore.transform.localPosition = pos2;
			});
			LeanTween.alphaCanvas(_yourScore.GetComponent<CanvasGroup>(), 1f, time).setEase(LeanTweenType.easeOutQuart);
			yield return new WaitForSeconds(time / 4f);
			Vector3 targetL = _targetRiceLeft;
			Vector3 targetR = _targetRiceRight;
			Vector2 size = _score.GetComponent<RectTransform>().sizeDelta;
			// Wide score text pushes the side images outward by half its width minus 100; a width
			// of 300 moves each one 50 further out.
			if (size.x / 2f > 100f)
			{
				targetL.x -= size.x / 2f - 100f;
				targetR.x += size.x / 2f - 100f;
			}
			// Both side images start at x = 0 and slide apart to their targets.
			Vector3 pos3 = _targetRiceLeft;
			pos3.x = 0f;
			_left.transform.localPosition = pos3;
			_right.transform.localPosition = pos3;
			LeanTween.value(_left.gameObject, pos3.x, targetL.x, time).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate(float val)
			{
				pos3 = new Vector2(val, pos3.y);
				_left.transform.localPosition = pos3;
			});
			LeanTween.alphaCanvas(_left.GetComponent<CanvasGroup>(), 1f, time);
			LeanTween.value(_right.gameObject, pos3.x, targetR.x, time).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate(float val)
			{
				pos3 = new Vector2(val, pos3.y);
				_right.transform.localPosition = pos3;
			});
			LeanTween.alphaCanvas(_right.GetComponent<CanvasGroup>(), 1f, time);
			yield return new WaitForSeconds(time / 3f);
			_score.text = "0";
			CharacterSoundPlay._this.PlaySoundScoreCouting();
			LeanTween.alphaCanvas(_score.GetComponent<CanvasGroup>(), 1f, time / 3f);
			// Counts from 0 up to the score over 0.9375 s, reformatting with thousands separators
			// on every update.
			LeanTween.value(_score.gameObject, 0f, (float)_scoreRune, time * 1.25f).setEase(LeanTweenType.linear).setOnUpdate(delegate(float val)
			{
				_score.text = val.ToString("n0");
			});
			yield return new WaitForSeconds(time * 1.5f);
			_strCoin.text = "0";
			LeanTween.alphaCanvas(_rectCoin.GetComponent<CanvasGroup>(), 1f, time / 2f);
			LeanTween.value(_strCoin.gameObject, 0f, (float)_coinLoot, 0.1f).setEase(LeanTweenType.linear).setOnUpdate(delegate(float val)
			{
				_strCoin.text = val.ToString("n0");
			});
			LeanTween.alphaCanvas(_rectShard.GetComponent<CanvasGroup>(), 1f, time / 2f);
			// Shards are rolled from the snapshotted amount; each result gets its own row under
			// _rectShard and is credited to the character here.
			List<ShardManager.ShardLoot> shards = ShardManager.instance.randomShardLoot(_shardLoot);
			if (shards != null)
			{
				foreach (ShardManager.ShardLoot shard in shards)
				{
					ShardLootInterface shardLoot = UnityEngine.Object.Instantiate(_shardLootInterface);
					shardLoot.LoadShard(shard.charIndex, shard.num);
					shardLoot.gameObject.SetActive(true);
					shardLoot.transform.SetParent(_rectShard);
					shardLoot.transform.localScale = new Vector3(1f, 1f, 1f);
					MainCharacter._this.AddShard(shard.charIndex, shard.num);
				}
			}
			yield return new WaitForSeconds(time);
		}
		else
		{
			_rectTop.gameObject.SetActive(false);
			_btRestart.gameObject.SetActive(false);
			_canvasButton.transform.localPosition = new Vector2(0f, -20f);
		}
		time = 0.75f;
		_canvasButton.gameObject.SetActive(true);
		LeanTween.alphaCanvas(_canvasButton, 1f, time);
		yield return new WaitForSeconds(time);
		_btContinue.gameObject.SetActive(true);
		// After more than five plays, or with a newly unlocked mode, a 3 s countdown drains the
		// three fills and then closes to the main menu; otherwise the screen closes right away.
		if (SaveGame._this.dataSaveDetail._countPlay > 5 || SaveGame._this.dataSaveDetail._isNewUnlockMode)
		{
			LeanTween.value(_colStart.gameObject, _colStart.fillAmount, 0f, 3f).setOnUpdate(delegate(float val)
			{
				_colStart.fillAmount = val;
				_colReaction.fillAmount = val;
				_colShare.fillAmount = val;
			}).setOnComplete((Action)delegate
			{
				CloseResult(false);
			});
		}
		else
		{
			CloseResult(false);
		}
		// Buttons only become clickable after the fade-in wait above.
		_canvasButton.interactable = true;
		_btContinue.interactable = true;
	}

	public void CloseResult(bool isRestart)
	{
		if (!_isPlayEffect)
		{
			StartCoroutine(PlayClose(isRestart));
		}
	}

	private IEnumerator PlayClose(bool isRestart)
	{
		// Stops the auto-close countdown so its completion callback cannot start a second close.
		LeanTween.cancel(_colStart.gameObject);
		LeanTween.alphaCanvas(_canvas, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		base.gameObject.SetActive(false);
		// Restart re-enables the blur camera and opens the Select Boosts dialog; otherwise control
		// returns to the main menu.
		if (isRestart)
		{
			CameraControl._this.EnableBlurCamera();
			HudController.Instance._playEvent = false;
			HudController.Instance._isRestartGame = true;
			HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run, "Select Boosts", string.Empty, null, null, true, true, "No", "Yes");
		}
		else
		{
			HudManager._this.OnButtonTapToMainMenu();
		}
		if (HudController.Instance._hudResult != null)
		{
			UnityEngine.Object.Destroy(HudController.Instance._hudResult.gameObject);
			HudController.Instance._hudResult = null;
		}
	}

	public void OnButtonRestart()
	{
		if (!_isPlayEffect)
		{
			CloseResult(true);
		}
	}

	/// <summary>
	/// Review and Share only cancel the countdown, which keeps the result screen open.
	/// </summary>
	public void OnButtonReview()
	{
		if (!_isPlayEffect)
		{
			LeanTween.cancel(_colStart.gameObject);
		}
	}

	public void OnButtonShare()
	{
		if (!_isPlayEffect)
		{
			LeanTween.cancel(_colStart.gameObject);
		}
	}

	public void OnButtonReturnMenu()
	{
		if (!_isPlayEffect)
		{
			CloseResult(false);
		}
	}
}
