/*
 * Queues signals for each component instead of calling them right away; a lazily created shared
 * instance holds the queue. DALBELIXSender copies and clears that queue, then calls each queued
 * string as a method name through SendMessage, so the signal constants must match method names on
 * the receivers.
 */
using System.Collections.Generic;
using UnityEngine;
using synelix.subscription;

namespace dalbelix.data {
	/// <summary>
	/// Updates are not delivered at once. They queue per component, and the HashSet collapses
	/// repeats, so each signal reaches a component at most once per DALBELIXSender flush.
	/// </summary>
	public class DALBELIXPublisher : ComponentPublisher<Component> {
		public const string OnControlChanged = "OnControlChanged";
		public const string UpdateControl = "UpdateControl";
		public const string UpdateMail = "UpdateMail";
		public const string UpdateReports = "UpdateReports";
		public const string UpdateMessageCounters = "UpdateMessageCounters";

		public const string UpdateCity = "UpdateCity";
		
        /// <summary>
        /// Public because DALBELIXSender reads and clears it directly.
        /// </summary>
        public Dictionary<Component, HashSet<string>> PublishMessages = new Dictionary<Component, HashSet<string>>();

		private static DALBELIXPublisher _instance = null;
		/// <summary>
		/// Creates the instance on first access, with no locking.
		/// </summary>
		public static DALBELIXPublisher instance {
			get {
				if (_instance != null) {
					return _instance;
				} else {
					_instance = new DALBELIXPublisher();
					return _instance;
				}
			}
		}

		/// <summary>
		/// A signal that is not a string, or is empty, falls back to OnControlChanged.
		/// </summary>
		public override void PublishUpdate(Receiver<Component> receiver) {
			string message = receiver.signal is string && 
							!string.IsNullOrEmpty((string) receiver.signal) ? 
									(string)receiver.signal : 
									OnControlChanged;

            if (!PublishMessages.ContainsKey(receiver.component))
            {
                PublishMessages.Add(receiver.component, new HashSet<string>());
            }

            PublishMessages[receiver.component].Add(message);

		}

        /// <summary>
        /// Publishes only for a non-None table with recordKey above 0, so subscriptions made with
        /// the default id 0 are never reached through this overload.
        /// </summary>
        public void Publish(DALBELIXDataSources table, int recordKey = 0)
        {
            if (table != DALBELIXDataSources.None && recordKey > 0)
            {
                Publish(new synelix.subscription.Subscription((int)table, recordKey));
            }
		}
    }
}
