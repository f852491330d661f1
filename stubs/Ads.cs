// Stand-in for the AdMob and Unity Ads plug-ins: each call prints what it would show.
using System;

public class AdmobAd
{
    public enum BannerAdType { SmartBanner }
    public enum AdLayout { Top }

    static readonly AdmobAd instance = new AdmobAd();
    public static AdmobAd Instance() => instance;
    public void LoadBannerAd(BannerAdType type, AdLayout layout) => Console.WriteLine($"AdMob: {type} banner at {layout}");
    public void ShowInterstitialAd() => Console.WriteLine("AdMob: interstitial ad");
}

public static class AdsTest
{
    public static void ShowAlertAd() => Console.WriteLine("Unity Ads: alert ad");
    public static void InitializeUnityAds(bool testMode) => Console.WriteLine($"Unity Ads: initialized, test mode {testMode}");
}
