/*
 * Price source for the US web market: a static table maps app SKUs to a purchase code and a UE
 * price, and bank controls are linked to market SKUs through setAppSKUforControl. Display prices
 * come from the priceValue cache that updatePriceValue fills, and otherwise from the purchase code
 * followed by "USD". updateMarketPrice hands the callback only the assigned SKUs that have no
 * cached price yet.
 */
using System.Collections.Generic;
using UnityEngine;
using synelix;
using dalbelix.data.payment.markets;

namespace dalbelix.data.payment.markets
{
  public class MPwebUS : IMarketPrice
  {
    /// <summary>
    /// Market SKU to display price text; entries are overwritten by updatePriceValue.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> priceValue = new System.Collections.Generic.Dictionary<string, string>();
    /// <summary>
    /// Bank control number to market SKU; empty until setAppSKUforControl runs.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, string> activePrice = new System.Collections.Generic.Dictionary<int, string>();
    /// <summary>
    /// Shared by all instances; for these SKUs the purchase code is the price text, which
    /// getCurPrice parses.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, MPwebUS.SkuPosition> WebUSSKU = new System.Collections.Generic.Dictionary<string, MPwebUS.SkuPosition>();
    /// <summary>
    /// appSKUs is ignored, so controls have to be bound later one by one.
    /// </summary>
    public MPwebUS(System.Collections.Generic.Dictionary<int, string> appSKUs) 
    {
    }//MPwebUS

    public bool hasMarketSKUforAppSKU(string appSKUName)
    {
      if (appSKUName == null) 
      {
        return false;
      }//if
      return MPwebUS.WebUSSKU.ContainsKey(appSKUName);
    }//hasMarketSKUforAppSKU

    public string getMarketSKUbyAppSKU(string appSKUName)
    {
      return this.hasMarketSKUforAppSKU(appSKUName) ? MPwebUS.WebUSSKU[appSKUName].purchaseCode : null;
    }//getMarketSKUbyAppSKU

    /// <summary>
    /// Returns false for SKUs missing from the table and otherwise replaces any earlier binding for
    /// that control.
    /// </summary>
    public bool setAppSKUforControl(int controlNumber, string appSKUName)
    {
      if (!this.hasMarketSKUforAppSKU(appSKUName))
      {
        return false;
      }
      else
      {
        if (this.activePrice.ContainsKey(controlNumber)) 
        {
          this.activePrice.Remove(controlNumber);
        }//if
        this.activePrice.Add(controlNumber, this.getMarketSKUbyAppSKU(appSKUName));
        return true;
      }//if-else
    }//setAppSKUforControl

    public System.Collections.Generic.List<string> MarketSKUs
    {
      get
      {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        foreach (string current in this.activePrice.Values)
        {
          list.Add(current);
        }//foreach
        return list;
      }//get
    }//MarketSKUs

    /// <summary>
    /// Without a cached value, "pocket4083shall_w_us" shows "9.99 USD"; an unknown SKU gives null.
    /// </summary>
    public string getPrice(string appSKUName)
    {
      if (!this.hasMarketSKUforAppSKU(appSKUName))
      {
        return null;
      }//if
      string marketSKUbyAppSKU = this.getMarketSKUbyAppSKU(appSKUName);
      if (this.priceValue.ContainsKey(marketSKUbyAppSKU)) 
      {
        return this.priceValue[marketSKUbyAppSKU];
      }//if
      return string.Format("{0} USD", (object)marketSKUbyAppSKU);
    }//getPrice

    public float getUEPrice(string appSKUName)
    {
      return this.hasMarketSKUforAppSKU(appSKUName) ? MPwebUS.WebUSSKU[appSKUName].ueprice : 0.0f;
    }//getUEPrice

    /// <summary>
    /// Parses the purchase code: "pocket4082shall_w_us" gives 4.99, while "test_inapp", or an
    /// unknown SKU whose code is null, fails and gives -1.
    /// </summary>
    public float getCurPrice(string appSKUName)
    {
      string marketSKUbyAppSKU = this.getMarketSKUbyAppSKU(appSKUName);

      float resultPrice;
      try {
         resultPrice = float.Parse(marketSKUbyAppSKU, System.Globalization.CultureInfo.InvariantCulture);
      } catch {
        resultPrice = -1;
      }//try-catch

      return resultPrice;
    }//getCurPrice

    public bool updatePriceValue(string marketSKUName, string priceAsString)
    {
      if (this.priceValue.ContainsKey(marketSKUName))
      {
        this.priceValue.Remove(marketSKUName);
      }//if
      this.priceValue.Add(marketSKUName, priceAsString);
      return true;
    }//updatePriceValue

    static MPwebUS()
    {
      MPwebUS.WebUSSKU.Add("test_inapp", new MPwebUS.SkuPosition("test_inapp", 0.99f));
      MPwebUS.WebUSSKU.Add("pocket4082shall_w_us", new MPwebUS.SkuPosition("4.99", 4.99f));
      MPwebUS.WebUSSKU.Add("pocket4083shall_w_us", new MPwebUS.SkuPosition("9.99", 9.99f));
      MPwebUS.WebUSSKU.Add("pocket4084shall_w_us", new MPwebUS.SkuPosition("24.99", 19.99f));
      MPwebUS.WebUSSKU.Add("pocket4085shall_w_us", new MPwebUS.SkuPosition("49.99", 29.99f));
      MPwebUS.WebUSSKU.Add("pocket4086shall_w_us", new MPwebUS.SkuPosition("99.99", 49.99f));
      MPwebUS.WebUSSKU.Add("pocket4141spr19_w_us", new MPwebUS.SkuPosition("4.99", 4.99f));
      MPwebUS.WebUSSKU.Add("pocket4142spr19_w_us", new MPwebUS.SkuPosition("9.99", 9.99f));
      MPwebUS.WebUSSKU.Add("pocket4143spr19_w_us", new MPwebUS.SkuPosition("24.99", 19.99f));
      MPwebUS.WebUSSKU.Add("pocket4144spr19_w_us", new MPwebUS.SkuPosition("49.99", 29.99f));
      MPwebUS.WebUSSKU.Add("pocket4145spr19_w_us", new MPwebUS.SkuPosition("99.99", 49.99f));
    }//MPwebUS static

    /// <summary>
    /// Write-only; until it is set, updateMarketPrice returns without doing anything.
    /// </summary>
    public IUpdateCallback UpdateCallback { set => callback = value; }
    /// <summary>
    /// Sends nothing when every bound SKU already has a cached price.
    /// </summary>
    public void updateMarketPrice() 
    {
      Log.i("bor.MPodnoklassniki", "asked to updateMarketPrice()");
      if (callback == null) return;
      
      Log.i("bor.MPodnoklassniki", "prepare to execute");
      System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

      foreach (var marketSku in activePrice.Values)
      {
          if (!this.priceValue.ContainsKey(marketSku))
          {
              list.Add(marketSku);
          }
      }//for

      if (list.Count > 0)
      {
          callback.execute(list);
      }//if

    }//updateMarketPrice

    private IUpdateCallback callback;

    /// <summary>
    /// Entry of the static table: purchase code plus UE price.
    /// </summary>
    private class SkuPosition
    {
      public string purchaseCode;
      public float ueprice;

      public SkuPosition(string _purchaseCode, float _ueprice)                
      {
        purchaseCode = _purchaseCode;
        ueprice = _ueprice;
      }//SkuPosition

      public string getSKUName() 
      {
        // Falls back to the raw code when no localization key exists.
        return Localization.Exists(purchaseCode) ? Localization.Get(purchaseCode) : purchaseCode;
      }//getSKUName
    }//SkuPosition
  }
}
