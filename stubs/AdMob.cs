// Stand-in for the ad service: no ad is loaded or shown, the request is printed.
using UnityEngine;

public class AdMob : MonoBehaviour
{
	public static AdMob Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ShowInterstitialBanner()
	{
		System.Console.WriteLine("Ad: interstitial shown");
	}
}
