/*
 * A card that lays out either a hero's items in a table or materials in a grid. It keeps every
 * child it creates in one list, so that HideControl can hide and remove them all. SetItems adds
 * one description card per item and then a create card. SetMaterials sorts the materials by the
 * FType of their static entry and adds one small card for each. ShowControl sizes the box collider
 * from the grid's row count, so the collider is resized only after SetMaterials has run.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.craft_equipment;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class HeroItemsGridCard : Control
    {
        [SerializeField]
        GameObject goGrid;
        [SerializeField]
        GameObject goTable;
        List<Control> cards = new List<Control>();
        private int _rowCount;
        private UITable _table;
        private UIGrid _grid;
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
        
        public HeroItemsGridCard SetItems(List<HeroItemsStatic> items, int slot)
        {
            _table = goTable.GetComponent<UITable>();
            foreach (HeroItemsStatic itemStatic in items)
            {
                var itemCard = Controls.get<PlayerEquipmentSmallWithDescription>(goTable).SetCard(itemStatic);
                itemCard.ShowControl();
                cards.Add(itemCard);
            }
            
            var itemNewCard = Controls.get<NewEquipmentItemCard>(goTable).SetCard(slot, items.Count == 0);
            itemNewCard.ShowControl();
            cards.Add(itemNewCard);
            _table.Reposition();
            return this;
        }

        public HeroItemsGridCard SetMaterials(List<HeroUserMaterials> materials)
        {
            _grid = goGrid.GetComponent<UIGrid>();
            // Counts one cell more than the number of materials and rounds up. With 4 per line, 7
            // materials give 8/4 = 2 with no remainder, so 2 rows. 8 materials give 9/4 = 2 plus 1
            // for the remainder, so 3 rows.
            _rowCount = ((materials.Count + 1) / _grid.maxPerLine);
            if ((materials.Count + 1) % _grid.maxPerLine>0)
            {
                _rowCount++;
            }

            // Every material's MaterialId must be a key of heroMaterialsStaticsDict.
            materials = materials.OrderBy(x => GameStateStatic.heroMaterialsStaticsDict[x.MaterialId].FType).ToList();
            foreach (HeroUserMaterials material in materials)
            {
                var material1 = Controls.get<PlayerEquipmentSmallCard>(goGrid).SetMaterial(material);
                material1.ShowControl();
                cards.Add(material1);
            }
            _grid.Reposition();
            return this;
        }

        /// <summary>
        /// Uses the grid when SetMaterials has set one; otherwise uses the table, if SetItems has
        /// set it.
        /// </summary>
        public void GridReposition()
        {
            if (_grid != null)
            {
                _grid.Reposition();
            }
            else if (_table != null)
            {
                _table.Reposition();
            }
        }

        public override void ShowControl()
        {
            if (_grid != null)
            {
                // Moves the collider down to cover the rows below the first. With cellHeight 100
                // and 3 rows, the center is at y -100 and the height is 300.
                GetComponent<BoxCollider>().center = new Vector3(0, -_grid.cellHeight / 2f * (_rowCount - 1));
                GetComponent<BoxCollider>().size = new Vector3(GetComponent<BoxCollider>().size.x,_grid.cellHeight*_rowCount);
            }
            base.ShowControl();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        /// <summary>
        /// SetItems and SetMaterials only append to the list, so it is emptied only here.
        /// </summary>
        private void ClearCards()
        {
            foreach (Control card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            cards.Clear();
        }
    
    }
}
