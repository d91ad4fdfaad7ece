/*
 * Implements one prize card in the pack-opening grid. Either SetMaterialAwardCard or
 * SetRuneAwardCard stores the count and display name and sets the icon and rarity background. The
 * label getters later return those stored values. Both setters return the card so the caller can
 * chain further calls.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.premium_pack_opening {
    internal class PremiumPackOpeningItemCard : Control {
        
        [SerializeField] private UISprite spriteIcon;
        [SerializeField] private UISprite spriteItemIconBGColor;
        [SerializeField] private GameObject goToolTipRight;
        [SerializeField] private GameObject goToolTipLeft;
        [SerializeField] private GameObject goToolTipCenter;

        private int _awardItemcount;

        private Runes _runeAwardItem;
        private string _awardItemName;

        private HeroMaterialsStatic _materialAwardItem;

        public enum ToolTipDirection {
            Left,
            Center,
            Right
        }

        public PremiumPackOpeningItemCard SetMaterialAwardCard(HeroMaterialsStatic material, int count) {
            _materialAwardItem = material;
            _awardItemcount = count;
            // Material names get the rarity name from getItemRareName appended. Rune names do not.
            _awardItemName = material.GetName() + KHAWUIHelper.getItemRareName(material.FType);
            KHAWUIHelper.setControlImage(spriteIcon, material.Image);
            // The material and rune setters pass different final values to setItemBGImage: 0.7
            // here and 0.5 for runes.
            KHAWUIHelper.setItemBGImage(spriteItemIconBGColor, material.FType, true, 0.7f);
            return this;
        }

        public PremiumPackOpeningItemCard SetRuneAwardCard(Runes rune, int count) {
            _runeAwardItem = rune;
            _awardItemcount = count;
            _awardItemName = rune.GetName();
            KHAWUIHelper.setControlImage(spriteIcon, rune.Image);
            KHAWUIHelper.setItemBGImage(spriteItemIconBGColor, rune.FType, true, 0.5f);
            return this;
        }

        public override ControlType getType() {
            return ControlType.SliderCard;
        }

        public override string getName() {
            // Returns a fixed string, not the class name.
            return "ChestOpeningItemCard";
        }

        public override void ShowControl() {
            base.ShowControl();
        }

        public void SetToolTip(ToolTipDirection direction) {
        }

        protected virtual string getCountText(ManagedLabel mLabel) {
            // A count of 12 produces "x12".
            return "x" + _awardItemcount;
        }

        protected virtual string getItemNameText(ManagedLabel mLabel) {
            return _awardItemName;
        }
    }
}
