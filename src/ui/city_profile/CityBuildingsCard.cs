/*
 * Lays out the buildings of a city as a grid of BuildingInCityCard children inside a background
 * whose widget and collider are resized to the grid's row count. SetCityBuildingCard must run
 * before ShowControl, because ShowControl reads both the list and the grid. ShowControl hides the
 * control for an empty list. Otherwise it sizes the background, shows the control and fills the
 * grid. HideControl removes the child cards again.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

using System.Collections.Generic;

namespace dalbelix.ui.city_profile
{
    public class CityBuildingsCard : Control
    {
        [SerializeField]
        private GameObject goColliderBg;
        [SerializeField]
        private GameObject goGrid;

        private List<CityBuilding> _buildings;
        private const int ColliderHeight = 300;
        private int _rowCount = 0;
        private UIGrid _grid;

        private List<Control> cards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CityBuildingsCard SetCityBuildingCard(List<CityBuilding> buildings)
        {
            _buildings = buildings;
            _grid = goGrid.GetComponent<UIGrid>();
            return this;
        }

        public override void ShowControl()
        {
            if (_buildings.Count < 1)
            {
                HideControl();
                return;
            }
            // Rows are the ceiling of count divided by maxPerLine. For example, 7 buildings with 4
            // per line give 7/4 = 1, and the remainder 3 adds a row, making 2.
            _rowCount = _buildings.Count / _grid.maxPerLine;
            if (_buildings.Count % _grid.maxPerLine > 0)
            {
                _rowCount++;
            }
            // The background is ColliderHeight per row plus 25. For 2 rows that is 625, with the
            // collider centred at y = -312.5 and sized to the widget's width and height, so it
            // covers the grid hanging below the top edge.
            goColliderBg.GetComponent<UIWidget>().height = 25 + ColliderHeight * _rowCount;
            goColliderBg.GetComponent<BoxCollider>().center = new Vector3(0.0f, -goColliderBg.GetComponent<UIWidget>().height / 2.0f);
            goColliderBg.GetComponent<BoxCollider>().size = new Vector3(goColliderBg.GetComponent<UIWidget>().width, goColliderBg.GetComponent<UIWidget>().height);
            // The control is made visible first, and the cards are created and repositioned
            // afterwards.
            base.ShowControl();
            fillGrid();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        private void ClearCards()
        {
            // Each child card is hidden and removed before the list is emptied, so no card from an
            // earlier fill stays under goGrid.
            foreach (Control control in cards)
            {
                control.HideControl();
                control.RemoveControl();
            }
            cards.Clear();
        }

        private void fillGrid()
        {
            foreach (CityBuilding building in _buildings)
            {
                BuildingInCityCard card = Controls.get<BuildingInCityCard>(goGrid).SetBuildingCard(building);
                card.ShowControl();
                cards.Add(card);
            }
            _grid.Reposition();
        }
    }
}
