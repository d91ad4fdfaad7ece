/*
 * Runs a two-tab window of movements: tab 1 lists armies and trade carriages whose home is the
 * current city, and tab 2 lists other armies and the carriages heading toward it. ShowControl
 * subscribes to data sources, and Army or TradeCarriage updates call UpdateArmies or
 * UpdateCarriages by name. Each of these reloads its list and calls FillArmies, which rebuilds
 * only the active tab's grid. Tab changes force a rebuild and reset that tab's scroll position.
 */
using System.Collections.Generic;
using synelix.common;
using synelix.exceptions;
using synelix.logger;
using synelix.net;
using com.synelix.json;
using dalbelix;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.config;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
	public class ArmyMovingControl : TabsInterfaceWithUIGridContent
	{
		[SerializeField] private UISprite spriteControlCloseButton;
		[SerializeField] private GameObject goScrollViewMyArmies;
		[SerializeField] private GameObject goGridMyArmies;
		[SerializeField] private GameObject goScrollViewOtherArmies;
		[SerializeField] private GameObject goGridOtherArmies;
		[SerializeField] private GameObject goNoMyArmiesPanel;
		[SerializeField] private GameObject goNoOtherArmiesPanel;
		
		/// <summary>
		/// Top offset passed when the scroll views are resized on mobile.
		/// </summary>
		private const int SCROLL_TOP_OFFSET = 114;
		
		private List<Control> myArmiesControl = new List<Control>();
		private List<Control> otherArmiesControl = new List<Control>();
		
		/// <summary>
		/// Snapshot from the last rebuild, compared by FillArmies to decide whether anything
		/// changed.
		/// </summary>
		private int _lastMovementsCount;
		private Dictionary<int, Army> _currentArmies = new Dictionary<int, Army>();
		private Dictionary<int, TradeCarriage> _currentCarriages = new Dictionary<int, TradeCarriage>();
		private int _currentTab;

		private List<Army> allArmies = new List<Army>();
		private List<TradeCarriage> allCarriages = new List<TradeCarriage>();
		
		private Control parentControl;

		public override ControlType getType() { return ControlType.Interface; }

		/// <summary>
		/// Only tab ids 1 and 2 have grids. Any other id still saves a snapshot in FillArmies but
		/// builds no cards.
		/// </summary>
		protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
		{
			_currentTab = tabId;
			FillArmies(_currentTab, true);
			switch (_currentTab)
			{
				case 1:
					goScrollViewMyArmies.GetComponent<UIScrollView>().ResetPosition();
					break;
				case 2:
					goScrollViewOtherArmies.GetComponent<UIScrollView>().ResetPosition();
					break;
			}
		}

		protected override void SelectCardInGrid(int tabId, UIGrid grid)
		{
			_currentTab = tabId;
			FillArmies(_currentTab, true);
			switch (_currentTab)
			{
				case 1:
					goScrollViewMyArmies.GetComponent<UIScrollView>().ResetPosition();
					break;
				case 2:
					goScrollViewOtherArmies.GetComponent<UIScrollView>().ResetPosition();
					break;
			}
		}
		
		/// <summary>
		/// Army updates are not forced, so FillArmies rebuilds only if the count or the army list
		/// changed.
		/// </summary>
		public void UpdateArmies()
		{
			allArmies.Clear();
			allArmies = ArmyHelper.getAllArmyList();
			FillArmies(_currentTab, false);
			base.UpdateControl();
		}

		public void UpdateCarriages()
		{
			allCarriages.Clear();
			allCarriages = ArmyHelper.getTradeCarriagesList();
			// Carriage updates always force a rebuild, because FillArmies's comparison does not
			// check carriage contents.
			FillArmies(_currentTab, true);
			base.UpdateControl();
		}

		protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
		{
		}

		public override void ShowControl()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateArmies");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Concealment);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeCarriage, 0, "UpdateCarriages");
			
			allArmies = ArmyHelper.getAllArmyList();
			allCarriages = ArmyHelper.getTradeCarriagesList();
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			
			base.ShowControl();
			
			// The scroll view panels get the window's depth and are registered with
			// ControlManager, so they draw at the window's level.
			goScrollViewMyArmies.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
			goScrollViewOtherArmies.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
			
			ControlManager.AddPanel(goScrollViewMyArmies.GetComponent<UIPanel>(), false);
			ControlManager.AddPanel(goScrollViewOtherArmies.GetComponent<UIPanel>(), false);
			
			goScrollViewMyArmies.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
			goScrollViewOtherArmies.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
			
			goScrollViewMyArmies.GetComponent<UIScrollView>().ResetPosition();
			goScrollViewOtherArmies.GetComponent<UIScrollView>().ResetPosition();
		}

		public override void UpdateControl()
		{
			FillArmies(_currentTab, false);
			base.UpdateControl();
		}
        
		/// <summary>
		/// Rebuilds when forced, when the combined army and carriage count differs from the last
		/// build, or when armiesListsDiffer reports a change. The snapshot saved here is what
		/// later checks compare against.
		/// </summary>
		private void FillArmies(int tabId, bool updateAnyway = false)
		{
			// The difference is computed before the snapshot below is replaced, so the check
			// compares against the previous rebuild.
			bool armiesChanged = ArmyHelper.armiesListsDiffer(_currentArmies, allArmies);
			if (updateAnyway || _lastMovementsCount != (allArmies.Count + allCarriages.Count) || 
				armiesChanged)
			{
				_currentArmies = allArmies.ToDictionary(x => x.Id);
				_currentCarriages = allCarriages.ToDictionary(x => x.Id);
				// For example, 3 armies and 2 carriages store 5. If one carriage then leaves and
				// another arrives, the total stays 5, and only a forced call such as
				// UpdateCarriages rebuilds the grid.
				_lastMovementsCount = (allArmies.Count + allCarriages.Count);
				switch (tabId)
				{
					case 1:
						goScrollViewMyArmies.SetActive(true);
						goScrollViewOtherArmies.SetActive(false);
						// Old cards are removed and the grid is cleared before new ones are added,
						// so entries do not appear twice.
						foreach (Control c in myArmiesControl)
						{
							c.RemoveControl();
						}
						myArmiesControl.Clear();
						goGridMyArmies.GetComponent<UIGrid>().clear();
						// Armies and carriages are filtered by home city against CityId, which
						// ShowControl set from the player's current city.
						List<Army> myArmies = allArmies.FindAll(x => x.HomeCityId == CityId);
						foreach (Army army in myArmies)
						{
							ArmyMovingMyTroopsCard uc = (ArmyMovingMyTroopsCard) Controls.get<ArmyMovingMyTroopsCard>(goGridMyArmies).SetParentControl(null).SetArmy(army, false);
							uc.ShowControl();
							myArmiesControl.Add(uc);
						}
						List<TradeCarriage> myCarriages = allCarriages.Where(x => x.HomeCityId == CityId).ToList();
						foreach (TradeCarriage carriage in myCarriages)
						{
							ArmyMovingMyTroopsCard uc = (ArmyMovingMyTroopsCard) Controls.get<ArmyMovingMyTroopsCard>(goGridMyArmies).SetParentControl(null).SetCarriage(carriage, false);
							uc.ShowControl();
							myArmiesControl.Add(uc);
						}
						goGridMyArmies.GetComponent<UIGrid>().Reposition();
						goNoMyArmiesPanel.SetActive(((myArmies.Count + myCarriages.Count) == 0));
						goNoOtherArmiesPanel.SetActive(false);
						break;
					case 2:
						goScrollViewMyArmies.SetActive(false);
						goScrollViewOtherArmies.SetActive(true);
						foreach (Control c in otherArmiesControl)
						{
							c.RemoveControl();
						}
						otherArmiesControl.Clear();
						goGridOtherArmies.GetComponent<UIGrid>().clear();
						// At intelligence 0 no incoming movements are listed, and the empty panel
						// is shown instead.
						int lvl = GameState.selfCity.GetIntelligenceLevel();
						if (lvl > 0)
						{
							List<Army> otherArmies = ArmyHelper.getOtherArmiesList();
							foreach (Army army in otherArmies)
							{
								ArmyMovingOtherTroopsCard uc = (ArmyMovingOtherTroopsCard) Controls.get<ArmyMovingOtherTroopsCard>(goGridOtherArmies).SetArmy(army, false);
								uc.ShowControl();
								otherArmiesControl.Add(uc);
							}
							// Carriages coming into this city from another city; a carriage whose
							// home and destination are the same city is left out.
							List<TradeCarriage> otherCarriages = allCarriages.Where(x => x.DestCityId == CityId && x.HomeCityId != x.DestCityId).ToList();
							foreach (TradeCarriage carriage in otherCarriages)
							{
								ArmyMovingMyTroopsCard uc = (ArmyMovingMyTroopsCard) Controls.get<ArmyMovingMyTroopsCard>(goGridOtherArmies).SetParentControl(null).SetCarriage(carriage, false);
								uc.ShowControl();
								otherArmiesControl.Add(uc);
							}
							goNoOtherArmiesPanel.SetActive(((otherArmies.Count + otherCarriages.Count) == 0));
						}
						else
						{
							goNoOtherArmiesPanel.SetActive(true);
						}
						goGridOtherArmies.GetComponent<UIGrid>().Reposition();
						goNoMyArmiesPanel.SetActive(false);
						break;
				}
			}
			
		}

		/// <summary>
		/// Clears both tabs' cards and grids together with the army snapshot, whichever tab was
		/// active.
		/// </summary>
		public override void HideControl()
		{
			foreach (Control c in myArmiesControl)
			{
				c.HideControl();
				c.RemoveControl();
			}
			myArmiesControl.Clear();
			foreach (Control c in otherArmiesControl)
			{
				c.HideControl();
				c.RemoveControl();
			}
			otherArmiesControl.Clear();
			goGridMyArmies.GetComponent<UIGrid>().clear();
			goGridOtherArmies.GetComponent<UIGrid>().clear();
			_currentArmies.Clear();
			base.HideControl();
		}
        
		public ArmyMovingControl SetParentControl(Control control)
		{
			this.parentControl = control;
			return this;
		}
	}
}
