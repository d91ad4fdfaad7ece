using com.synelix.json;
using dalbelix.data.payment;

namespace dalbelix.payment
{
    /// <summary>
    /// One purchase: registerNewPayment checks the item and asks the server to register the payment
    /// (wrapper request 36). The server's answer comes back through notify: Registered with its
    /// registration (tranId and the market's data), which must pass validateItem, or Failed. Once
    /// Registered, showPaymentForm starts the store's side (startPaymentForReal), whose outcome is
    /// again reported through notify as Finished or Failed.
    /// </summary>
    public abstract class AbstractPayment : AbstractPaymentCallback
    {
        protected readonly PaymentListener _listener;
        protected PurchasableInfo _item;
        /// <summary>
        /// The server's registration answer, as the last notify carrying one gave it.
        /// </summary>
        protected JSONObject _payload;

        /// <summary>
        /// The item bought, under the name the form builders use.
        /// </summary>
        protected PurchasableInfo _data
        {
            get { return _item; }
        }

        protected AbstractPayment(PaymentListener listener)
        {
            _listener = listener;
        }

        public override PurchasableInfo getItem()
        {
            return _item;
        }

        public override JSONObject getPayload()
        {
            return _payload;
        }

        /// <summary>
        /// Only a New flow registers. An item that fails preValidateItem, or a request that can't be
        /// sent, fails the flow.
        /// </summary>
        public override bool registerNewPayment(PurchasableInfo item)
        {
            if (getState() != PaymentState.New)
                return false;
            _item = item;
            if (!preValidateItem())
            {
                notify(PaymentState.Failed, null);
                return false;
            }
            setState(PaymentState.Registering);
            if (PaymentHelper.webglPayment(item) < 1)
            {
                notify(PaymentState.Failed, null);
                return false;
            }
            return true;
        }

        public override bool showPaymentForm()
        {
            if (getState() != PaymentState.Registered)
                return false;
            setState(PaymentState.Started);
            startPaymentForReal(_payload);
            return true;
        }

        public override void notify(PaymentState state, JSONObject payload)
        {
            if (payload != null)
                _payload = payload;
            if (state == PaymentState.Registered && !validateItem())
                state = PaymentState.Failed;
            setState(state);
        }

        protected abstract void startPaymentForReal(JSONObject payload);
    }
}
