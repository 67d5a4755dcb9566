// Stand-in for the mobile ad plugin's Singleton<T> and AndroidAdMobController (an ad service: shows nothing).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if ((Object)instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                    if ((Object)instance == null)
                    {
                        instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
                        Object.DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }
    }
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    bool interstitialLoaded, rewardedLoaded;

    public event Action OnRewardedVideoLoaded;
    public event Action OnRewardedVideoAdClosed;

    public bool IsInited { get; private set; }

    public void Init(string ad_unit_id) { IsInited = true; }

    public void SetInterstisialsUnitID(string ad_unit_id) { }

    public void SetRewardedVideoAdUnitID(string id) { }

    public void LoadInterstitialAd() { interstitialLoaded = true; }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("AdMob stand-in: interstitial shown");
    }

    public void LoadRewardedVideo()
    {
        rewardedLoaded = true;
        if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
    }

    public void ShowRewardedVideo()
    {
        if (!rewardedLoaded) return;
        rewardedLoaded = false;
        // Here the rewarded video ends at once and only raises the closed event, where the AdMob
        // plugin first shows an ad.
        if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
    }
}
