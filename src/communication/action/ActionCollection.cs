/*
 * Tracks in-flight server actions in static shared state and limits them per wrapper id. register
 * checks a per-id counter against a limit of one pending request, stamps the request time and
 * appends the action to activeActions. unregister lowers that counter and removes the action.
 * Times are seconds since the class was first used, read from one stopwatch; clear empties every
 * collection but leaves that clock running.
 */
using System.Collections.Generic;
using System.Diagnostics;
using synelix;

namespace dalbelix.communication.action
{
    public class ActionCollection
    {
        /// <summary>
        /// Seconds, counted from the last accepted request for a wrapper id, during which further
        /// requests are refused once the limit is reached.
        /// </summary>
        private const double BlockTimeout = 60.0;
        private static Stopwatch sw;
        protected internal static List<AbstractAction> activeActions;
        /// <summary>
        /// Among the members shown here, only clear touches this map.
        /// </summary>
        protected internal static Dictionary<int, ServerEventStatus> missingEvents;
        private static Dictionary<int, int> requestCounters;
        private static Dictionary<int, double> lastRequestTime;

        static ActionCollection()
        {
            sw = null;
            activeActions = new List<AbstractAction>();
            missingEvents = new Dictionary<int, ServerEventStatus>();
            requestCounters = new Dictionary<int, int>();
            lastRequestTime = new Dictionary<int, double>();
            sw = Stopwatch.StartNew();
        }

        /// <summary>
        /// Every wrapper id is limited to one pending request.
        /// </summary>
        private static int getMaxPendingRequestCount(int wrapperId) => 1;

        protected internal static int getActiveRequestsCountForWrapperId(int wrapperId) => requestCounters.ContainsKey(wrapperId) ? requestCounters[wrapperId] : 0;

        protected internal static bool register(AbstractAction action)
        {
            int wrapperId = action.WrapperId;
            int activeRequests = getActiveRequestsCountForWrapperId(wrapperId);
            // Converts milliseconds to seconds, so 1500 ms becomes 1.5 and compares directly with
            // BlockTimeout.
            double now = 0.001 * sw.ElapsedMilliseconds;
            if (activeRequests >= getMaxPendingRequestCount(wrapperId))
            {
                // Example: id 83 is accepted at 10 s. Another at 30 s is refused, since 10 + 60 >
                // 30. One at 75 s passes and is accepted without raising the counter, which stays
                // at 1.
                if (lastRequestTime.ContainsKey(wrapperId) && lastRequestTime[wrapperId] + BlockTimeout > now)
                {
                    Log.w(nameof(ActionCollection), "Cant register. Maximum of active requests reached for wrapperId: " + wrapperId);
                    return false;
                }
            }
            else
            {
                // Dictionary.Add throws on an existing key, so the old entry is removed before the
                // incremented count is stored.
                if (requestCounters.ContainsKey(wrapperId))
                    requestCounters.Remove(wrapperId);
                requestCounters.Add(wrapperId, activeRequests + 1);
            }
            // Only accepted registrations move the timestamp, so the 60 second window runs from
            // the last success.
            if (lastRequestTime.ContainsKey(wrapperId))
                lastRequestTime[wrapperId] = now;
            else
                lastRequestTime.Add(wrapperId, now);
            activeActions.Add(action);
            Log.d(nameof(ActionCollection), "Registered action for wrapperId: " + wrapperId);
            return true;
        }

        protected internal static bool unregister(AbstractAction action)
        {
            int wrapperId = action.WrapperId;
            if (!action.registered)
            {
                Log.d(nameof(ActionCollection), "This action is not registered. wrapperId: " + wrapperId);
                return false;
            }
            int numberOfPendingActions = getActiveRequestsCountForWrapperId(wrapperId);
            // If two actions of one id were accepted through the timeout path, the counter is 1,
            // so the second of them to unregister is refused here.
            if (numberOfPendingActions < 1 || !activeActions.Contains(action))
            {
                Log.w(nameof(ActionCollection), "cant UnRegister! numberOfPendingActions<1 || !activeActions.Contains(action) wrapperId: " + wrapperId);
                return false;
            }
            int counter = requestCounters.ContainsKey(wrapperId) ? requestCounters[wrapperId] : 0;
            if (requestCounters.ContainsKey(wrapperId))
                requestCounters.Remove(wrapperId);
            requestCounters.Add(wrapperId, counter - 1);
            activeActions.Remove(action);
            Log.d(nameof(ActionCollection), "UnRegistered action for wrapperId: " + wrapperId);
            return true;
        }

        protected internal static void clear()
        {
            activeActions.Clear();
            missingEvents.Clear();
            requestCounters.Clear();
            lastRequestTime.Clear();
        }
    }
}
