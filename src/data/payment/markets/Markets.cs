/*
 * Creates the price provider for one market type. init reads that market's SKU list from
 * PriceListNew.PLS and builds the matching provider from it. It then gives the provider a
 * price-update callback and stores it back as that entry's Market. It returns the market type on
 * success and -1 for an unknown type.
 */
using dalbelix.data.payment.markets;
using System.Collections.Generic;

namespace dalbelix.data.payment.markets {

    /// <summary>
    /// Определяет тип рынка приложения и выдает соответствующего провайдера цен.
    /// </summary>
    public class Markets {

         /// <summary>
         /// Each field holds the last provider built for its market; calling init again for the
         /// same type replaces it.
         /// </summary>
         private MPgooglePlay    _MPgooglePlay;
         private MPios           _MPios;
         private MPodnoklassniki _MPodnoklassniki;
         private MPvk            _MPvk;
         private MPmoimir        _MPmoimir;
         private MPweb           _MPweb;
         private MPwebUE         _MPwebUE;
         private MPwebUS         _MPwebUS;
        
        /// <summary>
        /// Nothing is built until init is called.
        /// </summary>
        public Markets() {
        }

        /// <summary>
        /// Запускает механизм поиска цен для заданного маркета.
        /// </summary>
        public int init(int marketType) {
            Dictionary<int, string> tPriceSCU;

            // The known types are 0, 1, 2, 105, 106, 107, 1060 and 1061; any other value returns
            // -1 without touching PLS.
            switch (marketType) {
                case 0:// GoogleStore
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPgooglePlay = new MPgooglePlay(tPriceSCU);
                    // The callback is assigned before the provider is published through PLS;
                    // MPgooglePlay.updateMarketPrice does nothing while it has no callback.
                    _MPgooglePlay.UpdateCallback = new UpdateMarketPriceViaJava();
                    PriceListNew.PLS[marketType].Market = _MPgooglePlay;
                    // For marketType 0, the list becomes an MPgooglePlay wired to
                    // UpdateMarketPriceViaJava, and 0 is returned.
                    return marketType;
            case 107:// IOS App Store
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPios = new MPios(tPriceSCU);
                    _MPios.UpdateCallback = new UpdateMarketPriceIos();
                    PriceListNew.PLS[marketType].Market = _MPios;
                    return marketType;
                case 1: //OK
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPodnoklassniki = new MPodnoklassniki(tPriceSCU);
                    _MPodnoklassniki.UpdateCallback = new UpdateMarketPriceOK();
                    PriceListNew.PLS[marketType].Market = _MPodnoklassniki;
                    return marketType;
            case 105:// VK
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPvk = new MPvk(tPriceSCU);
                    _MPvk.UpdateCallback = new UpdateMarketPriceVK();
                    PriceListNew.PLS[marketType].Market = _MPvk;
                    return marketType;
                case 2: // MM
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPmoimir = new MPmoimir(tPriceSCU);
                    _MPmoimir.UpdateCallback = new UpdateMarketPriceMM();
                    PriceListNew.PLS[marketType].Market = _MPmoimir;
                    return marketType;
                // The three web markets use the same callback type, UpdateMarketPriceWeb, but each
                // init creates a new instance of it.
                case 106:// Web RUB
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPweb = new MPweb(tPriceSCU);
                    _MPweb.UpdateCallback = new UpdateMarketPriceWeb();
                    PriceListNew.PLS[marketType].Market = _MPweb;
                    return marketType;
            // Same steps as the RUB web case, but the provider is an MPwebUE stored under PLS
            // entry 1060.
            case 1060:// Web EUR
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPwebUE = new MPwebUE(tPriceSCU);
                    _MPwebUE.UpdateCallback = new UpdateMarketPriceWeb();
                    PriceListNew.PLS[marketType].Market = _MPwebUE;
                    return marketType;
            // Same steps again, with an MPwebUS provider stored under PLS entry 1061.
            case 1061:// Web USD
                    tPriceSCU = PriceListNew.PLS[marketType].ListForMarket;
                    _MPwebUS = new MPwebUS(tPriceSCU);
                    _MPwebUS.UpdateCallback = new UpdateMarketPriceWeb();
                    PriceListNew.PLS[marketType].Market = _MPwebUS;
                    return marketType;
            // An unrecognised type leaves every provider field and PLS entry unchanged.
            default:
                    return -1;
            }
        }
    }
}
