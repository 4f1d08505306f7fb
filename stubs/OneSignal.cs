// Stand-in for the OneSignal push SDK. No push service is reached: EndInit logs the app id it was
// given.
using UnityEngine;

public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        FATAL,
        ERROR,
        WARN,
        INFO,
        DEBUG,
        VERBOSE
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber)
    {
        return new UnityBuilder { appID = appID };
    }

    public class UnityBuilder
    {
        internal string appID;

        public void EndInit()
        {
            Debug.Log("OneSignal started for app " + appID);
        }
    }
}
