/*
 * Test hooks that show an interstitial ad and a rewarded video through AdsManagerController,
 * logging whether each succeeded or failed. A third hook opens a native Android message dialog,
 * and its confirm callback writes a random number into a UI text so each press can be seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Pine.Unity;
using System;

public class TestAds : MonoBehaviour
{
    #region MyRegion

    public Text ShowMessageDialogText;

    public static TestAds Intance;

    private void Awake()
    {
        Intance = this;
    }

    #endregion

    public void ShowInterstitial()
    {
        AdsManagerController.Instance.ShowAdsPopup(() =>
        {
            Debug.Log("<>===### Interstitial Complete");
        }, () =>
        {
            Debug.Log("<>===### Interstitial Failed");
        });
    }

    public void ShowRewardVideo()
    {
        // The reward amount and the watched flag are ignored; the callback only logs.
        AdsManagerController.Instance.ShowRewardVideoAds((rewardAmount, isWatchedRewardVideo) =>
        {
            Debug.Log("<>==### ON VALIDATED REWARD");
        }, () =>
        {
            Debug.Log("<>==### ON REWARD VIDEO FAILED");
        });
    }

    public void OnMessageDialogTouch()
    {
        Debug.Log("<>==### SHOW NATIVE DIALOG: ");
        NativeAndroidDialogController.ShowNativeAndroidMessageDialog(
            "TEST TITLE", 
            "This content belong to FBI, you will be force if publish and produce without any permission. All info contact, please Call in 555-0100." +
            " \nWe are angel of love and fun." +
            " \nWorld Premier.",
            delegate ()
            {
                // Random.value lies in [0, 1], so each dialog press shows a different number.
                ShowMessageDialogText.text = UnityEngine.Random.value.ToString();
            }
        );
    }
}
