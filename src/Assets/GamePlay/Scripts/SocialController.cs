/*
 * Scene-persistent singleton that signs the player in through Facebook and then Firebase, loads or
 * creates the user record and syncs the save with storage. ProcessLoginFBInGame is a polling state
 * machine on the int stateLogin: each frame it checks the result flags of the other services and
 * moves on, and any error or timeout drops the state to 0. The loop only runs while stateLogin is
 * above 0, so the caller sets it to 1 before starting the coroutine. It also keeps the player's
 * own UserInfo and a global leaderboard list with no duplicate Facebook ids.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;

public class SocialController : MonoBehaviour {

    #region Instance

    /// <summary>
    /// Set by the first Awake only, since later copies destroy themselves.
    /// </summary>
    public static SocialController Instance;
	public UserInfo _myInfo;
	public List<UserInfo> _topGlobal;

    #endregion Instance

    #region Enums

    public enum StateLogin {
		NONE,
		LOGIN,
		ERROR,
        CANCEL,
        COMPLETE
	}

	public enum TypeSync {
		NONE,
		NEW_DATA,
		NEW_SCORE
	}

    #endregion Enums

    #region Members

    TypeSync _typeSync;
	public bool _startSync;
	public bool _isProcessing;

	/// <summary>
	/// Current step of ProcessLoginFBInGame. Step 1 equals StateLogin.LOGIN, and 0 ends the loop.
	/// </summary>
	public int stateLogin;

	#endregion Members

	#region Timeout

	/// <summary>
	/// Start moment and limit in seconds for CheckTimeOut.
	/// </summary>
	DateTime _timeOut;
	float _outTime;

	#endregion Timeout

	#region Unity Method

	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys any later duplicate.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		// Start replaces _myInfo and _topGlobal with fresh objects, discarding any values set in
		// the inspector.
		_startSync = false;
        _typeSync = TypeSync.NONE;
        _myInfo = new UserInfo();
        _topGlobal = new List<UserInfo>();
	}

	#endregion Unity Method

	#region Top Global

	/// <summary>
	/// Replaces the entry with the same _FB_ID, or appends the user when no entry matches. Equals
	/// is called on the incoming id, so that id must not be null.
	/// </summary>
	public void AddTopGlobal(UserInfo user)
	{
		bool isNew = true;

		for (int i=0; i<_topGlobal.Count; i++)
		{
			if (user._FB_ID.Equals(_topGlobal[i]._FB_ID))
			{
				_topGlobal[i] = user;
				isNew = false;
				break;
			}
		}

		if (isNew) {
			Debug.Log ("@@@@@@@@@@@@ Add User: " + user._Name);
			_topGlobal.Add (user);
		}
	}

	public void SortTopScore()
	{
	}

	/// <summary>
	/// Swap sort into descending score order. For scores 5, 9, 7: at i=0 the 9 is swapped in front,
	/// giving 9, 5, 7; at i=1 the 7 moves ahead of the 5, giving 9, 7, 5.
	/// </summary>
	public void SortTopGlobal()
	{
        for (int i=0; i<_topGlobal.Count; i++)
        {
            for (int c = i+1; c < _topGlobal.Count; c++)
            {
                if (_topGlobal[c]._Score > _topGlobal[i]._Score)
                {
                    UserInfo temp = _topGlobal[i];
                    _topGlobal[i] = _topGlobal[c];
                    _topGlobal[c] = temp;
                }
            }
        }
    }

	#endregion Top Global

    #region Login

    public void LoginFriebase()
	{
        Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_Init");
		StartCoroutine (ProcessLoginFirebase ());
	}

	/// <summary>
	/// Polls every frame until Firebase_Auth reports COMPLETE and keeps waiting on any other
	/// result, so errors and timeouts are handled by step 4 of the state machine.
	/// </summary>
	private IEnumerator ProcessLoginFirebase()
	{
        LoadingMini.Instance._text.text = "Login Server";

        Firebase_Auth.Instance.SignIn_Facebook (FBController.Instance.GetAccessToken());
        Debug.Log("ProcessLoginFirebase");

        while (Firebase_Auth.Instance._stateLogin != StateLogin.COMPLETE) 
		{
            yield return null;
		}

        // Copies the signed-in ids and name into the save data. UpdateScore keeps whichever score
        // is higher, the saved best or the current one.
        _myInfo._Auth_ID = Firebase_Auth.Instance.GetAuthID();
        _myInfo._localFriend = false;
        SaveGame._this.dataSaveDetail._Auth_ID = _myInfo._Auth_ID;
        SaveGame._this.dataSaveDetail._FB_ID = _myInfo._FB_ID;
        SaveGame._this.dataSaveDetail._User_Name = _myInfo._Name;
        _myInfo.UpdateScore(SaveGame._this.dataSaveDetail.highScore);
        
        LocalFriendList.Instance.UpdateMyID(SocialController.Instance._myInfo);
    }

	public void LoginFacebook()
	{
		// Cleared only when ProcessLoginFBInGame reaches state 0.
		_isProcessing = true;
		StartCoroutine (ProcessLoginFB ());
	}

	private IEnumerator ProcessLoginFB()
	{
		FBController.Instance.Initialize ();

		while (!FBController.Instance.IsCompleteLoadMe()) 
		{			
			yield return null;
		}
	}

	#endregion Login

	#region Login Coroutine
    
	private void SetState(int state)
	{
		stateLogin = state;
        Debug.Log("<== Login in game ==> stateLogin: " + stateLogin);
	}

	/// <summary>
	/// Step order: 1 starts the Facebook login, 2 waits for its result, 3 starts Firebase with a 30
	/// s limit, 4 waits for auth and then requests the user record with a 10 s limit, 5 waits for
	/// that record, 6 and 7 create the storage reference, 8 starts the sync with a 10 s limit, and
	/// 9 waits for it to finish.
	/// </summary>
	public IEnumerator ProcessLoginFBInGame()
    {
        LoadingMini.Instance.SetInLoading(1f);
        yield return new WaitForSeconds(0.5f);


        while (stateLogin > 0) {
			switch (stateLogin) {
			case (int)SocialController.StateLogin.LOGIN:
                Debug.Log("<== Login in game ==> stateLogin: " + stateLogin);
                LoginFacebook ();
				SetState (2);
				break;
            case 2:
            if (FBController.Instance._stateLogin == StateLogin.COMPLETE) {
                    Debug.Log("<== Login in game ==> current state: " + FBController.Instance._stateLogin);

                        // The first successful Facebook login also moves the login reward from 0
                        // to 1.
                        if (!SaveGame._this.dataSaveDetail._isLoginFB)
                        {
                            SaveGame._this.dataSaveDetail._isLoginFB = true;
                            if (SaveGame._this.dataSaveDetail._stateRewardLogin == 0)
                            {
                                SaveGame._this.dataSaveDetail._stateRewardLogin = 1;
                            }
                        }
                        SetState (3);
				} else if (FBController.Instance._stateLogin == StateLogin.CANCEL || FBController.Instance._stateLogin == StateLogin.ERROR) {
                    Debug.Log("<== Login in game ==> current state: " + FBController.Instance._stateLogin);
                    SetState (0);
				}
				break;
            case 3:
                // The timer starts before the Firebase sign-in, so the 30 s in step 4 are counted
                // from here.
                StarCheckTimeOut(30);
                LoginFriebase();
                SetState(4);
                break;
            case 4:
                
                if (Firebase_Auth.Instance._stateLogin == StateLogin.COMPLETE)
                {
                    Debug.Log("StateLogin Complete");
                    Firebase_Data.Instance.CheckCreateUser(_myInfo);
                    Firebase_Data.Instance.GetFriend();
                    StarCheckTimeOut(10);
                    SetState(5);
                }
                else if (Firebase_Auth.Instance._stateLogin == StateLogin.CANCEL || Firebase_Auth.Instance._stateLogin == StateLogin.ERROR)
                {
                    Debug.Log("StateLogin Cancle Error");
                    SetState(0);
                }
                else if (CheckTimeOut())
                {
                    Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_TimeOut");
                    SetState(0);
                }
                break;
            case 5:
                if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.NO_RECOD) {
					SetState (6);
				} else if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.SUCCESS) {
					SetState (7);
				} else if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.COMPLETE) {
					
				} else {
                    if (CheckTimeOut())
                    {
                        Firebase_Analytics.Analytics_Firebase_Database_GetME("Time_Out");
                        SetState(0);
                    }
                }
				break;
			case 6: // Create New Data
			case 7: // Load Data
				Firebase_Storage.Instance.CreateReference ();
				SetState (8);
				break;
			case 8: // Sync Data
				SetState(9);
                StarCheckTimeOut(10);
                Firebase_Storage.Instance.SyncDataSave ();
                break;
            case 9: // Sync Complete
                if (Firebase_Storage.Instance._syncComplete) {
					// A newer copy on the server causes the HUD to reload from that data.
					if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew) {
						HudManager._this.ReloadFormIClound ();
					}
                    
					stateLogin = 0;
				} else {
					if (CheckTimeOut()) {
						stateLogin = 0;
					}
				}
                break;
			}

			// Runs on the frame the machine stops. The loading overlay is left up when the server
			// copy was newer.
			if (stateLogin == 0) {
				if (Firebase_Storage.Instance.resultSyn != SaveGame.SynResult.ServerIsNew) {
					LoadingMini.Instance.SetOutLoading ();
				}
				_isProcessing = false;
			}

            yield return null;
		}
	}

	#endregion Login Coroutine

	#region TimeOut

	/// <summary>
	/// Measured with DateTime.Now, so wall-clock time that Time.timeScale does not affect.
	/// </summary>
	public void StarCheckTimeOut(float timeOut)
	{
		_timeOut = DateTime.Now;
		_outTime = timeOut;
	}

	/// <summary>
	/// True once more than the limit has passed. After StarCheckTimeOut(10) this returns false at
	/// 9.9 s and true at 10.1 s.
	/// </summary>
	public bool CheckTimeOut()
	{
		TimeSpan ts = DateTime.Now - _timeOut;
		if (ts.TotalSeconds > _outTime)
		{
			return true;
		}

		return false;
	}


	#endregion
}

[Serializable]
public class UserInfo 
{
    #region Members

    public string _Name;
	public string _Auth_ID;
	public string _FB_ID;
	public string _AvatarURL;
	public string _DataURL;
	public double _Score;
	public ulong _TimeStamp;
	public int _rankVSfriend;
    public bool _localFriend;
    public bool _passChallenge;

	#endregion Members

	#region Constructor
    
	/// <summary>
	/// Every string is set to the literal "null", so comparisons such as AddTopGlobal's Equals call
	/// find a real string.
	/// </summary>
	public UserInfo()
	{
		_Auth_ID = "null";
		_FB_ID = "null";
		_Name = "null";
		_AvatarURL = "null";
		_DataURL = "null";
		_Score = 0;
        _passChallenge = false;
	}
    
	public UserInfo(string id, string fbid, string name, string avatar, string url, double score)
	{
		_Auth_ID = id;
		_FB_ID = fbid;
		_Name = name;
		_AvatarURL = avatar;
		_DataURL = url;
		_Score = score;
	}

	#endregion  Constructor


	/// <summary>
	/// Keeps the best score and returns true only when the new score beats it, so an equal score
	/// returns false.
	/// </summary>
	public bool UpdateScore(double score)
	{
		if (score > _Score)
		{
			_Score = score;
			return true;
		}
		return false;
	}

}
