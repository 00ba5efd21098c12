// Stand-in for the ad services (banner, AdMob and Heyzap interstitials, video ads), which are not
// rebuilt: each call prints one [ads] line and shows nothing.
using System;
using UnityEngine;

public static class AdsManager
{
	public static void ShowBanner() => Console.WriteLine("[ads] banner shown");
	public static void HideBanner() => Console.WriteLine("[ads] banner hidden");
	public static void ShowAdmobInterstitial() => Console.WriteLine("[ads] AdMob interstitial");
	public static void ShowHeyzapInterstitial() => Console.WriteLine("[ads] Heyzap interstitial");
}

public class AdManager : MonoBehaviour
{
	public void ShowAd(string zone) => Console.WriteLine($"[ads] video ad (zone '{zone}')");
}
