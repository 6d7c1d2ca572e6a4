using System;
using UnityEngine;

// What the screen tells of the device: a tall notched phone (iPhone X style, long side over twice the short side),
// a tablet (iPad, under 3:2), and the quality level its screen size suits.
public static class DeviceSpecific
{
    private static bool _isIphoneX;
    private static bool _isIpad;

    public static void Init()
    {
        float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
        _isIphoneX = ratio > 2f;
        _isIpad = ratio < 1.5f;
    }

    // Quality levels 3, 4, 5 are the game's LOW, MEDIUM, HIGH (HudSetting shows level % 3).
    public static void InitLevelQuality()
    {
        int side = Math.Min(Screen.width, Screen.height);
        QualitySettings.SetQualityLevel(side < 720 ? 3 : side < 1080 ? 4 : 5, true);
    }

    public static bool IphoneX()
    {
        return _isIphoneX;
    }

    public static bool Ipad()
    {
        return _isIpad;
    }
}
