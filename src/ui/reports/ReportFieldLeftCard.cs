/*
 * Shows one remaining resource of a report as an icon and a count. SetResource picks the first
 * positive amount in the order food, wood, stone, iron, silver, gold, sets the matching icon and
 * caches that amount, and the label text reads the cached count.
 */
using dalbelix.components;
using dalbelix.data.model;
using com.synelix.proto;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportFieldLeftCard : Control
    {
        [SerializeField]
        private UISprite spriteResourceImage;
        private int _resourceCount;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region SET
        public ReportFieldLeftCard SetResource(ResourceRecord resource)
        {
            // When every amount is zero or below, neither the icon nor the cached count changes,
            // so a new card shows 0 and a reused one keeps its previous value.
            if (resource.Food > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "energy_big");
                _resourceCount = resource.Food;
            }
            else if (resource.Wood > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "plastic_big");
                _resourceCount = resource.Wood;
            }
            else if (resource.Stone > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "fuel_big");
                _resourceCount = resource.Stone;
            }
            else if (resource.Iron > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "metal_big");
                _resourceCount = resource.Iron;
            }
            else if (resource.Silver > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "money_big");
                _resourceCount = resource.Silver;
            }
            else if (resource.Gold > 0)
            {
                KHAWUIHelper.setControlImage(spriteResourceImage, "diamond");
                _resourceCount = resource.Gold;
            }
            return this;
        }
        #endregion

        #region Texts
        /// <summary>
        /// Returns the cached count as plain digits, e.g. 1500 becomes "1500".
        /// </summary>
        private string getLeftCountLabelText(ManagedLabel mLabel)
        {
            return _resourceCount.ToString();
        }
        #endregion
    }
}
