// Stand-in for the ad service: it shows no ad and logs each request.
using System;
using UnityEngine;

public class GlobalAdManager : CustomUnitySingletonPersistent<GlobalAdManager>
{
    public void showVideoAds(Action onWatched)
    {
        Debug.Log("Video ad");
        onWatched();
    }

    public void showInterstitialAds()
    {
        Debug.Log("Interstitial ad");
    }

    public void showInterstitialAds(int placement)
    {
        Debug.Log("Interstitial ad " + placement);
    }
}
