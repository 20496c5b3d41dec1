// Stand-in for the OneSignal push SDK (2.x API): StartInit(...).HandleNotificationOpened(...).EndInit()
// records the chain and logs it; no notification ever arrives.
using UnityEngine;

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption { InAppAlert = 1, Notification = 2 }

    public class UnityBuilder
    {
        public string appID;
        public NotificationOpened notificationOpenedDelegate;

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            notificationOpenedDelegate = inNotificationOpenedDelegate;
            return this;
        }

        public void EndInit()
        {
            InitializedAppId = appID;
            HasNotificationOpenedHandler = notificationOpenedDelegate != null;
            Debug.Log("OneSignal: initialized with app id " + appID);
        }
    }

    OneSignal() { }

    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
    public static string InitializedAppId { get; private set; }
    public static bool HasNotificationOpenedHandler { get; private set; }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null) =>
        new UnityBuilder { appID = appID };

    internal static void ResetState()
    {
        InitializedAppId = null;
        HasNotificationOpenedHandler = false;
        inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
    }
}

// What a notification the user opened carries (none arrives in the stand-in).
public class OSNotificationOpenedResult { }
