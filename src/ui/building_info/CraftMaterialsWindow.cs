/*
 * A window that lists one MaterialCraftCard for each material returned by
 * HeroHelper.getAllHeroMaterials, inside a scroll view. ShowControl records the player's city id,
 * puts the scroll panel one depth above the parent control's panel, registers it and resizes it
 * for mobiles, then rebuilds the grid. SetParentControl has to be called before ShowControl,
 * because the depth step reads parentControl. UpdateControl refreshes every card in place, and
 * HideControl removes them all.
 */
namespace dalbelix.ui.building_info
{
    using System.Collections.Generic;
    using dalbelix.data;
    using dalbelix.data.model;
    using UnityEngine;
    using Object = UnityEngine.Object;
    using dalbelix.components;

    public class CraftMaterialsWindow : Control
    {
        [SerializeField]
        private GameObject goScrollView;
        
        [SerializeField]
        private GameObject goGrid;

        /// <summary>
        /// Height passed to ResizeScrollViewOnMobiles when the window is shown.
        /// </summary>
        private const int MOBILE_TOP_PANEL_HEIGHT = 110;

        private Control parentControl;

        /// <summary>
        /// Cards that fillGrid creates; the window owns them and removes them in ClearCards.
        /// </summary>
        private List<Control> cards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.Window;
        }

        public override void ShowControl()
        {
            _cityId = GameState.selfCityId;
            base.ShowControl();
            
            // If the parent panel has depth 10, the scroll panel gets 11 and draws above it.
            // Without a parent control this line throws.
            this.goScrollView.GetComponent<UIPanel>().depth = this.parentControl.GetComponent<UIPanel>().depth + 1;
            ControlManager.AddPanel(this.goScrollView.GetComponent<UIPanel>(), false);
            this.goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);

            this.fillGrid();
        }

        public override void UpdateControl()
        {
            UpdateGrid();
            base.UpdateControl();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        private void ClearCards()
        {
            foreach (var card in cards)
            {
                card.RemoveControl();
            }
            // Emptied after RemoveControl, so the list never keeps references to removed cards.
            cards.Clear();
        }

        public CraftMaterialsWindow SetParentControl(Control control)
        {
            this.parentControl = control;

            return this;
        }

        private void fillGrid()
        {
            // Clearing first means that showing the window again does not pile a second set of
            // cards onto the grid.
            ClearCards();
            var materials = HeroHelper.getAllHeroMaterials();
            foreach (var material in materials)
            {
                var materialCraftCard = Controls.get<MaterialCraftCard>(goGrid).SetMaterial(material);
                materialCraftCard.ShowControl();
                this.cards.Add(materialCraftCard);
            }

            // The grid is laid out only after all cards exist, then the scroll view is moved back
            // to its start.
            this.goGrid.GetComponent<UIGrid>().Reposition();
            this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        private void UpdateGrid()
        {
            foreach (var card in cards)
            {
                card.UpdateControl();
            }
        }
    }
}
