/*
 * Shows a collapsible mobile viewport panel with the two soonest-finishing progress cards, drawn
 * from army production, building queue, army movement and science lists. ShowControl caches the
 * grid and refreshes all four sources. FillProgressCards then rebuilds the cards through
 * getTopCards, which also stores the total count behind the counter label. The panel's open state
 * decides which toggle icon appears, how tall the interface reports itself and where the button
 * panel sits above the bottom edge.
 */
namespace dalbelix.ui.viewport
{
	using dalbelix.components;
	using dalbelix.controllers;
	using dalbelix.data;
	using dalbelix.data.model;
	using dalbelix.ui.progress;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class ViewPortProgressMobile : dalbelix.ui.Mobile.progress_agregator.ProgressControl
	{
		[SerializeField]
		private ManagedLabel lblProgressDescriptionLabel;
		[SerializeField]
		private UISprite spriteOpenProgressButton;
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goGrid;
		[SerializeField]
		private GameObject goOpenProgressPanel;
		[SerializeField]
		private GameObject goOpenIcon;
		[SerializeField]
		private GameObject goCloseIcon;
		[SerializeField]
		private GameObject goOpenProgressIcon;
		[SerializeField]
		private GameObject goProgressCount;
		/// <summary>
		/// Starts true, and HideControl sets it back to true, so the panel opens expanded every
		/// time it is shown.
		/// </summary>
		public bool isPanelOpened = true;
		private UIGrid _uiGrid;
		/// <summary>
		/// Total number of cards across all four lists, not just the ones displayed; the
		/// description label shows this number.
		/// </summary>
		private int _cardsCount;
		private const int PROGRESS_BUTTON_POSITION_Y = 290;

		public override dalbelix.components.ControlType getType() => dalbelix.components.ControlType.Viewport;

		public override void ShowControl()
		{
			if (GameController.CurrentCityMode != CityMode.Normal || ControlManager.isViewportFullscreen())
			{
				HideControl();
			}
			else
			{
				// The grid must be cached before the update calls, because FillProgressCards,
				// SetPanelActive and UpdatePosition all read _uiGrid.
				this._uiGrid = this.goGrid.GetComponent<UIGrid>();
				base.ShowControl();
				this.UpdateMovements(false);
				this.UpdateScienceContent();
				this.UpdateBuildingQueueContent();
				this.UpdateArmyProductionContent();
				this.SetPanelActive(true);
			}
		}

		private void ResetState() => this.clearGrid();

		public override void FillProgressCards(int updateOnlyType = 0)
		{
			// The default argument is 0, which matches the constant only if PROGRESS_TYPE_NONE
			// equals it. When the argument is PROGRESS_TYPE_NONE, every list is rebuilt; otherwise
			// only the matching list is.
			bool updateArmyProduction = (updateOnlyType == PROGRESS_TYPE_NONE) || (updateOnlyType == PROGRESS_TYPE_TRAIN_TROOPS);
			bool updateBuildingQueue = (updateOnlyType == PROGRESS_TYPE_NONE) || (updateOnlyType == PROGRESS_TYPE_CONSTRUCTION);
			bool updateArmyMoving = (updateOnlyType == PROGRESS_TYPE_NONE) || (updateOnlyType == PROGRESS_TYPE_ARMY_MOVEMENT);
			bool updateScience = (updateOnlyType == PROGRESS_TYPE_NONE) || (updateOnlyType == PROGRESS_TYPE_SCIENCES_AND_UPGRADES);
			if (updateArmyProduction)
			{
				this.updateArmyProductionCards();
			}
			if (updateBuildingQueue)
			{
				this.updateBuldingQueueCards();
			}
			if (updateArmyMoving)
			{
				this.updateArmyMovingCards();
			}
			if (updateScience)
			{
				this.updateScienceCards();
			}
			this.clearGrid();
			int i = 0;
			foreach (ProgressElement element in this.getTopCards())
			{
				// Reuses an existing grid child at the same index when there is one, and creates a
				// new card under goGrid only when the grid has run out of children.
				if (i < this._uiGrid.GetChildList().Count)
				{
					ProgressCard card = this._uiGrid.GetChild(i).GetComponent<ProgressCard>().SetCard(element);
					if (card != null)
					{
						card.ShowControl();
					}
				}
				else
				{
					ProgressCard card2 = Controls.get<ProgressCard>(goGrid).SetParentControl(this).SetCard(element);
					if (card2 != null)
					{
						card2.ShowControl();
					}
				}
				i++;
			}
			// Hides any leftover children beyond the cards just filled, so stale cards from an
			// earlier, longer fill do not stay visible.
			for (int j = i; j < this._uiGrid.GetChildList().Count; j++)
			{
				this._uiGrid.GetChild(j).GetComponent<ProgressCard>().HideControl();
			}
			this._uiGrid.Reposition();
		}

		private List<ProgressElement> getTopCards()
		{
			List<ProgressElement> allCards = new List<ProgressElement>();
			allCards.AddRange(this._armyProductionCards);
			allCards.AddRange(this._buildingProductionCards);
			allCards.AddRange(this._armyMovingCards);
			allCards.AddRange(this._scienceCards);
			List<ProgressElement> topCards = new List<ProgressElement>();
			int maxTopCards = 2;
			// Sorts ascending by remaining time and keeps the first two that pass the filter. For
			// example, remaining times 30, 10 and 50 give the cards with 10 and 30.
			foreach (ProgressElement element in allCards.OrderBy<ProgressElement, float>(x => x.getRemainingTime()).ToList<ProgressElement>())
			{
				// Cards of type 9 whose army has a MoveFinish below 1 are skipped, but they still
				// count toward _cardsCount below.
				if ((element.getCardType() == 9) && (element._army.MoveFinish < 1))
				{
					continue;
				}
				topCards.Add(element);
				if (topCards.Count >= maxTopCards)
				{
					break;
				}
			}
			this.goProgressCount.SetActive(allCards.Count > 0);
			this._cardsCount = allCards.Count;
			// The count is stored before the label is marked changed, so the label reads the new
			// total when it refreshes.
			this.lblProgressDescriptionLabel.SetLabelChanged();
			return topCards;
		}

		public override void UpdateControl()
		{
			this.SetControlChanged();
			this.UpdatePosition();
			base.UpdateControl();
		}

		public override void HideControl()
		{
			this.SetPanelActive(true);
			this._currentArmies.Clear();
			this.clearGrid();
			base.HideControl();
		}

		public void SetPanelActive(bool isActive)
		{
			this.isPanelOpened = isActive;
			this.goScrollView.SetActive(this.isPanelOpened);
			// The open-progress icon appears on an open, empty panel and the close icon on an
			// open, non-empty one. With no grid cached yet, neither appears.
			this.goOpenProgressIcon.SetActive(isActive && (this._uiGrid != null) && (this._uiGrid.GetChildList().Count == 0));
			this.goOpenIcon.SetActive(!isActive);
			this.goCloseIcon.SetActive(isActive && (this._uiGrid != null) && (this._uiGrid.GetChildList().Count > 0));
			this.UpdatePosition();
		}

		private bool openProgressButtonClick(GameObject go)
		{
			// An open, empty panel has nothing to collapse, so the button opens the full progress
			// aggregator instead of toggling.
			if (this.isPanelOpened && (this._uiGrid.GetChildList().Count == 0))
			{
				Controls.get<dalbelix.ui.Mobile.progress_agregator.ProgressAgregator>(null).ShowControl();
			}
			else
			{
				this.SetPanelActive(!this.isPanelOpened);
			}
			return true;
		}

		private string getProgressDescriptionLabelText(ManagedLabel mLabel) => this._cardsCount.ToString();

		private void clearGrid()
		{
			UIGrid grid = this._uiGrid;
			if (grid == null)
			{
				return;
			}
			// Turns hideInactive off while the children are hidden and removed, then turns it back
			// on before grid.clear().
			grid.hideInactive = false;
			List<Transform> childList = grid.GetChildList();
			foreach (Transform transform in childList)
			{
				Control component = transform.GetComponent<Control>();
				if (component != null)
				{
					component.HideControl();
					component.RemoveControl();
				}
			}
			grid.hideInactive = true;
			grid.clear();
		}

		/// <summary>
		/// When open, the height is the rows times the cell height plus the button sprite height.
		/// For example, 2 rows × 100 + 60 gives 260; when closed, the result is 60.
		/// </summary>
		public int GetInterfaceHeight() => (((this._uiGrid != null) && this.isPanelOpened) ? (((int)(this._uiGrid.GetChildList().Count * this._uiGrid.cellHeight)) + this.spriteOpenProgressButton.height) : this.spriteOpenProgressButton.height);

		public override void UpdatePosition()
		{
			if (this.isPanelOpened && (this._uiGrid != null))
			{
				// Lifts the button panel above the card rows. For example, 2 rows with a
				// cellHeight of 100 give y = 290 + 200 = 490. The quest line scroll is refreshed
				// in both branches to follow this panel.
				this.goOpenProgressPanel.transform.localPosition = new Vector3(this.goOpenProgressPanel.transform.localPosition.x, 290f + (this._uiGrid.GetChildList().Count * this._uiGrid.cellHeight));
				Controls.get<ViewPortQuestLine>(null).UpdateScrollPosition();
			}
			else
			{
				this.goOpenProgressPanel.transform.localPosition = new Vector3(this.goOpenProgressPanel.transform.localPosition.x, 290f);
				Controls.get<ViewPortQuestLine>(null).UpdateScrollPosition();
			}
			this.MoveToBottom(0f);
			base.UpdatePosition();
		}
	}
}
