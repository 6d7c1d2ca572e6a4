/*
 * Runs the Facebook sign-in flow for the game through the Facebook.Unity SDK and keeps one
 * instance alive across scenes. Initialize starts it: the SDK is initialized or reused,
 * OnInitComplete either fetches the profile at once or opens the login dialog, and HandleResult
 * sends a successful login on to GetMe. GetMe asks for the profile and the friend list at the same
 * time. Their callbacks write into SocialController.Instance._myInfo and _friendList and each sets
 * its own completion flag, which other code reads through the IsCompleteLoad accessors. Each step
 * is also logged as a Firebase analytics event, and SetScore posts a score while a session exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using DG.Tweening;
using Firebase.Analytics;
using Firebase;
public class FBController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to reach Awake.
    /// </summary>
    public static FBController Instance;
    private string Access_Token;
    public List<string> PERMISSIONS = new List<string>() { "public_profile", "email", "user_friends" };
    public List<string> PERMISSIONS_DEBUG = new List<string>() { "public_profile","email" }; 
    public List<UserInfo> _friendList;
    public string GET_ME = "/me?fields=name,id,picture.type(large)";
    public string GET_FRIEND = "me/friends?fields=id,name,picture.type(large)";
    /// <summary>
    /// Login state machine. COMPLETE is set only after the profile has been parsed, and it makes
    /// Initialize do nothing.
    /// </summary>
    public SocialController.StateLogin _stateLogin;
    /// <summary>
    /// These flags are cleared on each Initialize and set by the matching callbacks, so callers can
    /// poll them for the current attempt.
    /// </summary>
    bool _completeLoadMe;
    bool _completeLoadFriend;
    bool _completeLoadScore;

    void Awake() {
        // The first instance survives scene loads. Any later copy destroys its own GameObject, so
        // only one instance handles SDK callbacks.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _friendList = new List<UserInfo>();
            _stateLogin = SocialController.StateLogin.NONE;
            _completeLoadMe = false;
            _completeLoadFriend = false;
            _completeLoadScore = false;
        }
        else {
            Destroy(this.gameObject);
        }
    }

    public string GetAccessToken() {
        return Access_Token;
    }

    public void Initialize() {
        if (_stateLogin != SocialController.StateLogin.COMPLETE) {
            // Retry path after a cancel or an error: if the SDK is already initialized,
            // OnInitComplete is called directly and FB.Init is skipped.
            if (_stateLogin == SocialController.StateLogin.CANCEL || _stateLogin == SocialController.StateLogin.ERROR) {
                _stateLogin = SocialController.StateLogin.LOGIN;
                Firebase_Analytics.Analytics_Facebook("Login_facebook");
                if (FB.IsInitialized) {
                    OnInitComplete();
                }
            }
            else {
                _stateLogin = SocialController.StateLogin.LOGIN;
                Firebase_Analytics.Analytics_Facebook("Login_facebook");
                if (!FB.IsInitialized) {
                    FB.Init(OnInitComplete, OnHideUnity);
                }
                else {
                    // The SDK is already initialized on this path, so only the activation event is
                    // sent here.
                    FB.ActivateApp();
                }
            }
            // The flags are cleared after the state change, so a poller waits for the new results
            // instead of reading earlier ones.
            _completeLoadMe = false;
            _completeLoadFriend = false;
            _completeLoadScore = false;
        }
    }

    /// <summary>
    /// Runs as the FB.Init callback or directly on retry. An existing session goes straight to
    /// GetMe; otherwise the login dialog is opened.
    /// </summary>
    private void OnInitComplete() {
        if (FB.IsInitialized) {
            // Signal an app activation App Event
            FB.ActivateApp();
            Debug.Log("<== Facebook ==> Signal an app activation App Event");
        }
        else {
            Debug.Log("<== Facebook ==>  Failed to Initialize the Facebook SDK");
        }
        if (FB.IsLoggedIn) {
            GetMe();
        }
        else {
            LoginFB();
        }
    }

    /// <summary>
    /// Freezes game time while the SDK overlay hides the game and restores normal speed when it is
    /// shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown) {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
    #region Login
    private void LoginFB() {
        FB.LogInWithReadPermissions(PERMISSIONS,HandleResult);
    }
    /// <summary>
    /// A null result returns early and leaves the state at LOGIN. An error is checked before a
    /// cancel, and success needs a non-empty RawResult.
    /// </summary>
    void HandleResult(IResult result) {
        if (result == null) {
            return;
        }
        else {
            if (!string.IsNullOrEmpty(result.Error)) {
                _stateLogin = SocialController.StateLogin.ERROR;
                Firebase_Analytics.Analytics_Facebook("Login_Error");
                Debug.Log("<== Error ==>" + result.Error);
            }
            else if (result.Cancelled) {
                _stateLogin = SocialController.StateLogin.CANCEL;
                Firebase_Analytics.Analytics_Facebook("Login_Cancel");
            }
            else if (!string.IsNullOrEmpty(result.RawResult)) {
                GetMe();
            }
        }
    }

    /// <summary>
    /// The profile and friend requests run at the same time and finish independently, each setting
    /// only its own flag.
    /// </summary>
    private void GetMe() {
        Firebase_Analytics.Analytics_Facebook("Login_Success");
        Firebase_Analytics.Analytics_Facebook("GetMe_Start");
        FB.API(GET_ME, HttpMethod.GET, GeMeInfo);
        GetFriendList();
    }

    /// <summary>
    /// The avatar URL is read from the nested path picture.data.url. The token string is stored so
    /// GetAccessToken can return it later.
    /// </summary>
    void GeMeInfo(IGraphResult result) {
        if (!string.IsNullOrEmpty(result.RawResult)) {
            Access_Token = AccessToken.CurrentAccessToken.TokenString;
            SocialController.Instance._myInfo._Name = result.ResultDictionary["name"].ToString();
            SocialController.Instance._myInfo._FB_ID = result.ResultDictionary["id"].ToString();
            IDictionary<string, object> picture = (Dictionary<string, object>)result.ResultDictionary["picture"];
            IDictionary<string, object> dataPicture = (Dictionary<string, object>)picture["data"];
            SocialController.Instance._myInfo._AvatarURL = dataPicture["url"].ToString();

            Debug.Log("<== GeMeInfo ==> FB Get me: " + result.RawResult);
            Debug.Log("<== GeMeInfo ==> Access_Token received");
            Firebase_Analytics.Analytics_Facebook("GetMe_Success");

            _stateLogin = SocialController.StateLogin.COMPLETE;

        }
        else {
            _stateLogin = SocialController.StateLogin.ERROR;
            Firebase_Analytics.Analytics_Facebook("GetMe_Error");
        }
        // Set whether or not parsing succeeded, so pollers stop waiting. _stateLogin tells them
        // whether it succeeded.
        _completeLoadMe = true;
    }
    #endregion
    #region Friend
    void GetFriendList() {
        Firebase_Analytics.Analytics_Facebook("GetFriend_Start");
        FB.API(GET_FRIEND, HttpMethod.GET, GetFriendListInfo);
    }

    /// <summary>
    /// Turns each entry of the "data" array into a UserInfo. The avatar address is built from the
    /// friend's id instead of being read from the picture field.
    /// </summary>
    void GetFriendListInfo(IResult result) {
        if (result == null) {
            Debug.Log(result);
            return;
        }
        Firebase_Analytics.Analytics_Facebook("GetFriend_Success");

        var dict = result.ResultDictionary;
        var data = (List<object>)dict["data"];
        Dictionary<string, object> value = new Dictionary<string, object>();
        foreach (var entry in data) {
            value = (Dictionary<string, object>)entry;
            UserInfo _InfoFriend = new UserInfo();
            IDictionary<string, object> picture = (Dictionary<string, object>)value["picture"];
             IDictionary<string, object> dataPicture = (Dictionary<string, object>)picture["data"];

            _InfoFriend._Name = value["name"].ToString();
            _InfoFriend._FB_ID = value["id"].ToString();
            _InfoFriend._AvatarURL = "https://graph.facebook.com/" + _InfoFriend._FB_ID + "/picture?type=normal";
            AddFriendList(_InfoFriend);
        }

        // Set only after the loop ends. An early return on a null result leaves this flag false.
        _completeLoadFriend = true;
    }
    /// <summary>
    /// Removes duplicates by FB ID. For example, if the list holds id "5" named A and an entry with
    /// id "5" named B arrives, the stored entry is renamed B and the count stays the same. Each
    /// call scans the whole list.
    /// </summary>
    void AddFriendList(UserInfo info) {
        bool result = true;
        for (int i = 0; i < _friendList.Count; i++) {
            if (_friendList[i]._FB_ID.Equals(info._FB_ID)) {
                _friendList[i]._Name = info._Name;
                _friendList[i]._AvatarURL = info._AvatarURL;
                result = false;
            }
        }
        if (result) {
            _friendList.Add(info);
        }
    }
    /// <summary>
    /// Returns the live list itself, not a copy.
    /// </summary>
    public List<UserInfo> FriendInfo() {
        return _friendList;
    }
    #endregion
    #region Score
    /// <summary>
    /// Posts only while a session exists. The long is sent in its string form, so 1200 becomes
    /// "1200".
    /// </summary>
    public void SetScore(long value) {
        if (FB.IsLoggedIn) {
            var scoreData = new Dictionary<string, string>();
            scoreData["score"] = value.ToString();
            FB.API("/me/scores", HttpMethod.POST, SetScoreCallBack, scoreData);
        }
    }
  
	/// <summary>
	/// Logs the same message whatever the result holds.
	/// </summary>
	private void SetScoreCallBack(IResult res) {
		Debug.Log ("Submit sucess");
	}

	private void GetScore() {
		FB.API ("/app/scores", HttpMethod.GET, GetScoreCallBack);
	}

    /// <summary>
    /// Reads the score and user id of each entry. The flag is set even when RawResult is empty.
    /// </summary>
    void GetScoreCallBack(IResult result)
    {
        if (!string.IsNullOrEmpty(result.RawResult))
        {
            var dict = result.ResultDictionary;
            var data = (List<object>)dict["data"];

            Dictionary<string, object> value = new Dictionary<string, object>();
            foreach (var entry in data)
            {
                value = (Dictionary<string, object>)entry;
                int score = int.Parse(value["score"].ToString());
                IDictionary<string, object> user = (Dictionary<string, object>)value["user"];
                string user_id = user["id"].ToString();
            }
        }
        _completeLoadScore = true;
    }
    #endregion
    /// <summary>
    /// Polling accessors for the three completion flags.
    /// </summary>
    public bool IsCompleteLoadMe() {
        return _completeLoadMe;
    }
    public bool IsCompleteLoadFriend() {
        return _completeLoadFriend;
    }
    public bool IsCompleteLoadMyScore() {
        return _completeLoadScore;
    }
}
