/*
 * Leaderboard screen with Tournament and Friend tabs. Its Instance also supplies the rank sprites
 * and the static avatar downloader used by HudFriendList. If the save data shows no Facebook
 * login, InitIn opens a login dialog; otherwise it runs InitShop. When Firebase_Auth reports
 * COMPLETE, InitShop copies the high score into the player's own info, updates and sorts the local
 * friend list, fills _tagFriendList and requests friends from Firebase_Data. It ends by showing
 * the Friend tab without the transition. SwitchTag highlights the selected tab and animates the
 * panels with DOTween through the PlayIn and PlayOut coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudTopRun : BaseHUDScreen {

	public static HudTopRun Instance;

	public RectTransform _rectButton;

	/// <summary>
	/// Indexed by (int)Tag, so element 0 is Tournament and element 1 is Friend.
	/// </summary>
	public ButtonTitle[] _listTag = new ButtonTitle[2];
	private Tag _tag;

	public HudFriendList _tagFriendList;
	public RectTransform _tagTournament;

	public RectTransform _loading;

	[Header ("Data")]
	public Sprite _rice1;
	public Sprite _rice2;
	public Sprite _rice3;

	public Sprite _rank1;
	public Sprite _rank2;
	public Sprite _rank3;

	public enum Tag
	{
		Tournament,
		Friend,
	}

	private enum DirecMove
	{
		Left_To_Right,
		Right_To_Left
	}

	private int _oldType;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {

		// Start also calls InitShop, so it can run both here and later from InitIn.
		InitShop ();

		if (DeviceSpecific.IphoneX ()) {
			_rectButton.anchoredPosition = new Vector2 (0, -65);
		}


	}


	public override void InitIn()
	{
		if (!SaveGame._this.dataSaveDetail._isLoginFB) {
			//login
			HudController.Instance.InitDialog (Dialog.TypeDialog.Login_FB, "Join your Friends!", string.Empty, null, null, false, false, string.Empty, string.Empty);
		} else {
			InitShop ();
		}
	}

	public override void InitOut()
	{
		
	} 

	public void InitShop()
	{

		_oldType = 0;

		// The loading indicator stays visible unless the login state is COMPLETE.
		_loading.gameObject.SetActive (true);

		if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE) {

			_loading.gameObject.SetActive (false);

			// The player's own score is updated before sorting, so their entry is ranked by the
			// current high score.
			SocialController.Instance._myInfo._Score = SaveGame._this.dataSaveDetail.highScore;

			LocalFriendList.Instance.UpdateMyScore (SocialController.Instance._myInfo);

			LocalFriendList.Instance.SortTopScore();

			//init list
			_tagFriendList.Init (LocalFriendList.Instance._saveDetail._listFriend);

			//request firebase
			Firebase_Data.Instance.GetFriend ();
		}

		//visual
		SwitchTag(Tag.Friend, false);

	}

	//button
	public void OnClickButtonFriend()
	{
		CharacterSoundPlay._this.PlaySoundButton ();

		SwitchTag (Tag.Friend, true);
	}

	public void OnClickButtonTournament()
	{
		CharacterSoundPlay._this.PlaySoundButton ();

		SwitchTag (Tag.Tournament, true);
	}

	//SwitchTag

	public void SwitchTag(Tag tag, bool playEffect)
	{

		// _tag starts as Tournament, the enum default, so the first switch to Friend counts as a
		// change.
		Tag oldTag = _tag;

		_tag = tag;

		// Every tab button is disabled and then only the selected one is re-enabled, leaving
		// exactly one highlighted.
		for (int i = 0; i < _listTag.Length; i++) {
			_listTag [i].Disable (20);
		}

		_listTag [(int)_tag].Enable (24);;

		//visual

		if (playEffect) {

			// Tapping the current tab refreshes the buttons but skips the animation.
			if (oldTag == _tag) {
				return;
			}
			DirecMove moveIn = DirecMove.Left_To_Right;
			DirecMove moveOut = DirecMove.Left_To_Right;

			// Friend to Tournament: Friend slides out to x -300 and Tournament enters from x 200.
			// Tournament to Friend: Tournament slides out to x 300 and Friend enters from x -200.
			if (_tag < oldTag) {
				moveIn = DirecMove.Left_To_Right;
				moveOut = DirecMove.Left_To_Right;
			} else {

				moveIn = DirecMove.Right_To_Left;
				moveOut = DirecMove.Right_To_Left;
			}


			switch (oldTag) {
			case Tag.Friend:

				StartCoroutine (PlayOut (_tagFriendList.GetComponent<RectTransform> (), _tagFriendList.GetComponent<CanvasGroup> (), moveOut));
				break;
			case Tag.Tournament:

				StartCoroutine (PlayOut (_tagTournament.GetComponent<RectTransform> (), _tagTournament.GetComponent<CanvasGroup> (), moveOut));
				break;
			}



			switch (_tag) {
			case Tag.Friend:

				if (_tagTournament.gameObject.activeSelf) {
					_tagTournament.gameObject.SetActive (false);
				}

				StartCoroutine (PlayIn (_tagFriendList.GetComponent<RectTransform> (), _tagFriendList.GetComponent<CanvasGroup> (), moveIn));
				break;
			case Tag.Tournament:



				if (_tagFriendList.gameObject.activeSelf) {
					_tagFriendList.gameObject.SetActive (false);
				}

				StartCoroutine (PlayIn (_tagTournament.GetComponent<RectTransform> (), _tagTournament.GetComponent<CanvasGroup> (), moveIn));
				break;
			}

		} else {
			// Without the effect, Friend still fades and slides in from x -200 after 0.2 s, while
			// Tournament is simply activated.
			switch (_tag) {
			case Tag.Friend:

				if (_tagTournament.gameObject.activeSelf) {
					_tagTournament.gameObject.SetActive (false);
				}

				StartCoroutine (PlayIn (_tagFriendList.GetComponent<RectTransform> (), _tagFriendList.GetComponent<CanvasGroup> (), DirecMove.Right_To_Left));
				break;
			case Tag.Tournament:

				if (_tagFriendList.gameObject.activeSelf) {
					_tagFriendList.gameObject.SetActive (false);
				}

				_tagTournament.gameObject.SetActive (true);
				break;
			}
		}

	}

	private IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
	{
		// The 0.2 s wait lets PlayOut start first. DOKill then stops any earlier fade on the same
		// CanvasGroup so the two tweens don't fight.
		yield return new WaitForSeconds (0.2f);

		canvas.DOKill ();
		rect.gameObject.SetActive (true);
		canvas.alpha = 0f;

		int posX = -200;


		if (direc == DirecMove.Left_To_Right) {
			posX = 200;
		} 





		Vector2 posNew = new Vector2(posX, rect.anchoredPosition.y);
		rect.anchoredPosition = posNew;

		rect.DOAnchorPosX (0f, 0.75f).SetEase (Ease.OutCubic);
		canvas.DOFade (1f, 0.75f).SetEase (Ease.InOutCubic);
	}

	private IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc)
	{

		int posX = 300;

		if (direc == DirecMove.Left_To_Right) {
			posX = -300;
		} 

		// Waits one frame, then moves and fades out over 0.5 s, deactivating the panel once the
		// fade completes.
		yield return null;

		rect.DOAnchorPosX ((float)posX, 0.5f).SetEase (Ease.OutCubic);
		canvas.DOFade (0f, 0.5f).SetEase (Ease.InOutCubic).OnComplete(()=>{
			rect.gameObject.SetActive (false);
		});

	}
		
	//download

	public static IEnumerator DownloadAvatar(Image avatar, string url, float time = 0f)
	{
		// The optional delay lets callers stagger several downloads.
		yield return new WaitForSeconds (time);

		Debug.Log("Download texture " + url);
		WWW www = new WWW(url);
		yield return www;


		// The avatar is changed only when some bytes arrived. A null texture falls back to the
		// default avatar when one is set. Exceptions are logged and not rethrown, so the previous
		// sprite stays.
		if (www.isDone && www.bytesDownloaded > 0) {

			try {
				Texture2D tex = www.texture;
				if (tex != null) {
					avatar.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
				} else {
					if (GameManagerConrol.Instance._defaultAvatarSprite != null) {
						avatar.sprite = GameManagerConrol.Instance._defaultAvatarSprite;
					}
				}
			} catch (System.Exception ex) {
				Debug.LogException (ex);
			}

		}

	}


}
