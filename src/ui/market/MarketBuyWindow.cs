/*
 * Lists other players' trade lots for purchase, filtered by four resource toggles and split into
 * pages of 22 cards. SetWindow subscribes to lot, user and city data, turns every filter on and
 * builds the first page. ShowControl and UpdateControl rebuild through FillGrid, and every toggle
 * or arrow click changes state and then calls FillGrid again. FillGrid discards all cards on each
 * call, so the cards list only holds the page on screen. If a lot's city or its owner is not
 * cached, FillGrid requests that data and leaves the grid empty until a later rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using dalbelix;
using dalbelix.data;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.ui.building_info;
using dalbelix.ui;

namespace dalbelix.ui.market {

	public class MarketBuyWindow : Control {

		[SerializeField]
		private GameObject goGrid;

		[SerializeField]
		private GameObject goFuelGlow;
		[SerializeField]
		private GameObject goFuelCheck;
		[SerializeField]
		private GameObject goMetalGlow;
		[SerializeField]
		private GameObject goMetalCheck;
		[SerializeField]
		private GameObject goEnergyGlow;
		[SerializeField]
		private GameObject goEnergyCheck;
        [SerializeField]
        private GameObject goPlasticGlow;
        [SerializeField]
        private GameObject goPlasticCheck;

        /// <summary>
        /// Each card receives its absolute index in the sorted list and shades odd indices. Because
        /// the page size is even, every page starts on an even index and keeps the same row
        /// pattern.
        /// </summary>
        private const int pageSize = 22;

		/// <summary>
		/// Holds the filtered, sorted lots for all pages, while cards holds only the controls
		/// created for the current page.
		/// </summary>
		private List<TradeLot> allLots = new List<TradeLot>();
		private List<Control> cards = new List<Control>();

		private bool fuelChecked = false;
		private bool metalChecked = false;
		private bool energyChecked = false;
		private bool plasticChecked = false;

        /// <summary>
        /// One-based. maxPage is 0 when no lot matches, and in that case FillGrid keeps currentPage
        /// at 1.
        /// </summary>
        private int currentPage = 0;
        private int maxPage = 0;

        /// <summary>
        /// The two heights are summed (180 + 330 = 510) and passed to the mobile scroll view
        /// resize.
        /// </summary>
        private const int MOBILE_TABS_HEIGHT        = 180; // pixels
        private const int MOBILE_BOTTOM_PANEL_HEIGHT = 330;

		#region Constructor and Override Methods

		public MarketBuyWindow() {
		}

		public override ControlType getType() {
			return ControlType.Window;
		}

		public override void ShowControl() {

			// Reset before UpdateControl so that showing the window starts at the first page.
			currentPage = 1;
			base.ShowControl();
			UpdateControl();

			getParentControl().GetComponent<BuildingInfoControl>().SetBlueBG();
			// Matches the scroll view panel's depth to the parent panel and registers it with
			// ControlManager. SetWindow repeats the same three steps.
			MainScrollView.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TABS_HEIGHT + MOBILE_BOTTOM_PANEL_HEIGHT);
		}

		public override void UpdateControl () {

			FillGrid();
			base.UpdateControl();
		}

		public override void HideControl() {
			
			// Cards are dropped on hide, so the next show rebuilds them from current GameState.
			ClearCards();
			base.HideControl();
		}

		#endregion

		public void SetWindow() {

			// Each subscription names UpdateControl, which reruns FillGrid when it is called.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeLot, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");


			// All four filters start checked, and their glow and check objects are synced to
			// match.
			fuelChecked = true;
			metalChecked = true;
			energyChecked = true;
			plasticChecked = true;

            goFuelGlow.SetActive(fuelChecked);
            goFuelCheck.SetActive(fuelChecked);
            goMetalGlow.SetActive(metalChecked);
            goMetalCheck.SetActive(metalChecked);
            goEnergyGlow.SetActive(energyChecked);
            goEnergyCheck.SetActive(energyChecked);
            goPlasticGlow.SetActive(plasticChecked);
            goPlasticCheck.SetActive(plasticChecked);

			currentPage = 1;


			FillGrid();
			MainScrollView.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TABS_HEIGHT + MOBILE_BOTTOM_PANEL_HEIGHT);
		}

		#region Private Methods

		/// <summary>
		/// Deletes all item UI component.
		/// </summary>
		private void ClearCards() {
			// Each card is hidden and then removed before the list is emptied.
			foreach (Control control in cards) {
				control.HideControl();
				control.RemoveControl();
			}
			cards.Clear();
		}

		/// <summary>
		/// Fills the grid.
		/// </summary>
		private void FillGrid() {

			List<int> citiesToRequest = new List<int>();
			List<int> usersToRequest = new List<int>();

			ClearCards();
			allLots.Clear();

			// Ids of cities owned by the player. Lots from these cities are filtered out, so the
			// window never lists the player's own lots.
			List<int> myCitiesList = (from c in GameState.citysList where c.UserId == GameState.selfUserId select c.Id).ToList();

			// get all lots
			if (fuelChecked) {
				// Filters map to lot fields as follows: fuel reads OfferStone, metal reads
				// OfferIron, energy reads OfferFood and plastic reads OfferWood.
				List<TradeLot> stoneList = GameState.tradeLotsList.Where(x => x.OfferStone > 0 && !myCitiesList.Contains(x.CityId)).ToList();
				allLots.AddRange(stoneList);
			}
			if (metalChecked) {
				List<TradeLot> ironList = GameState.tradeLotsList.Where(x => x.OfferIron > 0 && !myCitiesList.Contains(x.CityId)).ToList();
				allLots.AddRange(ironList);
			}
			if (energyChecked) {
				List<TradeLot> foodList = GameState.tradeLotsList.Where(x => x.OfferFood > 0 && !myCitiesList.Contains(x.CityId)).ToList();
				allLots.AddRange(foodList);
			}
            if (plasticChecked) {
                List<TradeLot> woodList = GameState.tradeLotsList.Where(x => x.OfferWood > 0 && !myCitiesList.Contains(x.CityId)).ToList();
                allLots.AddRange(woodList);
            }

			// check if all cities and users are cached
			foreach (int cityId in allLots.Select(x => x.CityId).ToList()) {
				City c = getCityById(cityId);
				if (c.Id < 1) {
					citiesToRequest.Add(cityId);
				} else {
					User u = getUserById(c.UserId);
					if (u.Id < 1) {
						usersToRequest.Add(c.UserId);
					}
				}
			}
			// make a request if some cities or users are missed
			if (citiesToRequest.Count > 0) {
				// City requests are sent before user requests. Both paths return with the grid
				// already cleared, so nothing shows until FillGrid runs again.
				MyConn.GetData(DALBELIXDataSources.City, citiesToRequest.ToArray());
				return;	
			} else if (usersToRequest.Count > 0) {
				MyConn.GetData(DALBELIXDataSources.User, usersToRequest.ToArray());
				return;
			}

			// sorting
			allLots = (from l in allLots orderby DALBELIXHelper.walkTimeBetweenCoords(getCity().CellCoordinates, getCityById(l.CityId).CellCoordinates, getUser().getTradeCarriagesSpeed()) select l).ToList();

            // Example: 50 lots with a page size of 22 give 50 / 22 ≈ 2.27, which rounds up to 3
            // pages.
            maxPage = (int)Math.Ceiling((float)allLots.Count / (float)pageSize);
            
			// fills grid
			if (allLots.Count > 0) {
	            int i = 0;
                // Clamps the page into 1..maxPage, for instance after a filter leaves fewer pages
                // than the one being viewed. For page 3 of 50 lots, the loop runs from index 44 up
                // to 50 exclusive and shows 6 cards.
                currentPage = Math.Max(1, Math.Min(currentPage, maxPage));
                int counter = Math.Min(currentPage * pageSize, allLots.Count);
                for (i = (currentPage - 1) * pageSize; i < counter; i++) {
		            // Passes the absolute index i, not the position within the page.
		            MarketBuyRecordCard rCard = Controls.get<MarketBuyRecordCard>(goGrid).SetLot(allLots[i], i);
		            rCard.ShowControl();
		            cards.Add(rCard);
	            }
            } else {
                currentPage = 1;
            }
            			
            // After each rebuild the grid is repositioned, the scroll view returns to its start
            // and the control is flagged as changed.
            goGrid.GetComponent<UIGrid>().Reposition();
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();
            SetControlChanged();
		}

		/// <summary>
		/// Handles fuel background's click.
		/// </summary>
		/// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool fuelBgClick (GameObject go) {
			// Flips the filter, syncs its glow and check, and rebuilds from the current page,
			// which FillGrid clamps if the filtered list shrinks.
			fuelChecked = !fuelChecked;
			goFuelGlow.SetActive(fuelChecked);
			goFuelCheck.SetActive(fuelChecked);
			FillGrid();
			return true;
		}

		/// <summary>
		/// Handles metal background's click.
		/// </summary>
		/// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool metalBgClick (GameObject go) {
			metalChecked = !metalChecked;
			goMetalGlow.SetActive(metalChecked);
			goMetalCheck.SetActive(metalChecked);
			FillGrid();
			return true;
		}

		/// <summary>
		/// Handles energy background's click.
		/// </summary>
		/// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
		/// <param name="go">Go.</param>
		private bool energyBgClick (GameObject go) {
			energyChecked = !energyChecked;
			goEnergyGlow.SetActive(energyChecked);
			goEnergyCheck.SetActive(energyChecked);
			FillGrid();
			return true;
		}
        
        private bool plasticBgClick(GameObject go) {
            plasticChecked = !plasticChecked;
            goPlasticGlow.SetActive(plasticChecked);
            goPlasticCheck.SetActive(plasticChecked);
            FillGrid();
            return true;
        }

        /// <summary>
        /// Handles button previous's click.
        /// </summary>
        /// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
        /// <param name="go">Go.</param>
        private bool arrowPreviousClick(GameObject go) {

            // On the first page the click is refused with false and nothing is rebuilt.
            if (currentPage <= 1) {
                return false;
            }

            currentPage--;
            FillGrid();

            return true;
        }

        /// <summary>
        /// Handles button next's click.
        /// </summary>
        /// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
        /// <param name="go">Go.</param>
        private bool arrowNextClick(GameObject go) {

            // maxPage comes from the last FillGrid. With no lots it is 0, so this check always
            // refuses.
            if (currentPage >= maxPage) {
                return false;
            }

            currentPage++;
            FillGrid();

            return true;
        }

          /// <summary>
        /// Handles button begin's click.
        /// </summary>
        /// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
        /// <param name="go">Go.</param>
        private bool arrowBeginClick(GameObject go) {

            // Already on the first page, so there is nothing to jump to.
            if (currentPage <= 1) {
                return false;
            }

            currentPage = 1;
            FillGrid();

            return true;
        }

        /// <summary>
        /// Handles button end's click.
        /// </summary>
        /// <returns><c>true</c>, if button background was on click, <c>false</c> otherwise.</returns>
        /// <param name="go">Go.</param>
        private bool arrowEndClick(GameObject go) {

            // Already on the last page, or there are no lots at all.
            if (currentPage >= maxPage) {
                return false;
            }

            currentPage = maxPage;
            FillGrid();

            return true;
        }

        /// <summary>
        /// Gets the page label's text.
        /// </summary>
        /// <returns>The info label text.</returns>
        /// <param name="mLabel">M label.</param>
        private string getPageLabelText(ManagedLabel mLabel) {
            // Shows the one-based current page only.
            return currentPage.ToString();
        }

		#endregion
	}
}
