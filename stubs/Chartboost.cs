// Stand-in for the Chartboost ad SDK. No ad service is reached: there is no ad to show here, so
// showInterstitial raises didFailToLoadInterstitial for that location.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        private readonly string name;

        private CBLocation(string name) { this.name = name; }

        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

        public override string ToString() { return name; }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static void showInterstitial(CBLocation location)
        {
            if (didFailToLoadInterstitial != null)
                didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
        }
    }
}
