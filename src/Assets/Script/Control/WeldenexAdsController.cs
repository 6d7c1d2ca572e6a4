// The maker's own cross-promotion ad (the top box of the main menu, HudWeldeNexAds): what it shows and links to.
using System;

public static class WeldenexAdsController
{
    [Serializable]
    public class AdsInfo
    {
        public string title;
        public string description;
        public string link;
        public string icon;
    }
}
