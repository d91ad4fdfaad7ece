using System;
using com.synelix.json;

namespace dalbelix.payment
{
    /// <summary>
    /// State side of a payment flow: the current PaymentState, the time since the flow began and the
    /// listener told of each change as (flow, new state, previous state). A flow that has Finished
    /// or Failed keeps that state; PaymentListener then builds a new flow for the next purchase.
    /// </summary>
    public abstract class AbstractPaymentCallback : PaymentCallback
    {
        private PaymentState _state = PaymentState.New;
        private DateTime _begun = DateTime.UtcNow;
        private Action<PaymentCallback, PaymentState, PaymentState> _onChangeState;

        public PaymentState getState()
        {
            return _state;
        }

        public double getTimeElapsed()
        {
            return (DateTime.UtcNow - _begun).TotalSeconds;
        }

        public void setStateListener(Action<PaymentCallback, PaymentState, PaymentState> onChangeState)
        {
            _onChangeState = onChangeState;
        }

        protected void setState(PaymentState state)
        {
            PaymentState previous = _state;
            if (previous == state || previous == PaymentState.Finished || previous == PaymentState.Failed)
                return;
            if (previous == PaymentState.New)
                _begun = DateTime.UtcNow;
            _state = state;
            if (_onChangeState != null)
                _onChangeState(this, state, previous);
        }

        public abstract PurchasableInfo getItem();
        public abstract JSONObject getPayload();
        public abstract bool preValidateItem();
        public abstract bool validateItem();
        public abstract bool registerNewPayment(PurchasableInfo item);
        public abstract bool showPaymentForm();
        public abstract void notify(PaymentState state, JSONObject payload);
    }
}
