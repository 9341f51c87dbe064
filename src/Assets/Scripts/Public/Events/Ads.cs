/*
 * Routes an ad request by AdsType. For the one handled case it shows a TGSDK ad when one is ready
 * and runs the caller's action after the ad closes. Otherwise it shows a confirm-type Dialog
 * asking the player to retry. Any other AdsType value does nothing.
 */
using Assets.Script.Public.Controller.Model;
using System;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ads
{
    public void _PlayAds(AdsType at, Action action)
    {
        switch (at)
        {
            case AdsType.激励广告:
                RewardedAd(action);
                break;
            default:
                break;
        }   
    }
    void RewardedAd(Action action)
    {
        Dialog d = new Dialog();

        if (TGSDK.CouldShowAd("YOUR_AD_SCENE_ID"))
        {
            TGSDK.ShowAd("YOUR_AD_SCENE_ID");
            TGSDK.AdShowSuccessCallback = (s1, s2) =>
            {
            };
            TGSDK.AdShowFailedCallback = (s1, s2, s3) =>
            {
            };
            TGSDK.AdCloseCallback = (s1, s2, b) =>
            {
                // The caller's action runs on close, not on show success. Each assignment here
                // replaces whatever TGSDK callback was set before.
                action?.Invoke();
            };
            TGSDK.AdClickCallback = (s1, s2) =>
            {
            };

            // Returning here keeps the not-ready dialog below from showing once an ad is on
            // screen.
            return;
        }
        DialogDto dialogDto = new DialogDto();
        dialogDto.Text = "广告未准备好！请稍后重试";
        dialogDto.dialogType = DialogType.确认;
        d.Show(dialogDto);

    }
}
