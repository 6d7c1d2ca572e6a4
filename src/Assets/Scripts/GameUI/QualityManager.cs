using UnityEngine;

// The graphics quality: Unity quality levels 3, 4, 5 are the game's LOW, MEDIUM, HIGH (level % 3 = 0, 1, 2).
public class QualityManager : MonoBehaviour
{
    public static QualityManager instance;

    private const int LevelLow = 3;

    private void Awake()
    {
        instance = this;
    }

    // level: 0 LOW, 1 MEDIUM, 2 HIGH (the settings screen's choice)
    public void AdaptQualityLevel(int level)
    {
        HudManager._this.ConfigQualitySetting(LevelLow + level % 3);
    }

    // The saved choice, or at first start the level DeviceSpecific.InitLevelQuality chose for the device.
    public void AutoDetectAndChangeQuality()
    {
        int level = SaveGame._this.dataSaveDetail.currentQualitySetting;
        if (level < LevelLow || level > LevelLow + 2)
        {
            level = QualitySettings.GetQualityLevel();
        }
        HudManager._this.ConfigQualitySetting(level);
    }
}
