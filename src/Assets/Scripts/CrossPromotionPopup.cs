/*
 * Shows a cross-promotion popup and a flashing icon for another Android app that is not yet
 * installed on the device. CheckAndLoad reads remote settings holding a comma-separated list of
 * package ids and matching lists of banner and icon sources. It drops the packages the Android
 * package manager can launch, picks one of the rest at random, and loads the images at that
 * package's position in the lists. The chosen package is kept in androidStoreUrl, which the
 * analytics events and the store link read. AvailableToShow gates OpenPopup and is cleared when
 * the remote flag is off or no listed package is left uninstalled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class CrossPromotionPopup : MonoBehaviour
{
    //Main Panel
    public CanvasGroup AlphaCanvasGroup;

    //Flash Icon for awake user
    public GameObject iconButton;
    //MIAN PANEL IMAGE///////////
    private string androidStoreUrl = "weldenex.game.riseofheroes";
    /// <summary>
    /// GotoStoreIOS builds its link from this field, not from its argument.
    /// </summary>
    private string iosStoreUrl = "860507942";
    /// <summary>
    /// Holds a comma-separated list once CheckAndLoad runs; an entry of the form "default" plus a
    /// number picks a built-in sprite instead of a download.
    /// </summary>
    private string imageUrl = "default0";
    private string iconImageUrl = "default0";

    //Banner image for main panel
    public UnityEngine.UI.Image mainImage;
    //Close button image panel
    public UnityEngine.UI.Image buttonCloseImage;
    //Install button image panel
    public UnityEngine.UI.Image buttonInstallImage;

    /// <summary>
    /// OpenPopup returns early while this is false; CheckAndLoad and RandomDefaultImage set it.
    /// </summary>
    public bool AvailableToShow;

    /// <summary>
    /// Start overwrites any Inspector value with two package ids, and CheckAndLoad uses this as the
    /// default when the remote store key is missing.
    /// </summary>
    public string defaultStoreUrlList;

    /// <summary>
    /// Entry i matches the package at position i of the store list, so the order of the sprites
    /// must follow the order of the packages.
    /// </summary>
    public List<Sprite> defaultBannerList;

    public List<Sprite> defaultIconList;

    /// <summary>
    /// Assigned in Start, so it is null until this object's Start has run.
    /// </summary>
    public static CrossPromotionPopup _this;

    /// <summary>
    /// Passed to Firebase Analytics as the event name, with the chosen package id as the parameter
    /// name and 1 as the value.
    /// </summary>
    public const string CROSS_PROMO_OPEN_KEY = "CROSS_PROMOTION_OPEN";
    public const string CROSS_PROMO_INSTALL_CLICK_KEY = "CROSS_PROMOTION_INSTALL_CLICK";

    void Start()
    {
        _this = this;
        // The popup and icon start hidden; CheckAndLoad turns the icon on and OpenPopup turns the
        // popup on.
        this.gameObject.SetActive(false);
        iconButton.gameObject.SetActive(false);
        AvailableToShow = true;
        defaultStoreUrlList = "weldenex.game.riseofheroes,pine.game.FrontierDefense";
    }
    public void OpenPopupFirstTime()
    {
        // Opens the popup only after the tutorial is complete and while no game is being played.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete && !HudController.Instance._isPlayGame)
        {
            OpenPopup();
        }
    }
    public void OpenPopup()
    {
        if (AvailableToShow == false)
            return;

        this.gameObject.SetActive(true);
        // The fade runs from whatever alpha the canvas group has, which is 0 after a finished
        // ClosePopup.
        AlphaCanvasGroup.DOFade(1.0f, 0.5f);
        Firebase.Analytics.FirebaseAnalytics.LogEvent(CROSS_PROMO_OPEN_KEY, androidStoreUrl, 1);

    }

    public void ClosePopup()
    {
        // Deactivation waits for the fade to finish, because SetActive(false) at once would hide
        // the popup before the fade could be seen.
        AlphaCanvasGroup.DOFade(0.0f, 0.5f).OnComplete(() => {
            this.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// Uses the Android package manager through JNI, so it only works on Android; a null launch
    /// intent or a thrown exception counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;

        return true;
    }

    public void SetSpriteMainImage(string url)
    {
        if (url.StartsWith("default"))
        {
            int index = 0;
            // "default3" becomes "3" and gives index 3; if the rest does not parse, TryParse
            // leaves index 0, so the first banner is used.
            int.TryParse(url.Replace("default", string.Empty), out index);
            if (index >= 0 && index < defaultBannerList.Count)
            {
                 
                mainImage.sprite = defaultBannerList[index];
                return;
            }
        }
        // A "default" entry outside the sprite list falls through to here and is passed on as a
        // URL unchanged.
        if (!string.IsNullOrEmpty(url) && mainImage != null)
        {
            WWWHandler._this.LoadUrlToImage(url, mainImage);
        }
    }

    public void SetSpriteIconImage(string url)
    {
        if (url.StartsWith("default"))
        {
            int index = 0;
            int.TryParse(url.Replace("default", string.Empty), out index);
            if (index >= 0 && index < defaultIconList.Count)
            {
                iconButton.GetComponent<Image>().sprite = defaultIconList[index];
                return;
            }
        }
        if (!string.IsNullOrEmpty(url) && iconButton != null)
        {
            WWWHandler._this.LoadUrlToImage(url, iconButton.GetComponent<Image>());
        }
    }

    /// <summary>
    /// Worked case: list "a,b,c" with b installed gives notInstalledList [a,c] and positionList
    /// [0,2]; a random pick of 1 chooses c and sprite position 2.
    /// </summary>
    public void RandomDefaultImage()
    {
        int index = 0;
        int default_index = 0;
        // When the list is empty, default_index stays 0 and androidStoreUrl keeps its previous
        // value.
        if (!string.IsNullOrEmpty(defaultStoreUrlList))
        {
            string[] links = defaultStoreUrlList.Split(',');
            List<string> notInstalledList = new List<string>(links.Length);
            List<int> positionList = new List<int>(links.Length);
            for (int i = 0; i < links.Length; i++)
            {
                if (!IsAppInstalled(links[i]))
                {
                    notInstalledList.Add(links[i]);
                    positionList.Add(i);
                }
            }
            if (notInstalledList.Count > 0)
            {
                // The integer overload excludes the upper bound, so every not-installed entry can
                // be picked.
                index = UnityEngine.Random.RandomRange(0, notInstalledList.Count);
                default_index = positionList[index];
                androidStoreUrl = notInstalledList[index];
            }
            else
            {
                AvailableToShow = false;
                return;
            }
        }
        // If the chosen position is past the end of a sprite list, that image is left as it was.
        if (defaultBannerList != null && defaultBannerList.Count > 0 && default_index < defaultBannerList.Count)
        {
            mainImage.sprite = defaultBannerList[default_index];
        }
        if (defaultIconList != null && defaultIconList.Count > 0 && default_index < defaultIconList.Count)
        {
            iconButton.GetComponent<Image>().sprite = defaultIconList[default_index];
        }
    }

    public void CheckAndLoad()
    {
        // The image defaults "default0,default1" map the first two positions to built-in sprites.
        string storeUrlAndroid = RemoteSettings.GetString(RemoteConfigConstant.key_store_url_android, defaultStoreUrlList);
        imageUrl = RemoteSettings.GetString(RemoteConfigConstant.key_image_url_android, "default0,default1");
        iconImageUrl = RemoteSettings.GetString(RemoteConfigConstant.key_icon_url_android, "default0,default1");
        AvailableToShow = RemoteSettings.GetBool(RemoteConfigConstant.key_show_bool_android, true);
        if (AvailableToShow == true)
        {
            if (!string.IsNullOrEmpty(storeUrlAndroid))
            {
                string[] links = storeUrlAndroid.Split(',');
                List<string> notInstalledList = new List<string>(links.Length);
                List<int> positionList = new List<int>(links.Length);
                for (int i = 0; i < links.Length; i++)
                {
                    if (!IsAppInstalled(links[i]))
                    {
                        notInstalledList.Add(links[i]);
                        positionList.Add(i);
                    }
                }
                if (notInstalledList.Count > 0)
                {
                    int index = Random.Range(0, notInstalledList.Count);
                    int default_index = positionList[index];
                    androidStoreUrl = notInstalledList[index];
                    string mainBannerUrl = string.Empty;
                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        links = imageUrl.Split(',');
                        // Example: three packages, position 2 picked, and the image list
                        // "default0,default1" has only two entries, so the first entry,
                        // "default0", is used.
                        if (default_index >= 0 && default_index < links.Length)
                        {
                            mainBannerUrl = links[default_index];
                        }
                        else
                        {
                            mainBannerUrl = links[0];
                        }
                    }
                    string iconUrl = string.Empty;
                    if (!string.IsNullOrEmpty(iconImageUrl))
                    {
                        links = iconImageUrl.Split(',');
                        if (default_index >= 0 && default_index < links.Length)
                        {
                            iconUrl = links[default_index];
                        }
                        else
                        {
                            iconUrl = links[0];
                        }
                    }
                    if (!string.IsNullOrEmpty(iconUrl))
                    {
                        SetSpriteIconImage(iconUrl);
                    }
                    if (!string.IsNullOrEmpty(mainBannerUrl))
                    {
                        SetSpriteMainImage(mainBannerUrl);
                    }
                }
                else
                {
                    AvailableToShow = false;
                    return;
                }
            }
            else
            {
                // Reached only when the remote store value is an empty string; then the built-in
                // list and sprites are used.
                RandomDefaultImage();
            }
            iconButton.gameObject.SetActive(true);
        }
        else
        {
            iconButton.gameObject.SetActive(false);
            // When the remote flag turns showing off, the icon hides and a popup that is already
            // open fades out.
            ClosePopup();
        }

    }

    public void GotoStoreIOS(string storeId)
    {
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + iosStoreUrl);
    }

    public void GotoStoreAndroid(string storeId)
    {
        // The market scheme opens the Play Store app on the package picked by CheckAndLoad or
        // RandomDefaultImage.
        Application.OpenURL("market://details?id=" + androidStoreUrl);
    }

    public void OnInstall()
    {
        GotoStoreAndroid(androidStoreUrl);
        // Records the click with the same package id that the store link used.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(CROSS_PROMO_INSTALL_CLICK_KEY, androidStoreUrl, 1);
    }

}
