// Stand-in for the ad manager: no ad network is reachable here, so no ad is ever available and showing one reports false.
using System;

public enum eMyAdsTypes
{
    INTERSTITIAL,
    VIDEO,
    BANNER,
}

public class MyAdsManager
{
    private static MyAdsManager _instance;

    public static MyAdsManager Instance => _instance ??= new MyAdsManager();

    public bool IsAdsAvailable(eMyAdsTypes type)
    {
        return false;
    }

    public void ShowAd(eMyAdsTypes type, Action<bool> onFinished)
    {
        onFinished?.Invoke(false);
    }
}
