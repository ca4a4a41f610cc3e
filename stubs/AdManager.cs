// Stand-in for the ad service wrapper (interstitials, banner, more apps): writes a line per call.
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
    public void ShowInterstitial()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public void ShowBanner()
    {
        Debug.Log("Ads: banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("Ads: banner hidden");
    }

    public void ShowMoreApps()
    {
        Debug.Log("Ads: more apps shown");
    }
}
