/*
 * Keeps a cloud copy of the player's save in Firebase Storage and reconciles it with the local
 * save. Call Init first, then CreateReference, before any upload or download, because both use the
 * storage reference CreateReference builds. SyncDataSave starts a coroutine state machine: it
 * downloads the server file, parses it as JSON or else as the older binary format, and then either
 * keeps the server data or uploads the local save. Firebase task continuations move the coroutine
 * on by writing the shared _stateSysn value, and the coroutine reads it once per frame.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using Firebase;
using Firebase.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public class Firebase_Storage : MonoBehaviour
{
    /// <summary>
    /// Singleton set by the first Awake; later copies of the component destroy themselves.
    /// </summary>
    public static Firebase_Storage Instance;
    public string download_url;
    private FirebaseStorage storage;
    private StorageReference data_ref;
    public SaveGame.SynResult resultSyn;
    /// <summary>
    /// Step of the sync state machine. It is volatile because Firebase continuations write it and
    /// the coroutine loop polls it. Any negative value ends the loop.
    /// </summary>
    private volatile int _stateSysn;
    /// <summary>
    /// Set true once the sync has made its upload-or-keep decision; an upload may still be running
    /// at that point.
    /// </summary>
    public bool _syncComplete;
    private string savePathBackupBinary;
    private string savePathBackupJson;
    private string savePathBackupServer;

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    // Use this for initialization

    void Awake()
    {
        // The first instance survives scene loads and starts with resultSyn at NotSupport.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            resultSyn = SaveGame.SynResult.NotSupport;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        // Local files: the binary and JSON backups written by SaveGame, and the temporary copy of
        // the downloaded server save.
        savePathBackupBinary = Application.persistentDataPath + "/save.dat";
        savePathBackupJson = Application.persistentDataPath + "/save.json";
        savePathBackupServer = Application.persistentDataPath + "/server.dat";
        _syncComplete = false;
        // Check that all of the necessary dependencies for Firebase are present on the system
        dependencyStatus = FirebaseApp.CheckDependencies();

        // The dependency fix runs in the background and only logs if it fails; nothing here waits
        // for it.
        if (dependencyStatus != DependencyStatus.Available)
        {
            // Attempt to fix any missing dependencies
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus != DependencyStatus.Available)
                {
                    // Could not resolve all Firebase dependencies.
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        // The storage handle is taken at once, whether or not the dependency check has finished.
        storage = FirebaseStorage.DefaultInstance;
    }

    public void CreateReference()
    {
        Firebase_Analytics.Analytics_Firebase_Storage("Start");
        Debug.Log("<== CREATE REFRENCE ==>");

        // The object path is users_Data/<auth id>/save.dat, so Firebase_Auth must already have an
        // ID.
        StorageReference storage_ref =
            storage.GetReferenceFromUrl("gs://YOUR_PROJECT_ID.appspot.com");
        Debug.Log("<=== CreateReference ===> storage_ref:" + storage_ref);
        StorageReference data_Ref = storage_ref.Child("users_Data");
        StorageReference user_Ref = data_Ref.Child(Firebase_Auth.Instance.GetAuthID());
        data_ref = user_Ref.Child("save.dat");

        // Fetch the download URL
        data_ref.GetDownloadUrlAsync().ContinueWith((Task<System.Uri> task) => {
            try { 
            Debug.Log("<== CREATE REF ==> isCompleted: " + task.IsCompleted);
            Debug.Log("<== CREATE REF ==> IsFaulted: " + task.IsFaulted);
            Debug.Log("<== CREATE REF ==> IsCanceled: " + task.IsCanceled);

            // On this branch download_url takes the file's URL; until the callback runs,
            // download_url keeps its earlier value. The catch logs any exception thrown inside the
            // callback.
            if (task.IsCompleted)
            {
                Debug.Log("<=== Firebase_storage ===> Download URL: " + task.Result.ToString());
                download_url = task.Result.ToString();
            }
            else if (task.IsFaulted || task.IsCanceled)
            {
                Debug.Log("<=== Firebase_storage ===> TASK ERROR: " + task.Exception);
            }
            else
            {
                Debug.Log("What wrong");
            }
            }catch(Exception e)
            {
                Debug.Log("ERROROHOHO: " + e);
            }
        });

    }

  

    /// <summary>
    /// SaveGame writes the local backup to the JSON and binary paths and returns the path of the
    /// file to upload.
    /// </summary>
    private string BackupSave()
    {
        return SaveGame._this.DataSave(savePathBackupJson,savePathBackupBinary);
    }
    public void UploadSave()
    {
        Firebase_Analytics.Analytics_Firebase_Storage("Upload_Start");

        // Nothing is uploaded and no state is changed unless login has reached COMPLETE.
        if(Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE)
        {
            string urlSave = BackupSave();

            // The path is prefixed with the file scheme before it is passed to PutFileAsync.
            urlSave = "file://" + urlSave;   
            
            Debug.Log("<=== Firebase Storage ===> save URL:" + urlSave);
            Debug.Log("saveURL exist: " + File.Exists(urlSave));
            
            data_ref.PutFileAsync(urlSave).ContinueWith((Task<StorageMetadata> task) => {
                Debug.Log("<== UploadSave ==> IsCompleted " + task.IsCompleted);
                Debug.Log("<== UploadSave ==> IsFaulted " + task.IsFaulted);
                Debug.Log("<== UploadSave ==> IsCanceled " + task.IsCanceled);
                // Every outcome of the upload sets the state to -1, which ends the sync loop.
                if (task.IsFaulted || task.IsCanceled)
                {
                    Firebase_Analytics.Analytics_Firebase_Storage("Upload_Error");
                    SetState(-1);
                    Debug.Log(task.Exception.ToString());
                    // Uh-oh, an error occurred!
                    Debug.LogError(task.Exception);
                    Debug.LogError(task.Result.ToString());
                }
                else if(download_url != string.Empty)
                {
                    StorageMetadata metadata = task.Result;

                    // On success, the download URL is stored in the user's record and pushed to
                    // the server, so other devices can find the save.
                    SocialController.Instance._myInfo._DataURL = download_url;

                    // Update Save info to server
                    Firebase_Data.Instance.UpdateUser(SocialController.Instance._myInfo);

                    Firebase_Analytics.Analytics_Firebase_Storage("Upload_Success");
                    SetState(-1);
                }
                else
                {
                    Firebase_Analytics.Analytics_Firebase_Storage("download_url NULL");
                    SetState(-1);
                }
            });

        }
  
    }

    // A save downloaded from the cloud is read back only as SaveGame's own records and the lists and values they hold.
    class SaveTypesBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves each serialized type name against its assembly and refuses any type that
        /// IsSaveType rejects, so deserialization stops with a SerializationException.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            // A null from Type.GetType, meaning a type that cannot be found, is refused in the
            // same way.
            if (type == null || !IsSaveType(type)) throw new SerializationException("Not a save type: " + typeName);
            return type;
        }

        static bool IsSaveType(Type type)
        {
            // Arrays are accepted when their element type is, for example int[] or an array of a
            // SaveGame record.
            if (type.IsArray) return IsSaveType(type.GetElementType());
            // Generic types pass only from System.Collections.Generic, and only when every type
            // argument passes, for example List<string> or Dictionary<string, int>.
            if (type.IsGenericType) return type.Namespace == "System.Collections.Generic" && Array.TrueForAll(type.GetGenericArguments(), IsSaveType);
            // A nested type's full name has the form Outer+Inner, so the prefix test accepts
            // exactly the types declared inside SaveGame in its own assembly.
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime)
                || type.Assembly == typeof(SaveGame).Assembly && type.FullName.StartsWith(typeof(SaveGame).FullName + "+");
        }
    }

    void ReadSaveDate(string url)
    {
        if (File.Exists(url))
        {
            try
            {
                // JSON is tried first. The target type is the runtime type of the current
                // _serverData, so that field must already hold an object.
                JsonSerializer serializer = JsonSerializer.CreateDefault();
                {
                    // If anything follows the root JSON value, the read throws, and the code falls
                    // through to the binary attempt.
                    serializer.CheckAdditionalContent = true;
                }
                using (JsonReader reader = new JsonTextReader(new StreamReader(url)))
                {
                    SaveGame._this._serverData = (SaveGame.DataSaveDetailNew)serializer.Deserialize(reader, SaveGame._this._serverData.GetType());
                }
                Debug.Log("[Firebase Storage] File Parse Json Success path:" + url);
                return;
            }
            catch (Exception e)
            {
                Debug.LogError("[Firebase Storage]Parse Json Failed:" + e);
            }
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveTypesBinder();
                FileStream file = File.Open(url, FileMode.Open);
                SaveGame.DataSaveDetail _dataSaveDetailOld = (SaveGame.DataSaveDetail)bf.Deserialize(file);
                // The binary format holds the older DataSaveDetail record, which is converted into
                // the newer structure.
                SaveGame._this._serverData = SaveGame._this.ConvertFromOldToNew(_dataSaveDetailOld);   
                file.Close();
                Debug.Log("[Firebase Storage] File Parse Binary Success path:" + url);
                return;
            }
            catch (Exception e)
            {
                Debug.LogError("[Firebase Storage] Parse Binary Failed:" + e);

            }
            // When both formats fail, the local save stands in as the server data, and state 100
            // tells the caller not to compare the two.
            SaveGame._this._serverData = SaveGame._this.dataSaveDetail;
            Debug.Log("[Firebase Storage]_serverData = dataSaveDetail");

            SetState(100);
        }
        else
        {
            SetState(100);
        }
    }


    public void PlayDownloadSave(string url)
    {
        //File Local Temp
        string download_temp = savePathBackupServer;
        Debug.Log("<=== Firebase Storage ===> download URL:" + download_temp);
        // The cloud file is written to server.dat and then read from the same path.
        data_ref.GetFileAsync(download_temp).ContinueWith(task => {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.Log("<=== Firebase Fault ===> :" + task.Exception);
                Firebase_Analytics.Analytics_Firebase_Storage("Download_Error");
                // If the download fails, state 2 makes the sync loop upload the local save.
                SetState(2);
            }
            else
            {
                Firebase_Analytics.Analytics_Firebase_Storage("Download_Success");
                ReadSaveDate(savePathBackupServer);
                // State 100, set when the file is missing or cannot be parsed, is kept; otherwise
                // state 3 starts the comparison.
                if (_stateSysn != 100)
                {
                    SetState(3);
                }
            }

        });
    }

    /// <summary>
    /// This is the only writer of _stateSysn, and every change is logged.
    /// </summary>
    void SetState(int state)
    {
        _stateSysn = state;
        Debug.Log("<== Firebase Storage ==> _stateSysn: " + _stateSysn);
    }
    public void SyncDataSave()
    {
        // The coroutine runs on this component, so it stops if the GameObject is destroyed.
        StartCoroutine(Process_SyncSaveServer());
    }

    IEnumerator Process_SyncSaveServer()
    {
        // setp 0: Get url data
        // step 1: Download save
        // step 2: Check save
        // step 3: Sysn Action
        // step 10: Complete
        SetState(0);
        
        _syncComplete = false;
        // Each pass handles the current state and then yields one frame. States without a case,
        // such as 1 while waiting for the download or 100, simply keep looping.
        while (_stateSysn >= 0)
        {
            switch (_stateSysn)
            {
                case 0:
                    // The download waits until Firebase_Data has finished loading the player's
                    // record, whether the load found a record or found none.
                    if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.SUCCESS || Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.NO_RECOD)
                    {
                        Firebase_Analytics.Analytics_Firebase_Storage("Download_Start");
                        PlayDownloadSave(SocialController.Instance._myInfo._DataURL);
                        SetState(1);
                    }
                    break;
                case 2:
                    UploadSave();
                    // State 10 makes the loop idle until the upload callback sets -1.
                    SetState(10);
                    _syncComplete = true;
                    break;
                case 3:
                    // If the server copy is newer, the loop ends with _serverData in place. If the
                    // local copy is newer, the next frame uploads it. Any other result leaves
                    // state 3, so the check runs again next frame.
                    resultSyn = SaveGame._this.CheckSyn(SaveGame._this._serverData, SaveGame._this.dataSaveDetail);
                    if (resultSyn == SaveGame.SynResult.ServerIsNew)
                    {
                        SetState(-1);
                    }
                    else if (resultSyn == SaveGame.SynResult.LocalIsNew)
                    {
                        SetState(2);
                    }
                    _syncComplete = true;
                    break;
                case 10:
                    break;
               default:
                    break;
            }
            yield return null;
        }//end while
        

    }


}
