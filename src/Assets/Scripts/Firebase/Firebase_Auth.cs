/*
 * Signs the player into Firebase Authentication with a Facebook access token and keeps the
 * resulting Firebase user ID for the session. One instance survives scene loads, and duplicates
 * destroy themselves in Awake. SignIn_Facebook moves _stateLogin from NONE to LOGIN and then, once
 * the asynchronous sign-in finishes, to CANCEL, ERROR or COMPLETE, logging each step through
 * Firebase_Analytics.
 */
using UnityEngine;
using Firebase.Auth;
using Firebase;

public class Firebase_Auth : MonoBehaviour {

    public static Firebase_Auth Instance;
    /// <summary>
    /// Empty until a sign-in succeeds; GetAuthID returns it as is.
    /// </summary>
    private string _authID;
    public SocialController.StateLogin _stateLogin;

    private void Awake()
    {
        // Keeps the first instance; any later copy, such as one in a reloaded scene, destroys its
        // own GameObject.
        if(Instance == null)
        {
            Instance = this;

            _authID = string.Empty;
            DontDestroyOnLoad(this.gameObject);
            _stateLogin = SocialController.StateLogin.NONE;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void SignIn_Facebook(string accessToken )
    {
        Debug.Log("<== Firebase_Login ==> ");

        // Only a COMPLETE login is skipped; a call while the state is LOGIN, CANCEL or ERROR
        // starts a new sign-in.
        if (_stateLogin != SocialController.StateLogin.COMPLETE)
        { 
            Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_Login");
            _stateLogin = SocialController.StateLogin.LOGIN;

            Debug.Log("<== UNITY_2017 ==> ");

            Firebase.Auth.FirebaseAuth auth = Firebase.Auth.FirebaseAuth.DefaultInstance;

            Firebase.Auth.Credential credential = Firebase.Auth.FacebookAuthProvider.GetCredential(accessToken);
            // The continuation runs only after the task ends, so _stateLogin stays LOGIN until
            // then. Callers must poll it rather than read it right after this method returns.
            auth.SignInWithCredentialAsync(credential).ContinueWith(task =>
            {
                Debug.Log("<== SignInWithCredentialAsync ==> ");

                if (task.IsCanceled)
                {
                    _stateLogin = SocialController.StateLogin.CANCEL;
                    Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_Cancel");
                    return;
                }
                else if (task.IsFaulted)
                {
                    _stateLogin = SocialController.StateLogin.ERROR;
                    Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_Error");

                    Debug.Log("<== Firebase_Error ==> " + task.Exception);
                    FirebaseException firebaseEx = null;

                    // Takes the first FirebaseException among the inner exceptions; if there is
                    // none, only the general error log above is written.
                    foreach (System.Exception e in task.Exception.InnerExceptions)
                    {
                        firebaseEx = e as FirebaseException;
                        if (firebaseEx != null)
                        {
                            break;
                        }
                    }

                    if (firebaseEx != null)
                    {                       
                        Debug.LogError("Encountered a FirebaseException:" + firebaseEx.Message);
                        Debug.LogError("Encountered a FirebaseException:" + firebaseEx.ErrorCode);
                        Debug.LogError("Encountered a FirebaseException:" + firebaseEx.HelpLink);
                        Debug.LogError("Encountered a FirebaseException:" + firebaseEx.GetType());
                    }

                    return;
                }

                Firebase.Auth.FirebaseUser newUser = task.Result;

                Debug.Log("<== Firebase_user ==> " + newUser.ToString());

                // Only a non-null user sets the ID and the COMPLETE state; otherwise the state is
                // left at LOGIN.
                if(newUser != null)
                {
                    Debug.LogFormat("<== Firebase_Success ==> {0} ({1})", newUser.DisplayName, newUser.UserId);
                    _authID = newUser.UserId ;

                    _stateLogin = SocialController.StateLogin.COMPLETE;

                    Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_Success");
                }
            });
        }
    }

    public string GetAuthID()
    {
        return _authID;
    }
}
