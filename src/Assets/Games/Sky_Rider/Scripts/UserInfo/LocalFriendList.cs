/*
 * Keeps a score list of the player and friends in a JSON file under
 * Application.persistentDataPath, seeding 20 local friends with random scores when no usable file
 * exists. Awake sets the singleton and loads. Load parses the file and runs version upgrades; if
 * the file is missing or unreadable, it rebuilds and saves a freshly seeded list. Entries are
 * keyed by _Auth_ID, and the ID my_id_001 counts as the player until UpdateMyID replaces it. Rank
 * lookups return list positions, so they match score order only after SortTopScore has run.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.IO;

public class LocalFriendList : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every instance in Awake, so the last one to wake wins.
    /// </summary>
    public static LocalFriendList Instance;
    public SaveDetail _saveDetail;
    public string SavePath = string.Empty;
    private int _currentVersion = 1;
    /// <summary>
    /// Pool of unused row indices that getID draws from; it is filled only inside
    /// InitLocalFriendList.
    /// </summary>
    private List<int> _listID;
    private void Awake()
    {
        Instance = this;
        _saveDetail = new SaveDetail();
        SavePath = Application.persistentDataPath + "/friendlist.data";
        Load();
    }
    /// <summary>
    /// Exchange sort into descending _Score order, then saves. Scores [5, 9, 7]: i = 0 swaps in 9
    /// giving [9, 5, 7], then i = 1 swaps in 7 giving [9, 7, 5]. Equal scores are never swapped
    /// directly, though earlier swaps can still reorder them.
    /// </summary>
    public void SortTopScore()
    {
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            for (int k = i + 1; k < _saveDetail._listFriend.Count; k++)
            {
                if (_saveDetail._listFriend[k]._Score > _saveDetail._listFriend[i]._Score)
                {
                    UserInfo temp = _saveDetail._listFriend[i];
                    _saveDetail._listFriend[i] = _saveDetail._listFriend[k];
                    _saveDetail._listFriend[k] = temp;
                }
            }
        }
        Save();
    }
    private void DataDefault()
    {
        _saveDetail._version = _currentVersion;
        _saveDetail._listFriend = new List<UserInfo>();

        InitLocalFriendList();
    }
    public void Save()
    {
        // Overwrites the whole file with the current state; a write failure is not caught here and
        // reaches the caller.
        File.WriteAllText(SavePath, JsonUtility.ToJson(_saveDetail));
    }
    public void Load()
    {
        if (File.Exists(SavePath))
        {
            try
            {
                string json = File.ReadAllText(SavePath);
                _saveDetail = JsonUtility.FromJson<SaveDetail>(json);
                // An upgraded file is written back at once, so later loads do not repeat the
                // migration.
                if (SynsNewVersionCode())
                {
                    Save();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while reading, parsing or migrating discards the stored data and
                // rebuilds the default list.
                Debug.LogError("===================== ex: " + ex);
                _saveDetail = new SaveDetail();
                DataDefault();
                Save();
            }
        }
        else
        {
            DataDefault();
            Save();
        }
    }
    /// <summary>
    /// Runs each upgrade step from the stored version through _currentVersion inclusive and reports
    /// whether one ran. A stored 0 hits i = 0 (no case) and then i = 1, which seeds the list; a
    /// stored 1 skips the loop.
    /// </summary>
    private bool SynsNewVersionCode()
    {
        bool isReset = false;
        if (_saveDetail._version < _currentVersion)
        {
            Debug.Log("dataSaveDetail.version : " + _saveDetail._version);
            for (int i = _saveDetail._version; i <= _currentVersion; i++)
            {
                switch (i)
                {
                    case 1:
                        InitLocalFriendList();
                        _saveDetail._indexFriend = -1;
                        break;
                }
            }
            _saveDetail._version = _currentVersion;
            isReset = true;
        }
        return isReset;
    }

    /// <summary>
    /// Matches entries by _Auth_ID. A known ID is replaced only if the new score is higher, and a
    /// non-local entry loses _passChallenge once its score exceeds the player's high score. Only a
    /// new ID triggers Save; changes to existing entries stay in memory until the next Save.
    /// </summary>
    public void AddFriend(UserInfo user)
    {
        bool isAdd = true;
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (_saveDetail._listFriend[i]._Auth_ID.Equals(user._Auth_ID))
            {
                if (user._Score > _saveDetail._listFriend[i]._Score)
                {
                    _saveDetail._listFriend[i] = user;
                }
                if (_saveDetail._listFriend[i]._passChallenge && !_saveDetail._listFriend[i]._localFriend && _saveDetail._listFriend[i]._Score > SaveGame._this.dataSaveDetail.highScore)
                {
                    _saveDetail._listFriend[i]._passChallenge = false;
                }
                isAdd = false;
            }
        }
        if (isAdd)
        {
            Debug.Log("<>==## Add User: " + user._Name);
            _saveDetail._listFriend.Add(user);
            Save();
        }
    }

    /// <summary>
    /// Raises the first entry matching the ID or the placeholder whose score is lower, without
    /// saving; matches with equal or higher scores are passed over.
    /// </summary>
    public void UpdateMyScore(UserInfo user)
    {
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (_saveDetail._listFriend[i]._Auth_ID.Equals(user._Auth_ID) || _saveDetail._listFriend[i]._Auth_ID.Equals("my_id_001"))
            {
                if (user._Score > _saveDetail._listFriend[i]._Score)
                {
                    _saveDetail._listFriend[i]._Score = user._Score;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Replaces the first entry matching the ID or the placeholder with the full record, then
    /// saves, so the player's real record takes over the placeholder's slot.
    /// </summary>
    public void UpdateMyID(UserInfo user)
    {
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (_saveDetail._listFriend[i]._Auth_ID.Equals(user._Auth_ID) || _saveDetail._listFriend[i]._Auth_ID.Equals("my_id_001"))
            {
                _saveDetail._listFriend[i] = user;
                Save();
                break;
            }
        }
    }
    /// <summary>
    /// The index must be within the list; returns true for the player's stored auth ID or the
    /// placeholder ID.
    /// </summary>
    public bool IsMy(int index)
    {
        if (_saveDetail._listFriend[index]._Auth_ID.Equals(SaveGame._this.dataSaveDetail._Auth_ID) || _saveDetail._listFriend[index]._Auth_ID.Equals("my_id_001"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Adds the placeholder player at score 0 and 20 local friends, then sorts and saves. The
    /// friend sheet needs at least 20 rows. Re-running adds only missing IDs, because AddFriend
    /// merges known ones.
    /// </summary>
    public void InitLocalFriendList()
    {
        UserInfo me = new UserInfo();
        _listID = new List<int>();
        for (int i = 0; i < 20; i++)
        {
            _listID.Add(i);
        }
        me._Name = "David";
        me._Score = 0;
        me._Auth_ID = "my_id_001";
        me._AvatarURL = string.Empty;
        AddFriend(me);
        for (int i = 0; i < 20; i++)
        {
            // The score range comes from row i, while the name and ID come from the randomly drawn
            // row id, so a name is not tied to its own row's range.
            GameDesign.FileSkyDance_Friends.Sheetfriend.PropertyDetail _info = GameDesign.Instance._FileSkyDance_Friends._Sheetfriend._propertyDetail[i];
            int id = getID();
            UserInfo user = new UserInfo();
            user._Name = GameDesign.Instance._FileSkyDance_Friends._Sheetfriend._propertyDetail[id].name;
            user._Score = Random.Range(_info.min, _info.max);
            // IDs run from friend_1 to friend_20, since getID yields each of 0 to 19 exactly once.
            user._Auth_ID = "friend_" + (id + 1);
            user._localFriend = true;
            AddFriend(user);
        }
        SortTopScore();
    }
    /// <summary>
    /// Removes and returns a random index from _listID so no index repeats; returns 0 once the pool
    /// is empty.
    /// </summary>
    private int getID()
    {
        int id = 0;
        if (_listID.Count > 0)
        {
            int ranID = Random.Range(0, _listID.Count);
            id = _listID[ranID];
            _listID.RemoveAt(ranID);
        }
        return id;
    }

    [System.Serializable]
    public class SaveDetail
    {
        public List<UserInfo> _listFriend;
        public int _version;
        public int _indexFriend = -1;
    }
    /// <summary>
    /// Zero-based position of the player's stored auth ID, or -1 if absent; the placeholder ID is
    /// not matched.
    /// </summary>
    public int GetCurrentRank()
    {
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (_saveDetail._listFriend[i]._Auth_ID.Equals(SaveGame._this.dataSaveDetail._Auth_ID))
            {
                return i;
            }
        }
        return -1;
    }
    public int GetCurrentRank(string id)
    {
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (_saveDetail._listFriend[i]._Auth_ID.Equals(id))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Player's position counting only entries not marked _localFriend, or -1 if absent. Example:
    /// for [local, player, local, other], it returns 0.
    /// </summary>
    public int GetCurrentRankFriend()
    {
        List<UserInfo> listFriend = new List<UserInfo>();
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (!_saveDetail._listFriend[i]._localFriend)
            {
                listFriend.Add(_saveDetail._listFriend[i]);
            }
        }
        for (int i = 0; i < listFriend.Count; i++)
        {
            if (listFriend[i]._Auth_ID.Equals(SaveGame._this.dataSaveDetail._Auth_ID))
            {
                return i;
            }
        }
        return -1;
    }
    public int GetCurrentRankFriend(string id)
    {
        List<UserInfo> listFriend = new List<UserInfo>();
        for (int i = 0; i < _saveDetail._listFriend.Count; i++)
        {
            if (!_saveDetail._listFriend[i]._localFriend)
            {
                listFriend.Add(_saveDetail._listFriend[i]);
            }
        }
        for (int i = 0; i < listFriend.Count; i++)
        {
            if (listFriend[i]._Auth_ID.Equals(id))
            {
                return i;
            }
        }
        return -1;
    }
}
