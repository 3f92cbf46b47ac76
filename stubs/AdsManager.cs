// Stand-in for the ad networks and the analytics service that the game calls: each call only logs
// what it would do. No ad is shown and nothing is sent.
using UnityEngine;

public class AdsManager
{
	static AdsManager _instance;

	public static AdsManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AdsManager();
			}
			return _instance;
		}
	}

	public void LogCustomEvent(string eventName)
	{
		Debug.Log("Analytics event: " + eventName);
	}

	public void LogCustomEvent(string eventName, float value)
	{
		Debug.Log("Analytics event: " + eventName + " " + value);
	}

	public void ShowChartboostInterstitial()
	{
		Debug.Log("Ad: Chartboost interstitial");
	}

	public void ShowAdmobInterstitial()
	{
		Debug.Log("Ad: AdMob interstitial");
	}
}
