/*
 * Shows three tabs of the player's own data in grids supplied by the tab base class: cities on tab
 * 1, cities with State 5 or 12 on tab 2, and user marks on tab 3. Each tab has a dirty flag, and a
 * grid is cleared and refilled only while its flag is set; the rebuild then resets it.
 * FillGridWithData and UpdateControl set flags and call FillGrid for the current tab, while
 * SelectCardInGrid rebuilds the selected tab only if it is already dirty. ShowControl subscribes
 * UpdateControl to UserMark and City data, so data changes reach the grids through UpdateControl.
 * Every card created on any tab is kept in one list so ClearCards can remove them together.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.marks
{
	public class MarksControl : TabsInterfaceWithUIGridContent
	{
		/// <summary>
		/// Set by SetPopup and reset to false each time the marks tab is rebuilt.
		/// </summary>
		public bool isPopupOpen;
		
		/// <summary>
		/// Per-tab dirty flags. Since a rebuild clears its own flag, repeated calls with no new
		/// data leave that grid untouched.
		/// </summary>
		private bool _isCityChanged = false;
		private bool _isResourcePointChanged = false;
		private bool _isMarksChanged = false;

		/// <summary>
		/// Last tab id and grid passed in by the base class. Until the first fill, _currentTab is
		/// 0, which matches no case in FillGrid, so an early UpdateControl only sets flags.
		/// </summary>
		private UIGrid _currentGrid;
		private int _currentTab;

		[SerializeField] private UISprite spriteControlCloseButton;
		[SerializeField] private GameObject goScrollView2;
		[SerializeField] private GameObject goNoResourcePointsPanel;
		[SerializeField] private GameObject goScrollView3;
		[SerializeField] private GameObject goNoMarksPanel;
		[SerializeField] private GameObject goScrollView1;

		/// <summary>
		/// Used as the mobile resize amount for the second scroll view in ShowControl.
		/// </summary>
		private const int TABS_HEIGHT = 100;
		private const int BOTTOM_PANEL_CONTENT1_HEIGHT = 170;
		
		private Control parentControl;
		/// <summary>
		/// Holds every card created by any of the three tabs, not just the visible one, so
		/// ClearCards removes cards from all tabs at once.
		/// </summary>
		List<Control> cards = new List<Control>();

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Marks the requested tab dirty without condition, so a call from the base class always
		/// forces that tab to rebuild. Tab ids other than 1 to 3 set no flag and FillGrid ignores
		/// them.
		/// </summary>
		protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
		{
			_currentGrid = grid;
			_currentTab = tabId;

			switch (_currentTab)
			{
				case 1:
					_isCityChanged = true;
					break;
				
				case 2:
					_isResourcePointChanged = true;
					break;
				
				case 3:
					_isMarksChanged = true;
					break;
			}
			
			FillGrid();
		}

		/// <summary>
		/// Rebuilds only the tab in _currentTab, and only if its flag is set. Each branch clears
		/// the flag first, so a rebuild that exits early on empty data is not retried until
		/// something marks the tab dirty again.
		/// </summary>
		private void FillGrid()
		{
			var resourcePoints = new List<City>();

			switch (_currentTab)
			{
				case 1:
					if (_isCityChanged)
					{
						_isCityChanged = false;
						_currentGrid.clear();

						var freeSlot = 0;

						// Owned cities whose State is neither 5 nor 12. This is the exact
						// complement of the tab 2 filter, so each owned city is listed on only one
						// of the two tabs.
						resourcePoints = GameState.citysList.Where(x =>  x.UserId == GameState.selfUserId && x.State != 5 && x.State != 12).ToList();
						
						foreach (var point in resourcePoints)
						{
							// Counts owned cities with State 1. A CityRecordEmpty placeholder is
							// appended when this count is below 2. For example, States 1, 3 and 1
							// give a count of 2 and no placeholder, while a single State 1 city or
							// no cities at all adds the placeholder.
							if (point.State == 1)
							{
								freeSlot++;
							}
							
							CityRecord card = _currentGrid.gameObject.get<CityRecord>().SetCityRecord(point, false);
							card.ShowControl();
							cards.Add(card);
						}
						
						if (freeSlot < 2)
						{
							var cityEmpty = _currentGrid.gameObject.get<CityRecordEmpty>();
							cityEmpty.ShowControl();
							cards.Add(cityEmpty);
						}
						
						_currentGrid.Reposition() ;
						goScrollView1.GetComponent<UIScrollView>().ResetPosition();
					}

					break;

				case 2:
					if (_isResourcePointChanged)
					{
						_isResourcePointChanged = false;
						_currentGrid.clear();

						// Owned cities with State 5 or 12, the ones not shown on tab 1.
						resourcePoints = GameState.citysList.Where(x =>  x.UserId == GameState.selfUserId && (x.State == 5 || x.State == 12)).ToList();

						// ToList never returns null, so only the empty case applies here. The grid
						// is hidden, the empty panel is shown, and break leaves the switch with
						// the flag already cleared.
						if (resourcePoints == null || resourcePoints.Count <= 0)
						{
							_currentGrid.gameObject.SetActive(false);
							goNoResourcePointsPanel.SetActive(true);
							goScrollView2.GetComponent<UIScrollView>().ResetPosition();
							break;
						}
						
						goNoResourcePointsPanel.SetActive(false);
						_currentGrid.gameObject.SetActive(true);
						
						foreach (var point in resourcePoints)
						{
							// A card is made only for points with a positive UserId that have an
							// army stationed there. If no listed point qualifies, the grid stays
							// active but empty, and the empty panel is not shown.
							if(point.UserId > 0 && GameState.armysList.FindIndex(x => x.StationedCityId == point.Id) >= 0)
							{
								var card = _currentGrid.gameObject.get<ResourcePointCard>().SetResourcePoint(point);
								card.ShowControl();
								cards.Add(card);
							}
						}
						
						_currentGrid.Reposition() ;
						goScrollView2.GetComponent<UIScrollView>().ResetPosition();
					}

					break;

				case 3:
					if (_isMarksChanged)
					{
						_isMarksChanged = false;
						_currentGrid.clear();
						// Rebuilding the marks tab closes the popup state before new cards are
						// created.
						isPopupOpen = false;

						if (GameState.userMarksList.Count <= 0)
						{
							_currentGrid.gameObject.SetActive(false);
							goNoMarksPanel.SetActive(true);
							goScrollView3.GetComponent<UIScrollView>().ResetPosition();
							break;
						}
						
						goNoMarksPanel.SetActive(false);
						_currentGrid.gameObject.SetActive(true);

						foreach (var item in GameState.userMarksList)
						{
							// Each mark card receives this control as its parent before SetMark is
							// called.
							var card = _currentGrid.gameObject.get<MarkCard>().SetParentControl(this).SetMark(item);
							card.ShowControl();
							cards.Add(card);
						}
						
						_currentGrid.Reposition() ;
						goScrollView3.GetComponent<UIScrollView>().ResetPosition();
					}
					
					break;
			}
		}
		
		/// <summary>
		/// Runs the same rebuild as FillGrid for the selected tab, but sets no flag first, so
		/// selecting a tab only refreshes it if an update or FillGridWithData left it dirty. In the
		/// city branch, the first scroll view keeps its current position.
		/// </summary>
		protected override void SelectCardInGrid(int tabId, UIGrid grid)
		{
			_currentTab = tabId;
			_currentGrid = grid;
			
			var resourcePoints = new List<City>();

			switch (tabId)
			{
				case 1:
					if (_isCityChanged)
					{
						_isCityChanged = false;
						_currentGrid.clear();

						var freeSlot = 0;

						resourcePoints = GameState.citysList.Where(x =>  x.UserId == GameState.selfUserId && x.State != 5 && x.State != 12).ToList();
						
						foreach (var point in resourcePoints)
						{
							if (point.State == 1)
							{
								freeSlot++;
							}
							
							var card = _currentGrid.gameObject.get<CityRecord>().SetCityRecord(point, false);
							card.ShowControl();
							cards.Add(card);
						}

						if (freeSlot < 2)
						{
							var cityEmpty = _currentGrid.gameObject.get<CityRecordEmpty>();
							cityEmpty.ShowControl();
							cards.Add(cityEmpty);
						}
						
						_currentGrid.Reposition() ;
					}

					break;

				case 2:
					if (_isResourcePointChanged)
					{
						_isResourcePointChanged = false;
						_currentGrid.clear();

						resourcePoints = GameState.citysList.Where(x =>  x.UserId == GameState.selfUserId && (x.State == 5 || x.State == 12)).ToList();

						if (resourcePoints == null || resourcePoints.Count <= 0)
						{
							_currentGrid.gameObject.SetActive(false);
							goNoResourcePointsPanel.SetActive(true);
							goScrollView2.GetComponent<UIScrollView>().ResetPosition();
							break;
						}
						
						goNoResourcePointsPanel.SetActive(false);
						_currentGrid.gameObject.SetActive(true);
						
						foreach (var point in resourcePoints)
						{
							if(point.UserId > 0 && GameState.armysList.FindIndex(x => x.StationedCityId == point.Id) >= 0)
							{
								var card = _currentGrid.gameObject.get<ResourcePointCard>().SetResourcePoint(point);
								card.ShowControl();
								cards.Add(card);
							}
						}
						
						_currentGrid.Reposition() ;
						goScrollView2.GetComponent<UIScrollView>().ResetPosition();
					}

					break;

				case 3:
					if (_isMarksChanged)
					{
						_isMarksChanged = false;
						_currentGrid.clear();
						isPopupOpen = false;

						if (GameState.userMarksList.Count <= 0)
						{
							_currentGrid.gameObject.SetActive(false);
							goNoMarksPanel.SetActive(true);
							goScrollView3.GetComponent<UIScrollView>().ResetPosition();
							break;
						}
						
						goNoMarksPanel.SetActive(false);
						_currentGrid.gameObject.SetActive(true);
						
						foreach (var item in GameState.userMarksList)
						{
							var card = _currentGrid.gameObject.get<MarkCard>().SetParentControl(this).SetMark(item);
							card.ShowControl();
							cards.Add(card);
						}
						
						_currentGrid.Reposition() ;
						goScrollView3.GetComponent<UIScrollView>().ResetPosition();
					}
					
					break;
			}
		}

		protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
		{
		}

		public override void ShowControl()
		{
			// _userId is set before base.ShowControl so the base class sees the current player.
			_userId = GameState.selfUserId;
			
			// Both subscriptions name UpdateControl as the callback, so mark or city data changes
			// refresh the grids.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserMark, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			base.ShowControl();

			// Runs after base.ShowControl. Each scroll view panel copies this control's panel
			// depth and is registered with ControlManager, keeping the scrolled content layered
			// with the control.
			goScrollView2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goScrollView3.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			
			ControlManager.AddPanel(goScrollView2.GetComponent<UIPanel>(), false);
			ControlManager.AddPanel(goScrollView3.GetComponent<UIPanel>(), false);
			
			goScrollView1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView1.GetComponent<UIPanel>(), false);
			
			// The first scroll view is resized by 270 and the second by TABS_HEIGHT on mobiles.
			// The third is not resized.
			goScrollView1.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(270);
			goScrollView2.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
		}

		/// <summary>
		/// Outside the marks tab, a data update drops all cards and marks every tab dirty. Only the
		/// current tab is rebuilt now; the others are rebuilt when selected. On the marks tab the
		/// cities and points tabs are marked dirty, but nothing is cleared and the marks are not
		/// rebuilt unless they were flagged, for example through SetMarkChanged.
		/// </summary>
		public override void UpdateControl()
		{
			base.UpdateControl();
			
			if (_currentTab != 3)
			{
				ClearCards();
				_isResourcePointChanged = true;
				_isCityChanged = true;
				_isMarksChanged = true;
			}
			else
			{
				if (_isMarksChanged)
				{
					// ClearCards removes cards from every tab, not only marks. That is why the
					// city and point flags are always set below, so those tabs rebuild when
					// selected.
					ClearCards();
				}
				_isResourcePointChanged = true;
				_isCityChanged = true;
			}
			
			FillGrid();
		}

		/// <summary>
		/// Each card is hidden and then removed. The list is emptied afterward so a later call does
		/// not remove the same cards again.
		/// </summary>
		private void ClearCards()
		{
			foreach (var card in cards)
			{
				card.HideControl();
				card.RemoveControl();
			}
			
			cards.Clear();
		}

		/// <summary>
		/// Returns this so the call can be chained when the control is created.
		/// </summary>
		public MarksControl SetParentControl(Control control)
		{
			parentControl = control;

			return this;
		}

		public void SetPopup(bool open)
		{
			isPopupOpen = open;
		}

		/// <summary>
		/// Only sets the flag. The marks grid is rebuilt at the next UpdateControl or when tab 3 is
		/// selected.
		/// </summary>
		public void SetMarkChanged()
		{
			_isMarksChanged = true;
		}
		
		public void CheckPopup(UIGrid grid) 
		{
		}
	}
}
