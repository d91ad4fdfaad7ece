using synelix;

namespace dalbelix.communication
{
    /// <summary>
    /// Analytics events: each tracked event, loading phase and retention report is written to the
    /// log under the tag "TrackingHelper". InitTracking starts the session's tracking; the retention
    /// state is reported once per session.
    /// </summary>
    public class TrackingHelper
    {
        private const string TAG = "TrackingHelper";
        private static TrackingHelper _instance = null;

        /// <summary>
        /// True until this session's retention state has been reported.
        /// </summary>
        public bool needGetCurrentState = true;

        public static bool IsInitialized()
        {
            return _instance != null;
        }

        public static void InitTracking()
        {
            if (_instance != null)
                return;
            _instance = new TrackingHelper();
            Log.i(TAG, "tracking started");
        }

        public static TrackingHelper getInstance()
        {
            return _instance;
        }

        public static void getRetentionRateTrackingState(int day)
        {
            Log.i(TAG, string.Format("retention day {0}", day));
            if (_instance != null)
                _instance.needGetCurrentState = false;
        }

        public static void sendWebGLLoadingStatistics(int phase)
        {
            Log.i(TAG, string.Format("loading phase {0}", phase));
        }

        public static void trackEvent(int eventId, string param1 = null, string param2 = null)
        {
            Log.i(TAG, string.Format("event {0} {1} {2}", eventId, param1, param2).TrimEnd());
        }
    }
}
