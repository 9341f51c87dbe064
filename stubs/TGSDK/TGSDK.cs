// Stand-in for the Together ad SDK (not the SDK's code): Initialize and PreloadAd make an ad ready;
// ShowAd "plays" it and, on a later frame, calls back show success, then close with the reward.
using System;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        private static string s_AppId;
        private static bool s_Ready;
        private static string s_Playing;
        private static GameObject s_Callback;

        public static void Initialize(string appId)
        {
            s_AppId = appId;
            if (!s_Callback)
            {
                s_Callback = new GameObject("TGSDKCallback");
                s_Callback.AddComponent<TGSDKCallback>();
                UnityEngine.Object.DontDestroyOnLoad(s_Callback);
            }
        }

        public static void PreloadAd()
        {
            if (s_AppId == null || !s_Callback)
            {
                PreloadAdFailedCallback?.Invoke("TGSDK is not initialized");
                return;
            }
            s_Ready = true;
            PreloadAdSuccessCallback?.Invoke("");
            AwardVideoLoadedCallback?.Invoke("");
        }

        public static bool CouldShowAd(string sceneId) => s_Ready && s_Playing == null && s_Callback;

        public static void ShowAd(string sceneId)
        {
            if (!CouldShowAd(sceneId))
            {
                AdShowFailedCallback?.Invoke(sceneId, "", "no ad ready");
                return;
            }
            s_Playing = sceneId;
        }

        /// <summary>Delivers the callbacks of the ad being played, one frame after ShowAd.</summary>
        private class TGSDKCallback : MonoBehaviour
        {
            private void Update()
            {
                if (s_Playing == null) return;
                string sceneId = s_Playing;
                s_Playing = null;
                Debug.Log("TGSDK: ad " + sceneId + " played");
                AdShowSuccessCallback?.Invoke(sceneId, "");
                AdCloseCallback?.Invoke(sceneId, "", true);
            }
        }
    }
}
