// Stand-in for the ad manager: no ad network is reachable here, so no ad is ever available.
public enum eMyAdsTypes
{
    VIDEO,
}

public class MyAdsManager
{
    private static MyAdsManager _instance;

    public static MyAdsManager Instance => _instance ??= new MyAdsManager();

    public bool IsAdsAvailable(eMyAdsTypes type)
    {
        return false;
    }
}
