/*
 * Builds the ranked friend list shown on screen. Init destroys the previous entries, then calls
 * AddFriend for each user not flagged _localFriend, in list order, so ranks follow whatever order
 * the caller sorted. AddFriend instantiates a copy of _friendItem, styles the top three ranks with
 * HudTopRun's sprites and colours, starts an avatar download on HudTopRun, and parents the copy
 * under _content. Horizontal scrolling is enabled only when there are six or more entries.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HudFriendList : MonoBehaviour {

	public ScrollRect _scrollRect;

	public RectTransform _content;

	public FriendInterface _friendItem;

	public List<FriendInterface> _listFriend;

	public RectTransform _loading;
	private int countRank;




	private void Awake()
	{

		_listFriend = new List<FriendInterface> ();


	
	}

	public void Init(List<UserInfo> list)
	{

		// countRank is reset here and incremented after each AddFriend, so calling AddFriend on
		// its own continues numbering from the last rank added.
		countRank = 1;

		if (_listFriend != null) {
			for (int i = _listFriend.Count - 1; i >= 0; i--) {

				Destroy (_listFriend [i].gameObject);
			
				_listFriend.RemoveAt (i);
			}

			_listFriend.Clear ();
		}

		//add

		for (int i = 0; i < list.Count; i++) {
			// Skipped entries don't use up a rank, e.g. [A local, B, C] gives B rank 1 and C rank
			// 2.
			if (!list [i]._localFriend) {
				AddFriend (list [i]);
			}
		}



		// With 0–5 entries, horizontal scrolling is turned off.
		if (_listFriend.Count < 6) {
			_scrollRect.horizontal = false;
		}
		else 
		{
			_scrollRect.horizontal = true;
		}


	}

	/// <summary>
	/// Names longer than 9 characters keep their first 9 characters plus "...", e.g. "Christopher"
	/// becomes "Christoph...". Names of exactly 9 characters pass unchanged. name must be non-null
	/// because Length is read.
	/// </summary>
	public static string TrimName(string name)
	{
		System.Text.StringBuilder str = new System.Text.StringBuilder ();

		if (name.Length > 9) {
			string newName = name.Substring (0, 9);
			str.Append (newName);
			str.Append ("...");
		} else {
			str.Append (name);
		}

		return str.ToString ();
	}

	public void AddFriend(UserInfo user)
	{

		FriendInterface obj = (FriendInterface)Instantiate (_friendItem);

		if (DeviceSpecific.IphoneX ()) {
			obj.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		}

		obj._name.text = TrimName(user._Name);

		Color c = Color.white;
		c.a = Pine.Util.StaticFunction.GetValueColor (150);

		if (countRank == 1) {
			obj._left.sprite = HudTopRun.Instance._rice1;
			obj._right.sprite = HudTopRun.Instance._rice1;
			obj._imgRank.sprite = HudTopRun.Instance._rank1;

			c = Color.yellow;


		} else if (countRank == 2) {
			obj._left.sprite = HudTopRun.Instance._rice2;
			obj._right.sprite = HudTopRun.Instance._rice2;
			obj._imgRank.sprite = HudTopRun.Instance._rank2;

			c = Color.white;


		} else if (countRank == 3) {
			obj._left.sprite = HudTopRun.Instance._rice3;
			obj._right.sprite = HudTopRun.Instance._rice3;
			obj._imgRank.sprite = HudTopRun.Instance._rank3;

			c = new Color(Pine.Util.StaticFunction.GetValueColor(201),Pine.Util.StaticFunction.GetValueColor(102),Pine.Util.StaticFunction.GetValueColor(12));


		} else {
			// Ranks 4 and above hide the medal images and keep the translucent white colour set
			// above.
			obj._left.gameObject.SetActive(false);
			obj._right.gameObject.SetActive (false);
			obj._imgRank.gameObject.SetActive (false);
		}

		obj._left.SetNativeSize();
		obj._right.SetNativeSize();
		obj._imgRank.SetNativeSize ();

		obj._rank.text = countRank.ToString ();
		obj._score.text = user._Score.ToString ("n0");

		obj._name.color = c;
		obj._score.color = c;

		// A random 0–1 s delay staggers the downloads. The coroutine runs on HudTopRun.Instance,
		// so that object must exist and be active.
		HudTopRun.Instance.StartCoroutine(HudTopRun.DownloadAvatar(obj._avatar, user._AvatarURL, Random.Range(0f ,1f)));


		// Passing false keeps the prefab's local layout, including the 0.9 iPhone X scale set
		// earlier.
		obj.transform.SetParent (_content.transform, false);

		_listFriend.Add (obj);

		countRank++;

	}


}
