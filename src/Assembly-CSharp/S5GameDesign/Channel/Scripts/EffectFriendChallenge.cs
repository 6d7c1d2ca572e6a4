/*
 * Friend-challenge effect: InitFriend reads one saved friend entry and shows their name and the
 * points still needed to pass them. It sets the avatar from a lazily built name-to-sprite lookup
 * for local friends, or by downloading it for other friends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EffectFriendChallenge : EffectInstant
{
	public Image _avatar;

	public Text _score;

	public Text _name;

	public Sprite _icon;

	public Sprite[] _auth_avatars = Enumerable.Range(1, 20).Select(i => new Sprite { name = "friend_" + i }).ToArray();

	private Dictionary<string, Sprite> _dictImage;

	private bool _inited;

	private void Init()
	{
		_dictImage = new Dictionary<string, Sprite>();
		for (int i = 0; i < _auth_avatars.Length; i++)
		{
			_dictImage[_auth_avatars[i].name] = _auth_avatars[i];
		}
		_inited = true;
	}

	public void InitFriend(int indexFriend)
	{
		string auth = LocalFriendList.Instance._saveDetail._listFriend[indexFriend]._Auth_ID;
		string avatar = LocalFriendList.Instance._saveDetail._listFriend[indexFriend]._AvatarURL;
		// The remaining gap is the friend's score minus the current run score, clamped at 0. For
		// example, 5,000 against 3,200 shows 1,800.
		double score = LocalFriendList.Instance._saveDetail._listFriend[indexFriend]._Score - MainCharacter._this.GetCurrentScore();
		if (score < 0.0)
		{
			score = 0.0;
		}
		_score.text = score.ToString("n0");
		_name.text = LocalFriendList.Instance._saveDetail._listFriend[indexFriend]._Name;
		_avatar.sprite = _icon;
		if (LocalFriendList.Instance._saveDetail._listFriend[indexFriend]._localFriend)
		{
			if (!_inited)
			{
				Init();
			}
			// A local friend's auth ID must equal a sprite name in _auth_avatars, otherwise the
			// dictionary lookup throws.
			_avatar.sprite = _dictImage[auth];
		}
		else
		{
			HudController.Instance.StartCoroutine(HudTopRun.DownloadAvatar(_avatar, avatar, 0f));
		}
	}
}
