/*
 * Shows a tabbed shop of premium items, with one card per item in a scrollable grid. ShowControl
 * subscribes the control to user data, puts the tab toggles in a fresh toggle group and sorts
 * every eligible item into up to five category lists, each ordered by SortPriority, then fills the
 * grid for tab 1. Selecting a tab reads its number from the toggle's object name and rebuilds the
 * grid through FillGrid, which first clears the previous cards. UpdateControl prunes items tied to
 * hero level and refreshes the existing cards in place, while removePremiumCard and HideControl
 * take cards down.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using System.Linq;
using synelix.subscription;
namespace dalbelix.ui.treasury
{
	public class TreasureControl : dalbelix.components.Control
	{
		/// <summary>
		/// Height passed to ResizeScrollViewOnMobiles when the control is shown.
		/// </summary>
		private const int MOBILE_TOP_PANEL_HEIGHT = 110;

		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goGrid;
		[SerializeField]
		private GameObject goBottomPanel;
		[SerializeField]
		private List<UIToggle> tabs = new List<UIToggle> ();

		/// <summary>
		/// Tab number read by FillGrid: 1 best, 2 bonuses, 3 resources, 4 mercenaries, 5
		/// accelerations; any other value leaves the grid empty.
		/// </summary>
		private int _currentTab = 1;

		/// <summary>
		/// Category lists are rebuilt on every ShowControl, and one item can sit in several of
		/// them.
		/// </summary>
		private List<PremiumItems> mercenaries = new List<PremiumItems> ();
		private List<PremiumItems> best = new List<PremiumItems> ();
		private List<PremiumItems> resources = new List<PremiumItems> ();
		private List<PremiumItems> accelerations = new List<PremiumItems> ();
		private List<PremiumItems> bonuses = new List<PremiumItems> ();

		/// <summary>
		/// Cards now in the grid, so ClearCards can hide and remove them before a rebuild.
		/// </summary>
		private List<dalbelix.components.Control> cards = new List<dalbelix.components.Control> ();

		public TreasureControl ()
		{
		}
		
		public override dalbelix.components.ControlType getType ()
		{
			return dalbelix.components.ControlType.Interface;
		}
		
		/// <summary>
		/// Runs on both check and uncheck, but only the newly checked toggle rebuilds. The number
		/// is the text after the first underscore in the object name, so a name like "Tab_3" gives
		/// 3; a name without an underscore makes the [1] index throw, and an unparsable number
		/// leaves tabId at 0, which matches no tab.
		/// </summary>
		public void onSelectTab (UIToggle toggle)
		{
			if (toggle.value) {
				int tabId = -1;
				int.TryParse (toggle.transform.gameObject.name.Split(new char[]{'_'},2) [1], out tabId);
				Debug.Log (string.Format ("On Select tab #{0}", tabId));
				_currentTab = tabId;
				FillGrid ();
			}
		}

		private void FillGrid ()
		{
			// Old cards go first so that switching tabs never stacks two sets.
			ClearCards ();
			switch (_currentTab) {
			case 1:
				foreach (PremiumItems item in this.best) {
					var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
					card.ShowControl ();
					cards.Add (card);
				}
				break;
			case 2:
				foreach (PremiumItems item in this.bonuses) {
					var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
					card.ShowControl ();
					cards.Add (card);
				}
				break;
			case 3:
				foreach (PremiumItems item in this.resources) {
					var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
					card.ShowControl ();
					cards.Add (card);
				}
				break;
			case 4:
				foreach (PremiumItems item in this.mercenaries) {
					var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
					card.ShowControl ();
					cards.Add (card);
				}
				break;
			case 5:
				foreach (PremiumItems item in this.accelerations) {
					var card = dalbelix.components.Controls.get<PremiumCard> (goGrid).SetPremiumItem (item);
					card.ShowControl ();
					cards.Add (card);
				}
				break;
			}

			// Lays out the new cards, then returns the scroll view to its start position.
			this.goGrid.GetComponent<UIGrid> ().Reposition ();
			this.goScrollView.GetComponent<UIScrollView> ().ResetPosition ();
		}

		/// <summary>
		/// Refreshes the current cards without recreating them.
		/// </summary>
		private void UpdateGrid ()
		{
			foreach (var control in this.cards) {
				control.UpdateControl ();
			}
		}
		
		public override void ShowControl ()
		{
			this._userId = GameState.selfUserId;
			this._cityId = GameState.selfCityId;
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUser);
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserPremiumItems);
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.UserBonus);

			// The shared counter gives this opening's toggles a group number of their own; the
			// first tab is checked to match _currentTab being reset to 1.
			dalbelix.components.Control.tabGroups++;

			for (int i = 0; i < tabs.Count; i++) {
				tabs [i].group = dalbelix.components.Control.tabGroups;
				if (i == 0) {
					tabs [i].startsActive = true;
					tabs [i].value = true;
				}
			}
			
			_currentTab = 1;
			best.Clear ();
			this.accelerations.Clear ();
			this.bonuses.Clear ();
			this.resources.Clear ();
			this.mercenaries.Clear ();

			// Items without Awards are skipped with a warning. An item counts if it can be bought
			// or the user already owns it, and category-14 items are dropped once the hero has
			// reached the maximum level.
			foreach (PremiumItems item in GameStateStatic.premiumItemsDict.Values) {
				if (!item.Awards.HasValue) {
					Debug.LogWarning ("Award is empty. Premiun item Id = " + item.Id);
					continue;
				}

				PremiumAwards awards = item.Awards.Value;
				if (item.CanBuy == 1 || GameState.userPremiumItemsList.Exists (x => x.ItemId == item.Id)) {
					if (item.IsShowInCategory (14)) {
						if (item.IsShowInCategory (14)) {
							if (GameState.selfHero.Level >= DALBELIXHelper.getMaxHeroLevel (GameStateStatic.heroStaticsDict)) {
								continue;
							}
						}
					}

					// Items pass once the tutorial is finished, and the beginner chest passes even
					// before that. At a VIP level with no next level (next Id below 1), items that
					// grant VIP activation or VIP points are left out, and the continue skips the
					// general adds below so kept items are not added twice.
					if (QuestHelper.isTutorialFinished () || item.IsTutorialBeginnerChest ()) {
						if (getUser ().getCurrentVip ().Id > 0) {
							if (getUser ().getCurrentVip ().getNextLevelVIP ().Id < 1) {
								if (awards.VipActivationLength < 1 && awards.VipPointsLength < 1) {
									if (item.PremiumBest == 1) {
										best.Add (item);
									}

									if (item.PremiumAccelerations == 1) {
										accelerations.Add (item);
									}
							
									if (item.PremiumBonuses == 1) {
										bonuses.Add (item);
									}
							
									if (item.PremiumResources == 1) {
										resources.Add (item);
									}
							
									if (item.PremiumMercenaries == 1) {
										mercenaries.Add (item);
									}
								}
								continue;
							}
						}


						// Any other passing item joins each list whose flag equals 1.
						if (item.PremiumBest == 1) {
							best.Add (item);
						}
					
						if (item.PremiumAccelerations == 1) {
							accelerations.Add (item);
						}
				
						if (item.PremiumBonuses == 1) {
							bonuses.Add (item);
						}
				
						if (item.PremiumResources == 1) {
							resources.Add (item);
						}
				
						if (item.PremiumMercenaries == 1) {
							mercenaries.Add (item);
						}
					}


				}
			}

			// OrderBy is stable, so items with equal SortPriority keep their dictionary order.
			this.best = this.best.OrderBy (x => x.SortPriority).ToList ();
			this.accelerations = this.accelerations.OrderBy (x => x.SortPriority).ToList ();
			this.bonuses = this.bonuses.OrderBy (x => x.SortPriority).ToList ();
			this.resources = this.resources.OrderBy (x => x.SortPriority).ToList ();
			this.mercenaries = this.mercenaries.OrderBy (x => x.SortPriority).ToList ();

			base.ShowControl ();
			// The scroll panel takes this control's depth before it is registered with
			// ControlManager.
			this.goScrollView.GetComponent<UIPanel> ().depth = this.GetComponent<UIPanel> ().depth;
			dalbelix.components.ControlManager.AddPanel (this.goScrollView.GetComponent<UIPanel> ());
			this.goScrollView.GetComponent<UIScrollView> ().ResizeScrollViewOnMobiles (MOBILE_TOP_PANEL_HEIGHT);
			FillGrid ();
		}
		
		/// <summary>
		/// Reapplies the max-level rule to best and bonuses only, looping over ToList copies so
		/// that removing is allowed. The cards are only refreshed here, so a removed item's card
		/// stays until the next FillGrid.
		/// </summary>
		public override void UpdateControl ()
		{
			foreach (PremiumItems item in best.ToList ()) {
				if (item.IsShowInCategory (14)) {
					if (GameState.selfHero.Level >= DALBELIXHelper.getMaxHeroLevel (GameStateStatic.heroStaticsDict)) {
						best.Remove (item);
					}
				}
			}

			foreach (PremiumItems item in this.bonuses.ToList ()) {
				if (item.IsShowInCategory (14)) {
					if (GameState.selfHero.Level >= DALBELIXHelper.getMaxHeroLevel (GameStateStatic.heroStaticsDict)) {
						this.bonuses.Remove (item);
					}
				}
			}

			this.best = this.best.OrderBy (x => x.SortPriority).ToList ();
			this.bonuses = this.bonuses.OrderBy (x => x.SortPriority).ToList ();
			
			UpdateGrid ();
		}

		/// <summary>
		/// Takes down every card whose item Id matches the given card's item. The item is also
		/// dropped from best and bonuses, so refilling those tabs does not bring it back.
		/// </summary>
		public void removePremiumCard (PremiumCard card)
		{
			PremiumItems item = card._premiumItem;

			foreach (var control in cards) {
				if (control.GetComponent<PremiumCard> ()._premiumItem.Id == item.Id) {
					if (best.Contains (item)) {
						best.Remove (item);
					}
					
					if (this.bonuses.Contains (item)) {
						this.bonuses.Remove (item);
					}
					control.HideControl ();
					control.RemoveControl ();
				}
			}

			this.goGrid.GetComponent<UIGrid> ().Reposition ();
		}
		
		/// <summary>
		/// Clears the cards and resets each non-null tab toggle, and the UIToggledObjects on it,
		/// before the base hide.
		/// </summary>
		public override void HideControl ()
		{
			ClearCards ();
			foreach (UIToggle toggle in tabs) {
				if (null == toggle) {
					continue;
				}
				toggle.ResetControl ();
				toggle.gameObject.transform.GetComponent<UIToggledObjects> ().ResetControl ();
			}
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
	}
}
