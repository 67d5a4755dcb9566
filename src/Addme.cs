/*
 * Keeps one static instance that wraps the AndroidAdMobController singleton for interstitial and
 * rewarded video ads. Awake registers the instance and hooks scene loads, so each newly loaded
 * scene requests a fresh interstitial; Start initialises the controller before its first load
 * request. The rewarded video loaded and closed events flip IsRewardedVideoAdReady, and closing a
 * video pays 5000 gold through GameManager, then requests the next video. OnDestroy removes the
 * scene and ad handlers it added.
 */
using DG.Tweening;
using SA.Common.Pattern;
using UnityEngine;

public class Addme : MonoBehaviour
{
	public bool IsRewardedVideoAdReady;

	private string admob_id = "YOUR_ADMOB_AD_UNIT_ID";

	private string admobVideo = string.Empty;

	public static Addme me
	{
		get;
		private set;
	}

	private void Awake()
	{
		Addme.me = this;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += this.OnLevelChange;
	}

	public void OnLevelChange(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		UnityEngine.Debug.Log("Addme OnLevelChange");
		this.Load_Add();
	}

	private void Start()
	{
		this.Initialize_Addmob();
		this.Load_Add();
	}


	public void Initialize_Addmob()
	{
		Singleton<AndroidAdMobController>.Instance.Init(this.admob_id);
		// The interstitial unit id is set only once Init reports the controller ready; Load_Add
		// applies the same IsInited check before requesting an ad.
		if (Singleton<AndroidAdMobController>.Instance.IsInited)
		{
			Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(this.admob_id);
		}else{Debug.Log(" Admob IsInited == false"); }
        if(admobVideo == string.Empty)
        { 
			Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(admobVideo);
	        Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
	        Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;            
            Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
        }

		
	}


	private void OnDestroy()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= this.OnLevelChange;
		// Removing the handlers stops the controller singleton from calling into this component
		// after it is destroyed.
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
	}

	public void Initialize_Chartboost()
	{
	}

	public void Initialize_UnityAdds()
	{
	}

	/// <summary>
	/// Closing the video is treated as earning the reward. The next video is requested at once, so
	/// HandleOnRewardedVideoLoaded can set the ready flag again.
	/// </summary>
	private void HandleOnRewardedVideoAdClosed()
	{
        IsRewardedVideoAdReady = false ; 
		GameManager.me.gold_bonus = 5000;
		GameManager.me.Give_money();
		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
	}

	private void HandleOnRewardedVideoLoaded()
	{
		IsRewardedVideoAdReady = true;
	}

	public void ShowRewardVideo()
	{
		Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
	}

	public void Load_Add()
	{
		if (Singleton<AndroidAdMobController>.Instance.IsInited)
		{
			Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
		}
		else
		{
			Debug.Log("Addme _ Addmob Is inited false");
		}
	}

	public void Show_Add()
	{
		Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
	}
	
	private void Update()
	{
	}
}
