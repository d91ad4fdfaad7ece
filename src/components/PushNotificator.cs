using synelix;

namespace dalbelix.components
{
    /// <summary>
    /// Registers the device for push notifications through the platform (synelix.ExternalInterface
    /// "RegisterPush"), which answers code 0 with the device's push token. A registration already
    /// asked for is not asked again until its answer has come.
    /// </summary>
    public static class PushNotificator
    {
        private static bool registering = false;
        private static string pushToken = null;

        public static bool isRegistered()
        {
            return pushToken != null;
        }

        public static void register()
        {
            if (registering || pushToken != null)
                return;
            registering = true;
            ExternalInterface.Call("RegisterPush", null, onRegistered, true);
        }

        private static void onRegistered(int code, string token)
        {
            registering = false;
            if (code != 0)
            {
                Log.w("PushNotificator", string.Format("push registration failed (code {0})", code));
                return;
            }
            pushToken = token ?? string.Empty;
            Log.i("PushNotificator", "registered for push notifications");
        }
    }
}
