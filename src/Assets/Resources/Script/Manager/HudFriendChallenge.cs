/*
 * Shows a short-lived comparison card between the player and one friend, with rank badges, names,
 * scores and avatars taken from LocalFriendList. On Start the card fades in and a share cooldown
 * bar drains over five seconds; when it empties, the card fades out on its own. Pressing share
 * stops that drain so the card stays up, captures the screen to a PNG and passes it to
 * NativeShare. Closing hands control back to HudManager and HudController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using Pine;
using Pine.Util;
using Firebase.Analytics;

public class HudFriendChallenge : MonoBehaviour {
	public RectTransform _rectShare;
	public Image _shareCooldown;
	public FriendInterface _my;
	public FriendInterface _friend;

	public Sprite _rice1;
	public Sprite _rice2;
	public Sprite _rice3;

	public Sprite _rank1;
	public Sprite _rank2;
	public Sprite _rank3;

	/// <summary>
	/// Each first holds a list index, then is overwritten with the 1-based rank used for the badge
	/// and rank text.
	/// </summary>
	int _myRank;
	int _friendRank;

	private void Start () {
		Init ();
	}

	void Init () {
		Default ();
	}

	void Default () {
		LocalFriendList.Instance.SortTopScore ();
		gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		_myRank = LocalFriendList.Instance.GetCurrentRank ();
		_friendRank = LocalFriendList.Instance.GetCurrentRank (HudController.Instance._friendID);

		AddMyInfo ();
		AddFriendInfo ();

		_shareCooldown.fillAmount = 1;
		gameObject.GetComponent<CanvasGroup> ().DOFade (1, 0.5f);
		// The fill runs from 1 to 0 over 5 s; its completion is the auto-close.
		_shareCooldown.DOFillAmount (0, 5).OnComplete (() =>
			OnButtonOut ()
		);
	}

	public void AddMyInfo () {
		UserInfo info = LocalFriendList.Instance._saveDetail._listFriend[_myRank];
		_my._name.text = HudFriendList.TrimName (info._Name);

		// Ranks 1 to 3 get yellow, white or a custom RGB tint plus their rice and rank images. Any
		// other rank keeps white at the reduced alpha and hides those images.
		Color rankName = Color.white;
		rankName.a = StaticFunction.GetValueColor (150);

		_myRank = LocalFriendList.Instance.GetCurrentRankFriend () + 1;
		if (_myRank == 1) {
			_my._left.sprite = _rice1;
			_my._right.sprite = _rice1;
			_my._imgRank.sprite = _rank1;
			rankName = Color.yellow;
		} else if (_myRank == 2) {
			_my._left.sprite = _rice2;
			_my._right.sprite = _rice2;
			_my._imgRank.sprite = _rank2;
			rankName = Color.white;
		} else if (_myRank == 3) {
			_my._left.sprite = _rice3;
			_my._right.sprite = _rice3;
			_my._imgRank.sprite = _rank3;
			rankName = new Color (StaticFunction.GetValueColor (201), StaticFunction.GetValueColor (102), StaticFunction.GetValueColor (12));
		} else {
			_my._left.gameObject.SetActive (false);
			_my._right.gameObject.SetActive (false);
			_my._imgRank.gameObject.SetActive (false);
		}

		_my._left.SetNativeSize ();
		_my._right.SetNativeSize ();
		_my._imgRank.SetNativeSize ();

		_my._rank.text = _myRank.ToString ();
		// The player's score comes from the live run, while the friend's comes from the saved
		// entry.
		_my._score.text = MainCharacter._this.GetCurrentScore ().ToString ("n0");

		_my._name.color = rankName;
		_my._score.color = rankName;
		// The download runs as a coroutine on this object, so it stops if the object is destroyed
		// or deactivated first.
		StartCoroutine (HudTopRun.DownloadAvatar (_my._avatar, info._AvatarURL));
	}

	public void AddFriendInfo () {
		UserInfo info = LocalFriendList.Instance._saveDetail._listFriend[_friendRank];
		_friend._name.text = HudFriendList.TrimName (info._Name);

		Color rankName = Color.white;
		rankName.a = StaticFunction.GetValueColor (150);

		_friendRank = LocalFriendList.Instance.GetCurrentRankFriend (HudController.Instance._friendID) + 1;
		if (_friendRank == 1) {
			_friend._left.sprite = _rice1;
			_friend._right.sprite = _rice1;
			_friend._imgRank.sprite = _rank1;
			rankName = Color.yellow;
		} else if (_friendRank == 2) {
			_friend._left.sprite = _rice2;
			_friend._right.sprite = _rice2;
			_friend._imgRank.sprite = _rank2;
			rankName = Color.white;
		} else if (_friendRank == 3) {
			_friend._left.sprite = _rice3;
			_friend._right.sprite = _rice3;
			_friend._imgRank.sprite = _rank3;
			rankName = new Color (StaticFunction.GetValueColor (201), StaticFunction.GetValueColor (102), StaticFunction.GetValueColor (12));
		} else {
			_friend._left.gameObject.SetActive (false);
			_friend._right.gameObject.SetActive (false);
			_friend._imgRank.gameObject.SetActive (false);
		}

		_friend._left.SetNativeSize ();
		_friend._right.SetNativeSize ();
		_friend._imgRank.SetNativeSize ();

		_friend._rank.text = _friendRank.ToString ();
		_friend._score.text = info._Score.ToString ("n0");

		_friend._name.color = rankName;
		_friend._score.color = rankName;
		StartCoroutine (HudTopRun.DownloadAvatar (_friend._avatar, info._AvatarURL));
	}

	public void OnButtonShare () {
		// DOKill(false) stops the drain without completing it, so its OnComplete auto-close does
		// not fire.
		_shareCooldown.DOKill (false);
		StartCoroutine (ShareImageShot());
	}

	public void OnButtonOut () {
		// The follow-up HUD calls wait until the fade-out has finished.
		gameObject.GetComponent<CanvasGroup> ().DOFade (0, 0.5f).OnComplete (() => {
			HudManager._this.CheckShowRelic();
			HudController.Instance.LoadFriendChallenge(0);
		});
	}

	IEnumerator ShareImageShot () {
		// Waiting for end of frame lets rendering finish, so ReadPixels copies the fully drawn
		// screen.
		yield return new WaitForEndOfFrame ();
		Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();

		byte[] dataToSave = screenTexture.EncodeToPNG ();
		// The file name is the same every time, so each share overwrites the previous capture.
		string destination = Path.Combine (Application.persistentDataPath, "capture.png");
		File.WriteAllBytes (destination, dataToSave);
		yield return null;
		if (File.Exists (destination)) {
			NativeShare.Share (destination, true, string.Empty, string.Empty);
		}
	}
}
