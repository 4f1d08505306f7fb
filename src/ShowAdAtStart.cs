/*
 * Asks Chartboost to show a main-menu interstitial when the scene starts, and logs load failures
 * in debug builds. The failure handler is subscribed before the show call and removed in
 * OnDestroy, so the static event keeps no reference to a destroyed component.
 */
using UnityEngine;
using ChartboostSDK;

public class ShowAdAtStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += OnInterstitialFailed;

        ChartboostSDK.Chartboost.showInterstitial(CBLocation.MainMenu);
    }

    void OnInterstitialFailed(CBLocation location, CBImpressionError error)
    {
        if (Debug.isDebugBuild) { Debug.Log("Failed to cache interstitial for: " + location + " because: " + error); }
    }

    void OnDestroy()
    {
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= OnInterstitialFailed;
    }
}
