/*
 * Base class for one-shot server requests. Each subclass constructor registers the instance with
 * ActionCollection, and a static create method sends the request through queRequestAsync. The
 * result arrives later through processEventFinished or processEventFailed. Both unregister the
 * action before calling the subclass's eventFinish or eventFailed. onPostExecuted reads the
 * event_id from a reply, and a negative id given to the send callback also takes the failure path
 * with code -2. errorCode keeps the last failure code for subclasses to inspect.
 */
using System;
using dalbelix.communication.action;
using com.synelix.json;
using synelix;

namespace dalbelix.communication.action
{
    public abstract class AbstractAction : PostWorkerEventInterface, EventProcessingInterface
    {
        /// <summary>
        /// Set from ActionCollection.register in the constructor; every create method checks it
        /// before sending.
        /// </summary>
        internal bool registered = false;
        readonly int wrapperId = 0;
        /// <summary>
        /// Stays -3 until processEventFailed stores a code; subclasses read it in eventFailed
        /// through getErrorCode.
        /// </summary>
        private int errorCode = -3;
        /// <summary>
        /// Stays -1 until a create method stores the value returned by queRequestAsync; subclasses
        /// treat anything below 1 as not sent.
        /// </summary>
        private int requestKey = -1;
        public int eventId = 0;

        public abstract void eventFinish();

        public abstract void eventFailed();

        public AbstractAction(int wrapperId)
        {
            this.wrapperId = wrapperId;
            registered = ActionCollection.register(this);
        }

        public int getWrapperId()
        {
            return wrapperId;
        }

        protected int getErrorCode()
        {
            return errorCode;
        }

        public int RequestKey
        {
            get
            {
                return requestKey;
            }
            set
            {
                requestKey = value;
            }
        }

        public bool setEventId(int gotEventId)
        {
            eventId = gotEventId;
            // Reports whether the stored id is valid, so 0 or a negative id is still stored but
            // gives false.
            return hasEventId();
        }

        public int getEventId()
        {
            return eventId;
        }

        public bool hasEventId()
        {
            return eventId > 0;
        }

        public virtual void eventTimeouted()
        {
            Log.d("AbstractAction", "timeouted request");
        }

        public void processEventFinished()
        {
            // Unregisters first, so the action leaves the collection even if eventFinish throws;
            // any exception is logged and swallowed.
            try
            {
                ActionCollection.unregister(this);
                eventFinish();
            }
            catch (Exception ex)
            {
                Log.e("AbstractAction", Log.GetType(this) + " processEventFinished()", ex);
            }
        }

        public void processEventFailed(int errorCode = -2)
        {
            try
            {
                // Stored before eventFailed runs so that overrides can branch on it through
                // getErrorCode.
                this.errorCode = errorCode;
                ActionCollection.unregister(this);
                eventFailed();
            }
            catch (Exception ex)
            {
                Log.e("AbstractAction", Log.GetType(this) + " processEventFailed()", ex);
            }
        }

        public int WrapperId
        {
            get
            {
                return wrapperId;
            }
        }

        public int onPostExecuted(JSONObject jso)
        {
            // A null reply or one without event_id fails the action with -2 and returns 0.
            if (jso == null || !jso.has("event_id"))
            {
                Log.w("AbstractAction", Log.GetType(this) + " no event_id in jso: " + (jso != null ? jso.ToString() : "null"));
                processEventFailed(-2);
                return 0;
            }
            try
            {
                Log.d("AbstractAction", Log.GetType(this) + " got event_id " + jso.getLong("event_id") + " in jso: " + (jso != null ? jso.ToString() : "null"));
                // An event_id that is present but unparsable is logged and yields 0 without
                // calling the failure path.
                return jso.getInt("event_id");
            }
            catch (JSONException ex)
            {
                Log.e("AbstractAction", Log.GetType(this) + " onPostExecuted(JSONObject jso)", (Exception)ex);
                return 0;
            }
        }

        public int queRequestAsync(int wrapperId, string param1 = null, string param2 = null, string param3 = null, string param4 = null, string param5 = null)
        {
            // With no session wrapper id yet, returns -1 without sending, so the key check in
            // create fails the action.
            if (MyConn.instance().sessionToken.wrapperId < 1)
            {
                return -1;
            }
            Action<int> callbackAction = new Action<int>(requestId =>
            {
                // The first test is implied by the second: any negative id fails with -2, while 0
                // and positive ids do nothing here.
                if (requestId != 0 && requestId < 0)
                {
                    processEventFailed(-2);
                }
            });

            // Whatever SendWrapperRequest returns becomes the caller's RequestKey.
            return MyConn.SendWrapperRequest(callbackAction, wrapperId, param1, param2, param3, param4, param5);
        }
    }
}
