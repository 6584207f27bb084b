// Stand-in for the ads SDK wrapper: an ad service that is not rebuilt; it only prints what would be shown.
using System;

public static class MyAdvertisementManager
{
    public static void OnShowBannerAds(bool show = true)
    {
        Console.WriteLine(show ? "[ads] banner shown" : "[ads] banner hidden");
    }

    public static void OnHideBannerAds()
    {
        Console.WriteLine("[ads] banner hidden");
    }

    public static void OnShowInnerAds(int type)
    {
        Console.WriteLine("[ads] interstitial " + type);
    }
}

public class adController
{
    public static adController current = new adController();
    public static adController _Instance = current;

    public void showAd()
    {
        Console.WriteLine("[ads] interstitial shown");
    }

    public void ShowVideoAd(Action<bool> onFinished)
    {
        Console.WriteLine("[ads] rewarded video watched to the end");
        onFinished(true);
    }
}
