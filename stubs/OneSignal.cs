// Stand-in for the OneSignal push-notification plug-in: only the two nested types that the game's
// OneSignalPlatform interface names, OneSignal.LOG_LEVEL and OneSignal.NotificationReceived. Nothing
// calls into OneSignal, so neither carries any member or parameter.
public class OneSignal
{
    public enum LOG_LEVEL
    {
    }

    public delegate void NotificationReceived();
}
