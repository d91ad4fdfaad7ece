/*
 * Payment variant for the GOOGLE, UNITY and ONESTORE partner types. validateItem checks the server
 * payload and caches its nested data object, and startPaymentForReal later reads the SKU from that
 * cache to start the purchase through the IAP manager, so validateItem must have run first.
 */
using com.synelix.json;
using synelix;
using System;
using dalbelix.data.payment;

namespace dalbelix.payment
{
    class UnityIAPPayment : AbstractPayment
    {
        /// <summary>
        /// Nested "data" object cached by validateItem for use in startPaymentForReal; null until
        /// validation reaches that step.
        /// </summary>
        JSONObject data;

        public UnityIAPPayment(PaymentListener listener): base(listener){
            
        }

        public override bool preValidateItem()
        {
            // Requires a SKU that is a key in PaymentHelper.PurchaseDictionary, not just a
            // non-null one.
            return this._item != null && this._item.skuName != null && PaymentHelper.PurchaseDictionary.ContainsKey(_item.skuName);
        }

        public override bool validateItem()
        {
            if (_payload == null) return false;
            if (!_payload.has("tranId")) return false;
            if (!_payload.has("partnerType")) return false;
            if (!_payload.has("data")) return false;
            data = _payload.getJSONObject("data");
            if (data == null) return false;
            if (!data.has("skuName")) return false;

            int partnerType = _payload.getInt("partnerType");
            // The payload must also name one of the three store partner types; any other partner
            // type fails validation even when every key is present.
            return (partnerType == dalbelix.data.GameState.GOOGLE || partnerType == dalbelix.data.GameState.UNITY || partnerType == dalbelix.data.GameState.ONESTORE);
        }

        protected override void startPaymentForReal(JSONObject jso)
        {
            bool ok = false;
            try
            {
                // The transaction id is read as an int and passed as text. Any exception,
                // including a missing key or a null data field, is logged and turned into a Failed
                // notification; success only means the request was handed to the manager.
                synelix.MyIAPManager.instance().initiatePurchase(data.getString("skuName"), jso.getInt("tranId").ToString());
                ok = true;
            }
            catch (Exception ex)
            {
                synelix.Log.e(string.Format("UnityIAPPayment.startPaymentForReal. Error: {0}", ex.Message));
            }

            if (!ok) notify(PaymentState.Failed, null);
        }
    }
}
