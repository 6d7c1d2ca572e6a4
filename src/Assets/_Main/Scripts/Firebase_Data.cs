/*
 * Reads and writes player records under the "users" node of Firebase Realtime Database and reports
 * progress through StateInfo fields that other code polls. CheckCreateUser fetches the signed-in
 * player's record once through GetMyInfo, and ProcessCheckUser waits until _stateLoadMe leaves
 * NONE before writing the local profile back with UpdateUser. Friend records are fetched one at a
 * time. GetAllFriend starts GetFriendInfo at the index saved in LocalFriendList, and each lookup's
 * callback advances that shared index and starts the next lookup until the list ends and the state
 * becomes COMPLETE. The first instance survives scene loads, and any later instance destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using Firebase.Database;
using Firebase.Extensions;
using UnityEngine;

/// <summary>
/// Singleton component that holds the load states and starts the database requests and the
/// coroutines that wait on them.
/// </summary>
public class Firebase_Data : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so this always points to the
    /// surviving object.
    /// </summary>
    public static Firebase_Data Instance;
    /// <summary>
    /// Makes only the first CheckCreateUser call fetch the player's record.
    /// </summary>
    private bool _hasInit;
    /// <summary>
    /// Result of GetMyInfo. It stays NONE until the database callback sets ERROR, NO_RECOD or
    /// SUCCESS, and both ProcessCheckUser and the storage sync loop wait on it.
    /// </summary>
    public StateInfo _stateLoadMe;
    /// <summary>
    /// Status of the current friend lookup; GetAllFriend waits for it to reach COMPLETE.
    /// </summary>
    public StateInfo _stateLoadFriend;
    /// <summary>
    /// Mirrors _stateLoadFriend. GetFriend skips starting a new chain while it reads PROCESSING,
    /// which holds from the start of a lookup until its callback.
    /// </summary>
    private StateInfo _stateCurrentLoad;
    /// <summary>
    /// When true, friend callbacks still advance the saved index but start no further lookup, so
    /// the chain ends after the request in flight.
    /// </summary>
    private bool _stopLoadFriend;
    /// <summary>
    /// Handle to the running GetAllFriend coroutine so StopLoadFreind can stop it.
    /// </summary>
    private Coroutine _loadAddFreind;
    /// <summary>
    /// Status values written to the load fields above and compared by polling loops here and in the
    /// storage sync.
    /// </summary>
    public enum StateInfo
    {
        NONE,
        ERROR,
        NO_RECOD,
        SUCCESS,
        PROCESSING,
        COMPLETE,
        NEXT_FRIEND
    }

    //Connect With Firebase

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    // Use this for initialization
    
    void Awake()
    {
        // The first instance resets its load states and is kept across scene loads.
        if (Instance == null)
        {
            _hasInit = false;
            _stateLoadMe = StateInfo.NONE;
            _stateLoadFriend = StateInfo.NONE;

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A duplicate is removed so only one object issues and tracks these loads.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Checks the Firebase dependencies. If they are missing, it tries to fix them asynchronously
    /// and sets the database URL only if the fix succeeds; otherwise it sets the URL at once.
    /// </summary>
    public void Init()
    {
        // Check that all of the necessary dependencies for Firebase are present on the system
        dependencyStatus = FirebaseApp.CheckDependencies();

        if (dependencyStatus != DependencyStatus.Available)
        {
            // Attempt to fix any missing dependencies
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                // Checks again after the fix attempt, because the fix task finishing does not by
                // itself mean the dependencies are available.
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    // Could not resolve all Firebase dependencies
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }

    /// <summary>
    /// Sets the database URL on the default app, which the FirebaseDatabase.DefaultInstance calls
    /// below use.
    /// </summary>
    void InitializeFirebase()
    {
        FirebaseApp.DefaultInstance.Options.DatabaseUrl = new System.Uri("https://YOUR_PROJECT_ID.firebaseio.com/");
    }

    /// <summary>
    /// Starts the one-time fetch of the player's record, then schedules the write-back. On later
    /// calls _stateLoadMe is already set, so ProcessCheckUser writes right away.
    /// </summary>
    public void CheckCreateUser(UserInfo user)
    {
        Debug.Log("<== CheckCreateUser ==>");

        if (!_hasInit)
        {
            Debug.Log("<== Not INIT ==>");
            Debug.Log("USER AUTH ID: " + user._Auth_ID);
            GetMyInfo(user._Auth_ID);
            // Set after the fetch is started, so repeated calls don't issue a second read.
            _hasInit = true;
        }
        StartCoroutine(ProcessCheckUser(user));
    }

    /// <summary>
    /// Acts only once login is complete. It stops any running chain first and starts a new
    /// GetAllFriend unless a lookup is still in flight.
    /// </summary>
    public void GetFriend()
    {
        if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE)
        {
            StopLoadFreind();
            if (_stateCurrentLoad != StateInfo.PROCESSING)
            {
                _loadAddFreind = StartCoroutine(GetAllFriend());
            }
        }
    }

    /// <summary>
    /// Raising _stopLoadFriend keeps pending lookup callbacks from starting the next one.
    /// StopCoroutine ends GetAllFriend, so its final Save is skipped.
    /// </summary>
    public void StopLoadFreind()
    {
        if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE)
        {
            if (_loadAddFreind != null)
            {
                _stopLoadFriend = true;
                StopCoroutine(_loadAddFreind);
            }
        }
    }

    /// <summary>
    /// Polls every frame until GetMyInfo reports any result, including ERROR. The write-back then
    /// runs even when the read failed or found no record.
    /// </summary>
    IEnumerator ProcessCheckUser(UserInfo user)
    {
        Debug.Log("<== ProcessCheckUser ==>");

        while (_stateLoadMe == StateInfo.NONE)
        {
            yield return null;
        }
        UpdateUser(user);
    }

    /// <summary>
    /// Builds a map of the profile fields and writes it under the player's Auth ID with one
    /// UpdateChildrenAsync call. The outcome is only logged.
    /// </summary>
    public void UpdateUser(UserInfo user)
    {
        Debug.Log("<== Firebase Data ==> UpdateUser");
        Debug.Log("<== UpdateUser==> : " + user.ToString());
        var userValues = new Dictionary<string, object>();
        userValues["_Auth_ID"] = user._Auth_ID;
        userValues["_FB_ID"] = user._FB_ID;
        userValues["_Name"] = user._Name;       
        userValues["_AvatarURL"] = user._AvatarURL;
        userValues["_DataURL"] = user._DataURL;
        userValues["_Score"] = user._Score;
        // ServerValue.Timestamp is a placeholder that the database server replaces with its own
        // time in milliseconds since the Unix epoch.
        userValues["_timestamp"] = ServerValue.Timestamp;
        var childUpdates = new Dictionary<string, object>();
        // For Auth ID "abc" the key is "/users/abc", so the whole record at that path is set to
        // the fields above.
        childUpdates["/users/" + user._Auth_ID] = userValues;

        DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference;
        reference.UpdateChildrenAsync(childUpdates).ContinueWith((task) =>
        {
            Debug.Log("<== mDatabase.UpdateChildrenAsync ==> " + task.ToString());
            if (task.IsCompleted)
            {
                Debug.Log("<== Firebase Date ==> Upload Data success");
            }
            else
            {
                Debug.Log("<== Firebase Date ==> Upload Data Failed");
            }

        });

    }

    /// <summary>
    /// Reads /users/{userID} once and records the outcome in _stateLoadMe with a matching analytics
    /// event. When data exists, it copies the fields into SocialController's _myInfo and hands that
    /// to SaveGame.
    /// </summary>
    public void GetMyInfo(string userID)
    {

        Debug.Log("<== Get user info ==>");
        Firebase_Analytics.Analytics_Firebase_Database_GetME("Start");
        // Shows the sync message on the loading widget before the request goes out.
        LoadingMini.Instance._text.text = "Sync data server";
        FirebaseDatabase dbInstance = FirebaseDatabase.DefaultInstance;
        Debug.Log("<== dbInstance ==> " + dbInstance.ToString());
        Debug.Log("<== dbInstance.GetReference(users) ==> " + dbInstance.GetReference("users").ToString());
        Debug.Log("<== dbInstance.GetReference(users).Child(userID). ==> " + dbInstance.GetReference("users").Child(userID).ToString());
        dbInstance.GetReference("users").Child(userID).GetValueAsync().ContinueWith(task =>
        {
            try
            {
                Debug.Log("<== GetReference ==> " + task.ToString());
                Debug.Log("<== IsFaulted ==> " + task.IsFaulted);
                Debug.Log("<== IsCanceled ==> " + task.IsCanceled);
                Debug.Log("<== IsCompleted ==> " + task.IsCompleted);
           
            // A failed or canceled read becomes ERROR, which keeps the storage sync waiting in its
            // first step.
            if (task.IsFaulted || task.IsCanceled)
            {
                _stateLoadMe = StateInfo.ERROR;
                Firebase_Analytics.Analytics_Firebase_Database_GetME("Error");
                Debug.Log("<== GetReference EXCEPTION ==> : " + task.Exception.ToString());
            }
            else if (task.IsCompleted)
            {
                Debug.Log("<== Handle IsCompleted ==> ");
                // A missing node yields a null Value. NO_RECOD still lets ProcessCheckUser write
                // the profile and lets the storage sync go ahead.
                if(task.Result == null || task.Result.Value == null)
                {
                    _stateLoadMe = StateInfo.NO_RECOD;
                    Firebase_Analytics.Analytics_Firebase_Database_GetME("No_Data");
                }
                else
                {
                    DataSnapshot snapshot = task.Result;
                    // The record is read as a key/value map. A missing key returns null, so the
                    // ToString that follows throws, and the catch below sets ERROR.
                    IDictionary dict = (IDictionary)snapshot.Value;
                    Debug.Log("<== HAS DATA ==> : " + dict.ToString());
                    SocialController.Instance._myInfo._Auth_ID = dict["_Auth_ID"].ToString();
                    SocialController.Instance._myInfo._FB_ID = dict["_FB_ID"].ToString();
                    SocialController.Instance._myInfo._Name = dict["_Name"].ToString();
                    SocialController.Instance._myInfo._AvatarURL = dict["_AvatarURL"].ToString();
                    SocialController.Instance._myInfo._DataURL = dict["_DataURL"].ToString();          
                    // The score round-trips through text, so a stored 1500 becomes "1500" and then
                    // 1500.0 before UpdateScore.
                    SocialController.Instance._myInfo.UpdateScore(double.Parse(dict["_Score"].ToString()));
                    SaveGame._this.UpdateUserDate(SocialController.Instance._myInfo);
                    _stateLoadMe = StateInfo.SUCCESS;
                    Firebase_Analytics.Analytics_Firebase_Database_GetME("Success");
                }
            }
            else
            {
                    Debug.Log("WTFFFF");
                    _stateLoadMe = StateInfo.NO_RECOD;
                    Firebase_Analytics.Analytics_Firebase_Database_GetME("No_Data");
            }
            }catch(System.Exception e)
            {
                // Any exception while reading the snapshot ends in ERROR, so loops waiting for a
                // result still stop waiting.
                Debug.Log("UwU: " + e);
                _stateLoadMe = StateInfo.ERROR;
            }
        });

    }

    /// <summary>
    /// Adds the value as milliseconds to 1970-01-01 UTC. For example, 86400000 gives 1970-01-02
    /// 00:00 UTC, matching the millisecond form of ServerValue.Timestamp.
    /// </summary>
    public System.DateTime UnixTimeStampToDateTime( long unixTimeStamp )
    {
        // Unix timestamp is milliseconds past epoch
        System.DateTime dtDateTime = new System.DateTime(1970,1,1,0,0,0,0,System.DateTimeKind.Utc);
        dtDateTime = dtDateTime.AddMilliseconds( unixTimeStamp );
        return dtDateTime;
    }

    /// <summary>
    /// Looks up one friend by matching the given child key to the FB ID at indexFBFriend in
    /// FBController's list. Its callback adds any match to LocalFriendList and then starts this
    /// coroutine again for the next index, so lookups run one after another.
    /// </summary>
    IEnumerator GetFriendInfo(string key, int indexFBFriend)
    {
        // Random.Range(1f, 60f) / 60f waits between about 0.017 s and 1 s of real time before each
        // query.
        yield return new WaitForSecondsRealtime(Random.Range(1f, 60f) / 60f);
        FirebaseDatabase dbInstance = FirebaseDatabase.DefaultInstance;
        string fbID = FBController.Instance._friendList[indexFBFriend]._FB_ID;
        Debug.Log("<== Firebase Date ==> Get Friend ID: " + fbID);
        _stateLoadFriend = StateInfo.PROCESSING;
        _stateCurrentLoad = StateInfo.PROCESSING;
        // ContinueWithOnMainThread runs the callback on Unity's main thread, which lets it call
        // StartCoroutine.
        dbInstance.GetReference("users").OrderByChild(key).EqualTo(fbID).GetValueAsync().ContinueWithOnMainThread(task => {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.Log("@@@@ GetFriendInfo the error...");
                _stateLoadFriend = StateInfo.ERROR;
                _stateCurrentLoad = StateInfo.ERROR;
                // With 5 friends, index 3 moves to 4 and starts another lookup. At index 4 the
                // chain ends with COMPLETE and the index stays at 4, and GetAllFriend clamps it on
                // its next run.
                if(LocalFriendList.Instance._saveDetail._indexFriend < FBController.Instance._friendList.Count - 1)
                {                 
                    LocalFriendList.Instance._saveDetail._indexFriend += 1;                  
                    if (!_stopLoadFriend)
                    {
                        StartCoroutine(GetFriendInfo("_FB_ID", LocalFriendList.Instance._saveDetail._indexFriend));
                    }
                }
                else
                {
                    _stateCurrentLoad = StateInfo.COMPLETE;
                    _stateLoadFriend = StateInfo.COMPLETE;
                }
            }
            else if (task.IsCompleted)
            {
                Debug.LogError("@@@@ GetFriendInfo: " + FBController.Instance._friendList[indexFBFriend]._Name);
                // The query result is a map of every matching record keyed by user ID, so Value is
                // null when no record has this FB ID.
                if (task.Result.Value != null)
                {
                    //Result Found
                    UserInfo user = new UserInfo();
                    DataSnapshot snapshot = task.Result;
                    IEnumerable<DataSnapshot> dataList = snapshot.Children;
                    IEnumerator<DataSnapshot> enumerator = dataList.GetEnumerator();
                    // Only the first match is read; other records sharing the FB ID are ignored.
                    enumerator.MoveNext();
                    try
                    {
                    IDictionary dict  = (IDictionary)enumerator.Current.Value;
                    Debug.Log("<== TASK COMPLETE ==> Get Friend INFO: " + dict.ToString());
                    user._Auth_ID = dict["_Auth_ID"].ToString();
                    user._FB_ID = dict["_FB_ID"].ToString();
                    user._Name = dict["_Name"].ToString();
                    user._AvatarURL = dict["_AvatarURL"].ToString();
                    user._DataURL = dict["_DataURL"].ToString();
                    user.UpdateScore(double.Parse(dict["_Score"].ToString()));
                    user._localFriend = false;
                    LocalFriendList.Instance.AddFriend(user);
                    }
                    catch (System.Exception e)
                    {
                        // A record that fails to parse is logged and skipped, and the chain still
                        // moves on to the next friend.
                        Debug.Log("<== Get Friend INFO failed ==> " + e);
                    }
                    _stateLoadFriend = StateInfo.SUCCESS;
                    _stateCurrentLoad = StateInfo.SUCCESS;
                    if(LocalFriendList.Instance._saveDetail._indexFriend < FBController.Instance._friendList.Count - 1)
                    {
                        LocalFriendList.Instance._saveDetail._indexFriend += 1;
                       
                        if (!_stopLoadFriend)
                        {
                            StartCoroutine(GetFriendInfo("_FB_ID", LocalFriendList.Instance._saveDetail._indexFriend));
                        }
                    }
                    else
                    {
                        // After the last friend the index goes back to 0, so the next GetAllFriend
                        // starts from the top of the list.
                        LocalFriendList.Instance._saveDetail._indexFriend = 0;
                        _stateLoadFriend = StateInfo.COMPLETE;
                        _stateCurrentLoad = StateInfo.COMPLETE;
                    }      
                }
                else
                {
                    Debug.LogError("@@@@ NO_RECOD: ");
                    _stateLoadFriend = StateInfo.NO_RECOD;
                    _stateCurrentLoad = StateInfo.NO_RECOD;
                    if (LocalFriendList.Instance._saveDetail._indexFriend < FBController.Instance._friendList.Count - 1)
                    {
                        LocalFriendList.Instance._saveDetail._indexFriend += 1;
                      
                        if (!_stopLoadFriend)
                        {
                            StartCoroutine(GetFriendInfo("_FB_ID", LocalFriendList.Instance._saveDetail._indexFriend));
                        }
                    }
                    else
                    {
                        LocalFriendList.Instance._saveDetail._indexFriend = 0;
                        _stateLoadFriend = StateInfo.COMPLETE;
                        _stateCurrentLoad = StateInfo.COMPLETE;
                    }
                }
            }
        });
    }

    /// <summary>
    /// Waits until FBController has friends and clamps the saved index into 0..Count-1. For
    /// example, with Count 3 a saved 7 becomes 2. It then starts the lookup chain, waits for
    /// COMPLETE and saves LocalFriendList.
    /// </summary>
    public IEnumerator GetAllFriend()
    {
        while (FBController.Instance._friendList.Count <= 0)
        {
            yield return null;
        } 
        if (LocalFriendList.Instance._saveDetail._indexFriend < 0)
        {
            LocalFriendList.Instance._saveDetail._indexFriend = 0;
        }

        if(LocalFriendList.Instance._saveDetail._indexFriend > FBController.Instance._friendList.Count - 1)
        {
            LocalFriendList.Instance._saveDetail._indexFriend = FBController.Instance._friendList.Count - 1;
        }

        // Always true after the clamping above, since Count is at least 1 here.
        if (LocalFriendList.Instance._saveDetail._indexFriend < FBController.Instance._friendList.Count)
        {
            _stopLoadFriend = false;
            // Clearing the state keeps a COMPLETE left over from an earlier run from ending the
            // wait below at once.
            _stateLoadFriend = StateInfo.NONE;
            StartCoroutine(GetFriendInfo("_FB_ID", LocalFriendList.Instance._saveDetail._indexFriend));
            Firebase_Analytics.Analytics_Firebase_Database_Get_Friend("Start");
            while (_stateLoadFriend != StateInfo.COMPLETE)
            {
                yield return null;
            }
            Firebase_Analytics.Analytics_Firebase_Database_Get_Friend("Success");
            LocalFriendList.Instance.Save();
        }

    }

    /// <summary>
    /// Orders all users by _Score and keeps the last 50, which are the highest scores, and passes
    /// each one to SocialController.AddTopGlobal. It shares _stateLoadFriend with the friend chain.
    /// </summary>
    private void GetTopGlobal()
    {
        _stateLoadFriend = StateInfo.PROCESSING;
        FirebaseDatabase dbInstance = FirebaseDatabase.DefaultInstance;
        dbInstance.GetReference("users").OrderByChild("_Score").LimitToLast(50).GetValueAsync().ContinueWith(task => {
        if (task.IsFaulted || task.IsCanceled)
        {
            _stateLoadFriend = StateInfo.ERROR;
        }
        else if (task.IsCompleted)
        {
            if (task.Result.Value != null)
            {
                //Result Found
                DataSnapshot snapshot = task.Result;
                // Children come in ascending score order, so AddTopGlobal receives the lowest of
                // the 50 first.
                foreach(DataSnapshot dataSnapshot in snapshot.Children)
                {
                    UserInfo user = new UserInfo();
                    
                    IDictionary dict = (IDictionary)dataSnapshot.Value;
                    user._Auth_ID = dict["_Auth_ID"].ToString();
                    user._FB_ID = dict["_FB_ID"].ToString();
                    user._Name = dict["_Name"].ToString();
                    user._AvatarURL = dict["_AvatarURL"].ToString();
                    user._DataURL = dict["_DataURL"].ToString();
                    user.UpdateScore(double.Parse(dict["_Score"].ToString()));
                    SocialController.Instance.AddTopGlobal(user);
                }                          
            }
            else
            {
                _stateLoadFriend = StateInfo.NO_RECOD;
            }
        }
        });
    }

}
