using UnityEngine;
using System.Collections.Generic;
using synelix.subscription;
using System.Collections;

namespace dalbelix.data {
    public class DALBELIXSender : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(SendMessages()); 
        }

        /// <summary>
        /// Every 0.1 s the queued signals are copied out and the queue is cleared, then each signal
        /// is sent by method name through SendMessage. Signals published by a handler during the
        /// loop are sent on the next pass.
        /// </summary>
        IEnumerator SendMessages()
        {

            while (true)
            {
                yield return new WaitForSeconds(0.1f);

                List<KeyValuePair<Component, HashSet<string>>> pending = new List<KeyValuePair<Component, HashSet<string>>>(DALBELIXPublisher.instance.PublishMessages);
                DALBELIXPublisher.instance.PublishMessages.Clear();
                foreach (KeyValuePair<Component, HashSet<string>> kvp in pending)
                {
                    if (kvp.Key == null)
                        continue;
                    foreach (string msg in kvp.Value)
                    {
                        kvp.Key.SendMessage(msg);
                    }
                }
            }

        }

    }
}
