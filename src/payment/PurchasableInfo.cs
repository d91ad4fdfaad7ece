using com.synelix.json;

namespace dalbelix.payment
{
    /// <summary>
    /// What a bank button buys: the app SKU (articul), the store's SKU for it, how many crystals it
    /// gives, the store's price text and the price in UE and in the current currency. ToString gives
    /// the JSON the payment registration sends to the server.
    /// </summary>
    public class PurchasableInfo
    {
        public readonly string skuName;
        public readonly string marketSkuName;
        public readonly int itemCount;
        public readonly string marketPriceAsString;
        public readonly float uePrice;
        public readonly float curPrice;

        public PurchasableInfo(string skuName, string marketSkuName, int itemCount, string marketPriceAsString, float uePrice, float curPrice)
        {
            this.skuName = skuName;
            this.marketSkuName = marketSkuName;
            this.itemCount = itemCount;
            this.marketPriceAsString = marketPriceAsString;
            this.uePrice = uePrice;
            this.curPrice = curPrice;
        }

        public override string ToString()
        {
            JSONObject jso = new JSONObject();
            jso.putString("skuName", skuName);
            jso.putString("marketSkuName", marketSkuName);
            jso.putInt("itemCount", itemCount);
            jso.putString("marketPriceAsString", marketPriceAsString);
            jso.putFloat("uePrice", uePrice);
            jso.putFloat("curPrice", curPrice);
            return jso.ToString();
        }
    }
}
