/*
 * A card for one crafting cost. It is either a material with a needed count or money, and its
 * count label turns red when the player holds less than is needed. SetMaterial looks up the
 * material by id and takes the held count from GameState.heroUserMaterialsList. SetMoney compares
 * against the city's store money and hides the rarity background. Both setters make the popup
 * transparent and call ShowControl. The label getters only read the cached fields, and
 * bGButtonClick toggles the popup.
 */
namespace dalbelix.ui.building_info
{
    using System.Linq;
    using dalbelix.data;
    using dalbelix.data.model;
    using UnityEngine;
    using dalbelix.components;
    
    public class MaterialCard : Control
    {
        [SerializeField]
        private ManagedLabel lblMaterialNumLabel;
        
        [SerializeField]
        private UISprite spriteMaterialImage;
        
        [SerializeField]
        private UISprite spritePopUp;
        
        [SerializeField]
        private UISprite spriteBGColor;
        
        private HeroMaterialsStatic _material;

        private string _materialName = string.Empty;

        private int _materialNeedCount = 0;

        /// <summary>
        /// Declared long so that it can also hold the store money assigned in SetMoney.
        /// </summary>
        private long _materialHaveCount = 0;
        
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public MaterialCard SetMaterial(HeroItemCraftStatic craftItem)
        {
            // The dictionary indexer throws KeyNotFoundException if the craft item's MaterialId is
            // not in the static table.
            this._material = GameStateStatic.heroMaterialsStaticsDict[craftItem.MaterialId];
            // The displayed name has the rarity name appended directly after the material name.
            this._materialName = _material.GetName() + KHAWUIHelper.getItemRareName(this._material.FType);
            this._materialNeedCount = craftItem.Count;
            // Reset to 0 so a material the player does not own shows 0 and no count is left over
            // from an earlier call.
            this._materialHaveCount = 0;

            KHAWUIHelper.setControlImage(this.spriteMaterialImage, _material.Image);
            
            this.spriteBGColor.gameObject.SetActive(true);
            KHAWUIHelper.setItemBGColor(this.spriteBGColor, this._material.FType, 1f);
                
            // Alpha 0 hides the popup; bGButtonClick switches it between alpha 0 and 255.
            spritePopUp.color = KHAWUIHelper.SetColor(255, 255, 255, 0);

            // If no entry matches, the held count stays 0; if several match, the first one is
            // used.
            if (GameState.heroUserMaterialsList.Any(x => x.MaterialId == _material.Id))
            {
                this._materialHaveCount = GameState.heroUserMaterialsList.First(x => x.MaterialId == _material.Id).Count;
            }

            // Example: need 5 and have 3 gives red; have 5 gives white, because an equal count
            // counts as enough.
            if (_materialHaveCount < _materialNeedCount)
            {
                this.lblMaterialNumLabel.lbl.color = KHAWUIHelper.SetColor(255, 0, 10, 255);
            }
            else
            {
                this.lblMaterialNumLabel.lbl.color = KHAWUIHelper.SetColor(255, 255, 255, 255);
            }

            ShowControl();

            return this;
        }
        
        public MaterialCard SetMoney(int money) {
            this.spriteBGColor.gameObject.SetActive(false);

            this._materialName = Localization.Get("MONEY");
            this._materialNeedCount = money;
            // Money needed is compared with the city's stored money, using the same red/white rule
            // as materials.
            this._materialHaveCount = GameState.selfCity.getStoreMoney();

            KHAWUIHelper.setControlImage(this.spriteMaterialImage, "money_big");
                
            spritePopUp.color = KHAWUIHelper.SetColor(255, 255, 255, 0);

            if (_materialHaveCount < _materialNeedCount)
            {
                this.lblMaterialNumLabel.lbl.color = KHAWUIHelper.SetColor(255, 0, 10, 255);
            }
            else
            {
                this.lblMaterialNumLabel.lbl.color = KHAWUIHelper.SetColor(255, 255, 255, 255);
            }

            ShowControl();

            return this;
        }

        private string getMaterialNumLabelText(ManagedLabel mLabel)
        {
            // The number label shows only the needed count, not the held count.
            return _materialNeedCount.ToString();
        }
        
        private string getMaterialNameLabelText(ManagedLabel mLabel)
        {
            return _materialName;
        }

        private string getMaterialNeedLabelText(ManagedLabel mLabel)
        {
            return Localization.Get("NEED2") + " " + DALBELIXHelper.AsQuantityString(_materialNeedCount);
        }
        
        private string getMaterialHaveLabelText(ManagedLabel mLabel)
        {
            return Localization.Get("HAVE2") + " " + DALBELIXHelper.AsQuantityString(_materialHaveCount);
        }
        
        private bool bGButtonClick(GameObject go)
        {
            // Any alpha below 1 counts as hidden, so the first click makes the popup fully opaque.
            if (spritePopUp.color.a < 1)
            {
                spritePopUp.color = KHAWUIHelper.SetColor(255, 255, 255, 255);
            }
            else
            {
                spritePopUp.color = KHAWUIHelper.SetColor(255, 255, 255, 0);
            }

            return true;
        }
    }
}
