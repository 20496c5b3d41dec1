/*
 * Initialises the OneSignal push SDK at Start with an open handler, and has notifications that
 * arrive while the app is in focus shown as system notifications.
 */
using UnityEngine;

public class OneSignalHelper : MonoBehaviour
{
    private static OneSignal.NotificationOpened eh;
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null)
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }


    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
