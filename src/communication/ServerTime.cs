/*
 * Hands out one ServerTimeSync per server id from a static cache, creating each on first request,
 * so every ServerTime instance shares the same syncs. getUtcNow reads a server's synced timestamp,
 * or the shared UtcNow when no server id is given.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.communication
{
    public class ServerTime
    {
        const double TimeBase = 1500000000.0;
        const double SyncTimeout = 5.0;

        public const int SyncAttempts = 5;

        private Dictionary<int, ServerTimeSync> syncSpending = new Dictionary<int, ServerTimeSync>();

        public int nextRequestId = 0;

        private static Dictionary<int, ServerTimeSync> serverTime = new Dictionary<int, ServerTimeSync>();

        public ServerTime()
        { }

        /// <summary>
        /// Repeated calls with the same id return the same object.
        /// </summary>
        public static ServerTimeSync get(int serverId)
        {
            if (! serverTime.ContainsKey(serverId))
            {
                serverTime.Add(serverId, new ServerTimeSync(serverId));
            }

            return serverTime[serverId];
        }
        
        public double getUtcNow(int serverId)
        {
            // Ids of zero or below skip the per-server sync and use ServerTimeSync.UtcNow
            // directly.
            return (serverId > 0) ? get(serverId).getUnixTimestamp() : UtcNow;
        }

        public static double UtcNow
        {
            get
            {
                return ServerTimeSync.UtcNow;
            }
        }
    }
}
