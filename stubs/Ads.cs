// Plain stand-in for the ad networks: no ad is shown; each call writes one line naming the ad.
using System;

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Empty here, unlike the Unity Ads Advertisement class, which has members such as Initialize
	/// and Show.
	/// </summary>
	static class Advertisement { }
}

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	static void Show(string ad) => Console.WriteLine("ad: " + ad);
	public void aqiblargepanel() => Show(nameof(aqiblargepanel));
	public void aqiblargepanelup() => Show(nameof(aqiblargepanelup));
	public void daqiblargepanel() => Show(nameof(daqiblargepanel));
	public void aqibmediumri8middle() => Show(nameof(aqibmediumri8middle));
	public void daqibmediumri8middle() => Show(nameof(daqibmediumri8middle));
	public void farmaishi() => Show(nameof(farmaishi));
	public void showAdmobInterstitial() => Show(nameof(showAdmobInterstitial));
	public void ShowStartApp() => Show(nameof(ShowStartApp));
	public void ShowUnityHeyzappStartapp() => Show(nameof(ShowUnityHeyzappStartapp));
	public void ShowHeyzappUnityAdmob() => Show(nameof(ShowHeyzappUnityAdmob));
	public void ShowUnityAdmobStartApp() => Show(nameof(ShowUnityAdmobStartApp));
	public void ShowHeyzappUnityApplovin() => Show(nameof(ShowHeyzappUnityApplovin));
}
