/*
 * Shows an interface panel that groups in-progress activity into four category cards (army
 * movements, buildings, troop hire, sciences) inside an NGUI UITable. ShowControl caches the table
 * component, builds the empty cards and then fills them. FillProgressCards rebuilds the card list
 * of one category or of all four, using lists and counts inherited from ProgressControl. It hands
 * each list to its category card, or shows that card's empty panel when the count is zero.
 * HideControl clears the army list and tears down every card in the table; clearTable reads
 * _uiTable, so ShowControl must run before HideControl or CreateEmptyCards.
 */
using dalbelix.components;
using dalbelix.ui.Mobile.progress_agregator;
using UnityEngine;

namespace dalbelix.ui.Mobile.progress_agregator
{
    public class ProgressAgregator : ProgressControl
    {
        [SerializeField]
        private GameObject goTable;

        /// <summary>
        /// Set in ShowControl and null until then, while clearTable, FillProgressCards and
        /// HideControl all dereference it.
        /// </summary>
        private UITable _uiTable;
        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            // Must come before CreateEmptyCards, because its clearTable call reads _uiTable.
            _uiTable = goTable.GetComponent<UITable>();
            base.ShowControl();
            CreateEmptyCards();
            UpdateAllCategories();
        }

        private void ResetState()
        {
            clearTable();
        }

        private void CreateEmptyCards()
        {
            // Tearing down the existing children first keeps a repeated ShowControl from stacking
            // a second set of four cards in the table.
            clearTable();
            // Each card is a fresh control placed under goTable. The number passed to SetCategory
            // selects which category it shows, and the card fields, inherited since this class
            // declares none, are the ones FillProgressCards later fills.
            armyMovementsCategoryCard = Controls.get<ProgressAgregatorCategoryCard>(goTable)
                                                    .SetParentControl(this)
                                                    .SetCategory(3);
            armyMovementsCategoryCard.ShowControl();
            buildingsCategoryCard = Controls.get<ProgressAgregatorCategoryCard>(goTable)
                                                   .SetParentControl(this)
                                                   .SetCategory(2);
            buildingsCategoryCard.ShowControl();
            troopHireCategoryCard = Controls.get<ProgressAgregatorCategoryCard>(goTable)
                                                   .SetParentControl(this)
                                                   .SetCategory(1);
            troopHireCategoryCard.ShowControl();
            sciencesCategoryCard = Controls.get<ProgressAgregatorCategoryCard>(goTable)
                                              .SetParentControl(this)
                                              .SetCategory(4);
            sciencesCategoryCard.ShowControl();
        }

        /// <summary>
        /// Each block runs when updateOnlyType is PROGRESS_TYPE_NONE or equals its own type, so one
        /// call refreshes either all categories or just one; passing PROGRESS_TYPE_CONSTRUCTION,
        /// for example, runs only the buildings block. A block first rebuilds its list, then fills
        /// the card when the matching count is above zero, and otherwise shows the card's
        /// no-progress panel.
        /// </summary>
        public override void FillProgressCards(int updateOnlyType = 0)
        {
            if (updateOnlyType == PROGRESS_TYPE_NONE || updateOnlyType == PROGRESS_TYPE_TRAIN_TROOPS)
                {
                    updateArmyProductionCards();
                    if (newArmyCount > 0)
                    {
                       troopHireCategoryCard.FillProgressCards(_armyProductionCards);
                    }
                    else
                    {
                       troopHireCategoryCard.ShowNoProgressPanel();
                    }
                }
                if (updateOnlyType == PROGRESS_TYPE_NONE || updateOnlyType == PROGRESS_TYPE_CONSTRUCTION)
                {
                    updateBuldingQueueCards();
                    if (newBuildingCount > 0 )
                    {
                       buildingsCategoryCard.FillProgressCards(_buildingProductionCards);
                    }
                    else
                    {
                      buildingsCategoryCard.ShowNoProgressPanel();
                    }
                }
                if (updateOnlyType == PROGRESS_TYPE_NONE || updateOnlyType == PROGRESS_TYPE_ARMY_MOVEMENT)
                {
                    updateArmyMovingCards();
                    if (newArmyMovingCount > 0 )
                    {
                        armyMovementsCategoryCard.FillProgressCards(_armyMovingCards);
                    }
                    else
                    {
                       armyMovementsCategoryCard.ShowNoProgressPanel();
                    }
                }
                if (updateOnlyType == PROGRESS_TYPE_NONE || updateOnlyType == PROGRESS_TYPE_SCIENCES_AND_UPGRADES)
                {
                    updateScienceCards();
                    if (newScienceCount > 0 )
                    {
                       sciencesCategoryCard.FillProgressCards(_scienceCards);
                    }
                    else
                    {
                       sciencesCategoryCard.ShowNoProgressPanel();
                    }
                }
                // Runs whichever blocks ran, so the table lays out again after the cards change
                // content or size.
                _uiTable.Reposition();
        }

        public override void UpdateControl()
        {
            // The control is marked as changed before the base update runs.
            SetControlChanged();
            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Drops the inherited army list before the cards are torn down.
            _currentArmies.Clear();
            clearTable();
            base.HideControl();
        }

        /// <summary>
        /// Hides and removes every child that carries a Control, then empties the table; children
        /// without a Control are only dropped by Clear.
        /// </summary>
        private void clearTable()
        {
            var tableComponent = _uiTable;
            // While hideInactive is true, UITable.GetChildList skips inactive children, so it is
            // switched off to collect hidden cards as well, then switched back on.
            tableComponent.hideInactive = false;
            var childList = tableComponent.GetChildList();
            foreach (Transform go in childList)
            {
                var component = go.GetComponent<Control>();
                if (component != null)
                {
                    component.HideControl();
                    component.RemoveControl();
                }
            }
            tableComponent.hideInactive = true;
            tableComponent.Clear();
        }
    }
}
