/// <summary>
/// Notification permission states. NotDetermined is value 0, so it is the default.
/// </summary>
public enum OSNotificationPermission {
    NotDetermined,
    Authorized,
    Denied
}
