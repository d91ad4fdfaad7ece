/*
 * Supplies reconnect delays from a fixed table of growing intervals capped at 3000, and limits
 * attempts only once a non-negative maximum has been set.
 */
using dalbelix.communication.scclient;

namespace dalbelix.communication
{
    public class MyReconnectStrategy : ReconnectStrategy
    {
        private const int CUSTOM_TIMEOUT_MAX = 3000;
        private static readonly int _maxTimeout = CUSTOM_TIMEOUT_MAX;
        private static readonly int _maxAttempts;
        private static readonly int[] _timeouts = new int[] {
			96, 135, 191, 269, 379, 535, 756,
			1067, 1506, 2126, CUSTOM_TIMEOUT_MAX
		};

        private int attempt = 0;
        private int maxAttempts = -1;

        static MyReconnectStrategy()
        {
            _maxAttempts = _timeouts.Length;
        }

        /// <summary>
        /// attempt is incremented before indexing, so the first call after Reset returns
        /// _timeouts[1] = 135, not 96; once attempt reaches 11, the table length, every call
        /// returns 3000.
        /// </summary>
        public new int getReconnectInterval()
        {
            attempt++;

            if (attempt >= 0 && attempt < _maxAttempts)
            {
                return _timeouts[attempt];
            }

            return _maxTimeout;
        }

        public new bool canTryConnect()
        {
            // The default of -1 means retries are never refused.
            if (maxAttempts < 0)
            {
                return true;
            }

            return attempt < maxAttempts;
        }

        public new void setAttemptsMade(int count)
        {
            attempt = count;
        }

        public new void Reset()
        {
            attempt = 0;
        }

        public new ReconnectStrategy setMaxAttempts(int attempts)
        {
            maxAttempts = attempts;
            return this;
        }
    }
}
