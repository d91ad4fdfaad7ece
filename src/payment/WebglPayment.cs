/*
 * Browser-side payment that turns the validated payload and the item data into a JSON parameter
 * string shaped for GameState.marketType, then passes it to PaymentListener.ShowPaymentForm. Each
 * supported branch first leaves fullscreen. Unsupported market types fail the payment at once.
 * validateItem guarantees tranId and a data object, plus xsollAToken for the XSOLLA markets, and
 * startPaymentForReal reads those keys directly.
 */
using com.synelix.json;

namespace dalbelix.payment
{
    public class WebglPayment : AbstractPayment
    {
        public WebglPayment(PaymentListener listener) : base(listener){
        }

        protected override void startPaymentForReal(JSONObject payload)
        {
            JSONObject param1 = new JSONObject();
            // The display name is the localized text when a localization key equal to
            // marketSkuName exists; otherwise it is the raw marketSkuName.
            string marketSkuName = _data.marketSkuName;
            if (Localization.Exists(marketSkuName))
                marketSkuName = Localization.Get(marketSkuName);

            switch (dalbelix.data.GameState.marketType)
            {
                default:
                    notify(PaymentState.Failed, null);
                    break;
                case dalbelix.data.GameState.ODNOKLASSNIKI:
                    //http://apps.odnoklassniki.ru/apps/odnoklassniki/dev/odkl_framework/xwiki/payment_api
                    //https://apiok.ru/dev/payment-api-applications

                    if (UnityEngine.Screen.fullScreen)
                        UnityEngine.Screen.fullScreen = false;

                    // Order details are serialized into a nested JSON object. Fields a to f then
                    // carry the display name, a fixed title, the SKU, the current price, this
                    // nested object as a string, and a fixed tag.
                    JSONObject mjson = new JSONObject();
                    mjson.putString("skuName", _data.skuName);
                    mjson.putString("marketSkuName", marketSkuName);
                    mjson.putInt("itemCount", _data.itemCount);
                    mjson.putString("marketPriceAsString", _data.marketPriceAsString);
                    mjson.putFloat("uePrice", _data.uePrice);
                    mjson.putFloat("curPrice", _data.curPrice);
                    mjson.putFloat("tranId", _payload.getFloat("tranId"));
                    mjson.putInt("globalId", dalbelix.data.GameState.globalId);

                    param1.putString("a", marketSkuName);
                    param1.putString("b", "Odnoklassniki payment");
                    param1.putString("c", _data.skuName);
                    param1.putFloat("d", _data.curPrice);
                    param1.putString("e", mjson.ToString());
                    param1.putString("f", "ok");

                    _listener.ShowPaymentForm(param1.ToString());
                    break;
                case dalbelix.data.GameState.VKONTAKTE:
                    if (UnityEngine.Screen.fullScreen)
                        UnityEngine.Screen.fullScreen = false;

                    param1.putFloat("tranId", _payload.getLong("tranId"));
                    _listener.ShowPaymentForm(param1.ToString());
                    break;
                case dalbelix.data.GameState.FACEBOOK:
                    if (UnityEngine.Screen.fullScreen)
                        UnityEngine.Screen.fullScreen = false;

                    // orderId is the tranId read back as a string, sent together with the display
                    // name and current price.
                    param1.putString("orderId", _payload.getString("tranId"));
                    param1.putString("name", marketSkuName);
                    param1.putFloat("price", _data.curPrice);
                    _listener.ShowPaymentForm(param1.ToString());
                    break;
                case dalbelix.data.GameState.IAPPSTORE:
                    if (UnityEngine.Screen.fullScreen)
                        UnityEngine.Screen.fullScreen = false;

                    // Same tranId handling as the VKONTAKTE branch, plus the SKU.
                    param1.putFloat("tranId", _payload.getLong("tranId"));
                    param1.putString("skuName", _data.skuName);
                    _listener.ShowPaymentForm(param1.ToString());
                    break;
                case dalbelix.data.GameState.XSOLLA:
                case dalbelix.data.GameState.XSOLLA_FB:
                case dalbelix.data.GameState.XSOLLA_OK:
                    if (UnityEngine.Screen.fullScreen)
                        UnityEngine.Screen.fullScreen = false;
                    // The XSOLLA branches send only the token that validateItem checked.
                    param1.putString("token", _payload.getString("xsollAToken"));
                    _listener.ShowPaymentForm(param1.ToString());
                    break;
            }
        }

        /// <summary>
        /// Only requires a non-null SKU; an empty string passes here.
        /// </summary>
        public override bool preValidateItem()
        {
            return _item != null && (null != _item.skuName);
        }

        /// <summary>
        /// The payload must hold tranId and a non-null data object. For the three XSOLLA market
        /// types it must also hold xsollAToken; every other type passes at that point.
        /// </summary>
        public override bool validateItem()
        {
            if (_payload == null) return false;
            if (!_payload.has("tranId")) return false;
            if (!_payload.has("data")) return false;
            if (_payload.getJSONObject("data") == null) return false;
            switch (dalbelix.data.GameState.marketType)
            {
                default: return true;
                case dalbelix.data.GameState.XSOLLA:
                case dalbelix.data.GameState.XSOLLA_FB:
                case dalbelix.data.GameState.XSOLLA_OK:
                    return _payload.has("xsollAToken");
            }
        }
    }
}
