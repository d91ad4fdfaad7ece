/*
 * Renders one category column of the progress aggregator. It shows either a grid of progress cards
 * sorted by time left, or an empty panel for that category whose buttons lead to the screen where
 * that kind of work is started. A caller sets the parent and category through the chainable
 * setters, then calls FillProgressCards or ShowNoProgressPanel. Both begin by hiding every panel
 * and clearing the grid, so only one of the two states is visible at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.communication.commands;
using dalbelix.data;
using dalbelix.data.model;

using dalbelix.ui.map;
using dalbelix.ui.building_info;
using dalbelix.ui.building_shop;
using dalbelix.ui.science;
using dalbelix.ui.troop_shop;
using dalbelix.ui.troop_upgrade;
using dalbelix.ui.notices;
using dalbelix.ui.popups;

namespace dalbelix.ui.Mobile.progress_agregator {
	public class ProgressAgregatorCategoryCard : Control {

        [SerializeField] private ManagedLabel lblTitle;

        [SerializeField] private GameObject goNoProgressTroopHire;
        [SerializeField] private GameObject goNoProgressBuilding;
        [SerializeField] private GameObject goNoProgressArmyMovement;
        [SerializeField] private GameObject goNoProgressScience;

        [SerializeField] private GameObject goProgressElements;

        [SerializeField] private GameObject goGrid;

		/// <summary>
		/// These hold the same values as the matching ProgressControl constants, and the category
		/// given to SetCategory is compared against them, so the two sets must stay in step.
		/// </summary>
		public const int PROGRESS_TYPE_TRAIN_TROOPS = 1;
		public const int PROGRESS_TYPE_CONSTRUCTION = 2;
		public const int PROGRESS_TYPE_ARMY_MOVEMENT = 3;
		public const int PROGRESS_TYPE_SCIENCES_AND_UPGRADES = 4;

		/// <summary>
		/// Zero means no category: ShowNoProgressPanel then shows no panel and the title is empty.
		/// HideControl sets it back to zero.
		/// </summary>
		private int _category = 0;
        /// <summary>
        /// Passed on to every spawned card and to the troop shop, and hidden when the building shop
        /// opens outside map mode.
        /// </summary>
        private Control parentControl = null;

		public ProgressAgregatorCategoryCard () {
		}

		public override ControlType getType () {
			return ControlType.SliderCard;
		}
			
		public override void ShowControl () {
			base.ShowControl ();
		}

        /// <summary>
        /// Returns this so setup can be chained, e.g. SetParentControl(p).SetCategory(2).
        /// </summary>
        public ProgressAgregatorCategoryCard SetParentControl(Control parent)
        {
            parentControl = parent;
            return this;
        }

        public ProgressAgregatorCategoryCard SetCategory(int category)
        {
            _category = category;
            return this;
        }

        public override void UpdateControl () {
			base.UpdateControl ();
		}

        /// <summary>
        /// Cards are ordered ascending by getRemainingTime, so an element with 30 left is placed
        /// before one with 120. An empty list still shows the elements container with no cards
        /// rather than the empty panel; callers use ShowNoProgressPanel for that case. The grid is
        /// repositioned only after all cards are added, so the layout includes each of them.
        /// </summary>
        public void FillProgressCards(List<ProgressElement> elements)
        {
            ResetCard();

            goProgressElements.SetActive(true);

            foreach(ProgressElement element in elements.OrderBy(x => x.getRemainingTime()).ToList())
            {
                ProgressAgregatorCard card = Controls
                    .get<ProgressAgregatorCard>(goGrid)
                    .SetParentControl(parentControl)
                    .SetCard(element);
                card.ShowControl();
            }

            goGrid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// Hides all four empty panels and the card container and clears the grid, leaving nothing
        /// visible until the caller turns one part back on.
        /// </summary>
        private void ResetCard()
        {
            goNoProgressArmyMovement.SetActive(false);
            goNoProgressBuilding.SetActive(false);
            goNoProgressScience.SetActive(false);
            goNoProgressTroopHire.SetActive(false);
            goProgressElements.SetActive(false);

            ClearCards();
        }

        public void ShowNoProgressPanel()
        {
            ResetCard();

            // A category outside 1 to 4, including the default 0, matches no case and leaves every
            // panel hidden.
            switch (_category)
            {
                case PROGRESS_TYPE_TRAIN_TROOPS:
                    goNoProgressTroopHire.SetActive(true);
                    break;
                case PROGRESS_TYPE_CONSTRUCTION:
                    goNoProgressBuilding.SetActive(true);
                    break;
                case PROGRESS_TYPE_ARMY_MOVEMENT:
                    goNoProgressArmyMovement.SetActive(true);
                    break;
                case PROGRESS_TYPE_SCIENCES_AND_UPGRADES:
                    goNoProgressScience.SetActive(true);
                    break;
            }

        }

        public void ClearCards()
        {
            KHAWUIHelper.ClearGrid(goGrid.GetComponent<UIGrid>());
        }

        /// <summary>
        /// Because the category is cleared here, SetCategory must be called again before the next
        /// ShowNoProgressPanel.
        /// </summary>
        public override void HideControl()
        {
            _category = 0;
            base.HideControl();
        }

        /// <summary>
        /// Maps the category to a localization key; the label argument is not read.
        /// </summary>
        private string getTitleText(ManagedLabel mLabel)
        {
            switch (_category)
            {
                case PROGRESS_TYPE_TRAIN_TROOPS:
                    return Localization.Get("TRAIN_TROOPS");                    
                case PROGRESS_TYPE_CONSTRUCTION:
                    return Localization.Get("CONSTRUCTION");
                case PROGRESS_TYPE_ARMY_MOVEMENT:
                    return Localization.Get("ARMY_MOVEMENT");
                case PROGRESS_TYPE_SCIENCES_AND_UPGRADES:
                    return Localization.Get("SCIENCES_AND_UPGRADES");
            }

            return string.Empty;
        }

        bool noProgressTroopHireButtonClick(GameObject go)
        {
            Controls.get<TroopShopControl>().SetParentControl(parentControl).ShowControl();
            return true;
        }

        bool noProgressBuildingButtonClick(GameObject go)
        {
            // On the map the city has to be opened first. The stack is cleared, the own city is
            // shown, and the building shop is handed to SwitchStateControl to show after the
            // switch. Inside the city the shop opens at once and the parent aggregator is hidden
            // behind it.
            if (GameController.CurrentMode == GameMode.Map)
            {
                ControlManager.HideAllVisibleStackControls();
                GameController.ShowCity(GameState.selfCityId, CityMode.Normal);

                Controls.get<SwitchStateControl>().SetControlToShow(Controls.get<BuildingShopControl>());
            }
            else
            {
                Controls.get<BuildingShopControl>().ShowControl();
                
                if (parentControl != null)
                {
                    parentControl.HideControl();
                }
            }
            return true;
        }

        bool noProgressUpgradeTroopButtonClick(GameObject go)
        {
            // A building Id above zero is taken to mean the war academy exists. Otherwise a small
            // assistant popup shows the localized requirement text instead.
            if (getCity().getCityBuildingByType(BuildingType.WarAcademy).Id > 0)
                Controls.get<TroopUpgradeControl>().SetParentControl(this).ShowControl();
            else
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("NEED_BUILD_WAR_ACADEMY"), Localization.Get("OK")).ShowControl();

            return true;
        }

        bool noProgressResearchButtonClick(GameObject go)
        {
            if (getCity().getCityBuildingByType(BuildingType.Universitet).Id > 0)
                Controls.get<ScienceControl>().ShowControl();
            else
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("UNIVERSICY_REQUIRED"), Localization.Get("OK")).ShowControl();

            return true;
        }

        bool noProgressCraftButtonClick(GameObject go)
        {
            // Looked up once because the building is both tested and passed to the info control.
            CityBuilding craftBuilding = getCity().getCityBuildingByType(BuildingType.WarFactory);

            if (craftBuilding.Id > 0)
                Controls.get<BuildingInfoControl>().SetParentControl(this).SetBuilding(craftBuilding, 2).ShowControl();
            else
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("WAR_FABRIC_REQUIRED"), Localization.Get("OK")).ShowControl();

            return true;
        }
    }
}
