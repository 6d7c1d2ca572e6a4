/*
 * Holds gameplay counters in a LogDetail object and persists them as JSON in log.data under
 * Unity's persistent data path. Awake sets that path and an empty LogDetail, so it must run before
 * Load or Save. Load uses the file when it parses, and otherwise zeroes every counter and writes a
 * fresh file. Save overwrites the file with the current counters.
 */
using UnityEngine;
using System;
using System.IO;
using Firebase.Analytics;

public class Firebase_Log : MonoBehaviour {

    public static Firebase_Log Instance;
    public LogDetail _logDetail;
    public string SavePath = string.Empty;

    void Awake()
    {
        // Each Awake replaces Instance, so the most recently awakened component is the one others
        // reach.
        Instance = this;
        _logDetail = new LogDetail();
        SavePath = Application.persistentDataPath + "/log.data";
    }

    /// <summary>
    /// Zeroes every counter; Load calls it when no usable file exists.
    /// </summary>
    void DataDefault()
    {
        _logDetail._normal_run = 0;
        _logDetail._normal_run_retry = 0;
        _logDetail._normal_run_complete = 0;
        _logDetail._hard_run = 0;
        _logDetail._hard_run_retry = 0;
        _logDetail._hard_run_complete = 0;
        _logDetail._insane_run = 0;
        _logDetail._insane_run_retry = 0;
        _logDetail._insane_run_complete = 0;
        _logDetail._1st_revive = 0;
        _logDetail._2nd_revive = 0;
        _logDetail._3rd_revive = 0;
        _logDetail._magnet_collected = 0;
        _logDetail._slow_mo_triggered = 0;
        _logDetail._star_collected = 0;
        _logDetail._video_recorded = 0;
        _logDetail._free_start = 0;
        _logDetail._star_start = 0;
        _logDetail._chest_1 = 0;
        _logDetail._chest_2 = 0;
        _logDetail._chest_3 = 0;
        _logDetail._revive_1 = 0;
        _logDetail._revive_2 = 0;
        _logDetail._revive_3 = 0;
        _logDetail._normal_price = 0;
        _logDetail._jackpot_price = 0;
        _logDetail._run_finish = 0;


    }

    public void Save()
    {
        // Writes the whole object in one call, replacing any earlier file contents.
        File.WriteAllText(SavePath, JsonUtility.ToJson(_logDetail));
    }

    public void Load()
    {
        if (File.Exists(SavePath))
        {
            LogDetail loaded = null;
            try
            {
                loaded = JsonUtility.FromJson<LogDetail>(File.ReadAllText(SavePath));
            }
            catch (Exception)
            {
                // A file that can't be parsed is treated the same as a missing one.
                loaded = null;
            }
            if (loaded != null)
            {
                _logDetail = loaded;
                return;
            }
        }
        // Reached only when the file is missing or unreadable, and it overwrites that file with
        // zeroed counters.
        DataDefault();
        Save();
    }
    /// <summary>
    /// Serializable so JsonUtility writes and reads these public fields. Every counter is a double
    /// and starts at 0 after DataDefault.
    /// </summary>
    [Serializable]
    public class LogDetail
    {
        public double _normal_run;
        public double _normal_run_retry;
        public double _normal_run_complete;
        public double _hard_run;
        public double _hard_run_retry;
        public double _hard_run_complete;
        public double _insane_run;
        public double _insane_run_retry;
        public double _insane_run_complete;
        public double _1st_revive;
        public double _2nd_revive;
        public double _3rd_revive;
        public double _magnet_collected;
        public double _slow_mo_triggered;
        public double _star_collected;
        public double _video_recorded;
        public double _free_start;
        public double _star_start;
        public double _chest_1;
        public double _chest_2;
        public double _chest_3;
        public double _revive_1;
        public double _revive_2;
        public double _revive_3;
        public double _normal_price;
        public double _jackpot_price;
        public double _run_finish;
    }
}
