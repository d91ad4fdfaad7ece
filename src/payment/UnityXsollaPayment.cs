/*
 * Payment variant for the XSOLLA markets. It accepts any non-empty SKU and a payload carrying
 * tranId and xsollAToken, and its startPaymentForReal does nothing.
 */
using com.synelix.json;
using synelix;

namespace dalbelix.payment
{
    public class UnityXsollaPayment : AbstractPayment
    {
        public UnityXsollaPayment(PaymentListener listener) : base(listener)
        {
        }

        public override bool preValidateItem()
        {
            // Unlike the IAP variant, the SKU is not checked against a purchase list, but an empty
            // string is rejected.
            return this._item != null && !string.IsNullOrEmpty(this._item.skuName);
        }

        public override bool validateItem()
        {
            if (this._payload == null) return false;

            if (!this._payload.has("tranId")) return false;
            if (!this._payload.has("xsollAToken")) return false;
            return true;
        }

        protected override void startPaymentForReal(JSONObject payload)
        {
        }
    }
}
