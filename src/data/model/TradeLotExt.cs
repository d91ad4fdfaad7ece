/*
 * Extension methods that derive a TradeLot's display icon and offered amount from its four offer
 * fields.
 */
namespace dalbelix.data.model
{
    public static class TradeLotExt
    {
		public static string getLotIcon(this TradeLot self)
		{
			string lotIcon = string.Empty;
			// The checks run in order Food, Iron, Stone, Wood, and the first positive offer picks
			// the icon. If no offer is positive, the result is an empty string.
			if (self.OfferFood > 0)
			{
				return "icon_resources_energy_small_mob";
			}
			else if (self.OfferIron > 0)
			{
				return "icon_resources_metall_small_mob";
			}
			else if (self.OfferStone > 0)
			{
				return "icon_resources_oil_small_mob";
			}
			else if (self.OfferWood > 0)
			{
				return "icon_resources_plast_small_mob";
			}
			return lotIcon;
		}

		public static int getLotOffer(this TradeLot self)
		{
			int offer = 0;
			if (self.OfferFood > 0)
			{
				offer = self.OfferFood;
			}
			// Later checks overwrite earlier ones, so the last positive offer wins. With Food 5
			// and Wood 3, this returns 3.
			if (self.OfferIron > 0)
			{
				offer = self.OfferIron;
			}
			if (self.OfferStone > 0)
			{
				offer = self.OfferStone;
			}
			if (self.OfferWood > 0)
			{
				offer = self.OfferWood;
			}
			return offer;
		}
    }
}
