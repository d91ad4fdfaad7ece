/*
 * Declares the contract for a payment object that holds an item, a JSON payload and a state, and
 * can validate, register and show a payment form, plus the PaymentState enum it reports.
 */
using System;
using dalbelix;
using dalbelix.data;
using dalbelix.data.payment;
using com.synelix.json;
using unityengine.extension;


namespace dalbelix.payment
{
    public interface PaymentCallback
    {
        PaymentState getState();
        PurchasableInfo getItem();
        JSONObject getPayload();
        double getTimeElapsed();
        void setStateListener(Action<PaymentCallback, PaymentState, PaymentState> onChangeState);
        bool preValidateItem();
        bool validateItem();
        bool registerNewPayment(PurchasableInfo item);
        bool showPaymentForm();
        void notify(PaymentState state, JSONObject payload);
    }

    public enum PaymentState
    {
        /// <summary>
        /// Only New is set, so the others count up from zero: Failed is 4 and Finished is 5.
        /// </summary>
        New = 0,
        Registering,
        Registered,
        Started,
        Failed,
        Finished
    }
}
