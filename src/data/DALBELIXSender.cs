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
        /// Every 0.1 s each queued signal is sent by method name through SendMessage, then the
        /// queue is cleared. A handler that publishes during the loop changes the dictionary being
        /// enumerated, which throws.
        /// </summary>
        IEnumerator SendMessages()
        {

            while (true)
            {
                yield return new WaitForSeconds(0.1f);

                foreach (KeyValuePair<Component, HashSet<string>> kvp in DALBELIXPublisher.instance.PublishMessages)
                {
                    foreach (string msg in kvp.Value)
                    {
                        kvp.Key.SendMessage(msg);
                    }
                }
                DALBELIXPublisher.instance.PublishMessages.Clear();
            }

        }

    }
}
