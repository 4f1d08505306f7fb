/*
 * Initializes the OneSignal push notification service when the object starts.
 */
using UnityEngine;

public class PushNotifications : MonoBehaviour
{
    void Start()
    {
        OneSignal
        .StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER")
        .EndInit();
    }
}
