/*
 * Shows the premium items of a single category as cards in a scrollable grid. SetCategory records
 * the category, sizes the scroll panel and builds a header text of current and maximum amounts for
 * resource categories, hiding the header for any other category. ShowControl reads that category
 * (0 if SetCategory was never called) and keeps items that have awards, can be bought or are
 * owned, and belong to the category. It drops VIP-granting items at the top VIP level, sorts the
 * rest by SortPriority and creates one card each. UpdateControl refreshes the cards, and
 * removePremiumCard, HideControl and ClearCards take them down.
 */
using UnityEngine;
using System.Collections.Generic;
using dalbelix.data;
using System.Linq;
using dalbelix.data.model;
using synelix.subscription;
namespace dalbelix.ui.treasury
{
	public class TreasureLightControl : dalbelix.components.Control
	{
		/// <summary>
		/// Header height passed to ResizeScrollViewOnMobiles when a header is shown.
		/// </summary>
		private const int MOBILE_TOP_PANEL_HEIGHT = 44;

		[SerializeField]
		private GameObject goHeaderPanel;
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goGrid;
		[SerializeField]
		private GameObject goBottomPanel;

		/// <summary>
		/// Category number set by SetCategory and read by ShowControl and getItemLabelText.
		/// </summary>
		private int _premiumItemCategory;

		private string _itemName;

		/// <summary>
		/// Cards now in the grid, cleared before each rebuild.
		/// </summary>
		private List<dalbelix.components.Control> cards = new List<dalbelix.components.Control> ();

		public TreasureLightControl ()
		{
		}
		
		public override dalbelix.components.ControlType getType ()
		{
			return dalbelix.components.ControlType.Interface;
		}
		
		/// <summary>
		/// Returns this so that the call can be chained before ShowControl. For example, category 9
		/// gives the localized METAL text followed by the city's stored/max metal, and 21 uses the
		/// hero's energy instead of the city's.
		/// </summary>
		public TreasureLightControl SetCategory (int category)
		{
			_premiumItemCategory = category;
			goHeaderPanel.SetActive (true);
			// The panel is set to a fixed 1080 by 1450 rect on every call, then adjusted for
			// mobiles by the header height.
			goScrollView.GetComponent<UIPanel> ().SetRect (0, 0, 1080, 1450);
			goScrollView.GetComponent<UIScrollView> ().ResizeScrollViewOnMobiles (MOBILE_TOP_PANEL_HEIGHT);

			switch (_premiumItemCategory) {
			case 7:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("ENERGY"), GameState.selfCity.getStoreEnergy (), GameState.selfCity.getMaxEnergy ());
				break;
			case 9:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("METAL"), GameState.selfCity.getStoreMetal (), GameState.selfCity.getMaxMetal ());
				break;
			case 11:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("MONEY"), GameState.selfCity.getStoreMoney (), GameState.selfCity.getMaxMoney ());
				break;
			case 8:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("FUEL"), GameState.selfCity.getStoreFuel (), GameState.selfCity.getMaxFuel ());
				break;
			case 10:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("PLASTIC"), GameState.selfCity.getStorePlastic (), GameState.selfCity.getMaxPlastic ());
				break;
			case 21:
				_itemName = string.Format ("{0}: {1}/{2}", Localization.Get ("ENERGY"), GameState.selfHero.getCurrentEnergy (), GameState.selfHero.getHeroMaxEnergy ());
				break;
			default:
				{
					goHeaderPanel.SetActive (false);
					// Without a header the mobile resize gets -55 instead of the header height.
					goScrollView.GetComponent<UIScrollView> ().ResizeScrollViewOnMobiles (-55);
				}
				break;			
			}
			return this;
		}
		
		public override void ShowControl ()
		{
			this._userId = GameState.selfUserId;
			this._cityId = GameState.selfCityId;
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUser);
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserPremiumItems);
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserBonus);

			// Same eligibility rules as the tabbed treasury, but limited to the one category and
			// with no tutorial or hero-level checks.
			List<PremiumItems> premiumItems = new List<PremiumItems> ();
			foreach (PremiumItems item in GameStateStatic.premiumItemsDict.Values) {
				
				if (!item.Awards.HasValue) {
					Debug.LogWarning ("Award is empty. Premiun item Id = " + item.Id);
					continue;
				}
				PremiumAwards awards = item.Awards.Value;
				
				if (item.CanBuy == 1 || GameState.userPremiumItemsList.Exists (x => x.ItemId == item.Id)) {
					if (item.IsShowInCategory (_premiumItemCategory)) {
						if (getUser ().getCurrentVip ().Id > 0) {
							// At a VIP level with no next level (next Id below 1), only items
							// granting neither VIP activation nor VIP points are kept, and the
							// continue stops them being added a second time below.
							if (getUser ().getCurrentVip ().getNextLevelVIP ().Id < 1) {
								if (awards.VipActivationLength < 1 && awards.VipPointsLength < 1) {
									premiumItems.Add (item);								
								}
								continue;
							}
						}

						premiumItems.Add (item);
					}
				}
			}

			premiumItems = premiumItems.OrderBy (x => x.SortPriority).ToList ();
			
			base.ShowControl ();
			// The scroll panel takes this control's depth before it is registered with
			// ControlManager.
			this.goScrollView.GetComponent<UIPanel> ().depth = this.GetComponent<UIPanel> ().depth;
			dalbelix.components.ControlManager.AddPanel (this.goScrollView.GetComponent<UIPanel> ());

			// Old cards and the grid's own contents are cleared so that reopening does not
			// duplicate cards.
			ClearCards ();

			goGrid.GetComponent<UIGrid> ().clear ();
			foreach (PremiumItems item in premiumItems) {
				var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
				card.ShowControl ();
				cards.Add (card);
			}

			// Lays out the new cards, then returns the scroll view to its start position.
			this.goGrid.GetComponent<UIGrid> ().Reposition ();
			this.goScrollView.GetComponent<UIScrollView> ().ResetPosition ();
		}
		
		public override void UpdateControl ()
		{
			foreach (var control in cards) {
				control.UpdateControl ();
			}
			
			base.UpdateControl ();
		}
		
		/// <summary>
		/// Returns at once when no cards exist; otherwise it hides and removes every card whose
		/// item Id matches, then re-lays the grid.
		/// </summary>
		public void removePremiumCard (PremiumCard card)
		{
			PremiumItems item = card._premiumItem;
			
			if (cards.Count == 0) {
				return;
			}
			
			foreach (var control in cards) {
				if (control.GetComponent<PremiumCard> ()._premiumItem.Id == item.Id) {
					control.HideControl ();
					control.RemoveControl ();
				}
			}
			this.goGrid.GetComponent<UIGrid> ().Reposition ();
		}
		
		public override void HideControl ()
		{
			ClearCards ();
			goGrid.GetComponent<UIGrid> ().clear ();
			base.HideControl ();
		}

		private void ClearCards ()
		{
			foreach (var control in this.cards) {
				control.HideControl ();
				control.RemoveControl ();
			}
			cards.Clear ();
		}
		
		/// <summary>
		/// Subscribes the label to hero, city and productivity data, and builds the same
		/// current/max text as SetCategory but through getFormattedNumber. Any other category gives
		/// an empty name and two formatted zeros.
		/// </summary>
		private string getItemLabelText (dalbelix.components.ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption (mLabel, DALBELIXDataSources.HeroUser);
			DALBELIXHelper.AddSubsciption (mLabel, DALBELIXDataSources.City);
			DALBELIXHelper.AddSubsciption (mLabel, DALBELIXDataSources.CityProductivity);
			
			long itemLabelData = 0;
			long itemLabelMaxData = 0;
			string itemName = string.Empty;
			
			switch (_premiumItemCategory) {
			case 7:
				itemName = Localization.Get ("ENERGY");
				itemLabelData = GameState.selfCity.getStoreEnergy ();
				itemLabelMaxData = GameState.selfCity.getMaxEnergy ();
				break;
			case 9:
				itemName = Localization.Get ("METAL");
				itemLabelData = GameState.selfCity.getStoreMetal ();
				itemLabelMaxData = GameState.selfCity.getMaxMetal ();
				break;
			case 11:
				itemName = Localization.Get ("MONEY");
				itemLabelData = GameState.selfCity.getStoreMoney ();
				itemLabelMaxData = GameState.selfCity.getMaxMoney ();
				break;
			case 8:
				itemName = Localization.Get ("FUEL");
				itemLabelData = GameState.selfCity.getStoreFuel ();
				itemLabelMaxData = GameState.selfCity.getMaxFuel ();
				break;
			case 10:
				itemName = Localization.Get ("PLASTIC");
				itemLabelData = GameState.selfCity.getStorePlastic ();
				itemLabelMaxData = GameState.selfCity.getMaxPlastic ();
				break;
			case 21:
				itemName = Localization.Get ("ENERGY");
				itemLabelData = GameState.selfHero.getCurrentEnergy ();
				itemLabelMaxData = (long) GameState.selfHero.getHeroMaxEnergy ();
				break;
			}
			return string.Format ("{0}: {1}/{2}", itemName, DALBELIXHelper.getFormattedNumber (itemLabelData), DALBELIXHelper.getFormattedNumber (itemLabelMaxData));
		}
	}
}
