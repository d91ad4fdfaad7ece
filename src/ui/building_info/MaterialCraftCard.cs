/*
 * A card for crafting one material from another. SetMaterial finds the first recipe whose result
 * is this material and reads its NeedMaterialsJson, keyed by material id. It then fills in the
 * needed material's image, the needed count, the held count and a colour-tagged text. A create
 * button shows when the player holds enough; otherwise a buy button opens TreasureLightControl at
 * category 15. UpdateControl runs SetMaterial again so the counts follow GameState. The label
 * getters return null while the material's Id is below 1.
 */
namespace dalbelix.ui.building_info
{
    using System.Linq;
    using dalbelix.communication.action;
    using dalbelix.data;
    using dalbelix.data.model;
    using UnityEngine;
    using dalbelix.components;
    using dalbelix.ui.treasury;
    using com.synelix.json;

    public class MaterialCraftCard : Control
    {
        [SerializeField]
        private UISprite spriteMaterialImage;
        
        [SerializeField]
        private UISprite spriteMaterialBGColor;
        
        [SerializeField]
        private UISprite spriteNeedMaterialImage;
        
        [SerializeField]
        private UISprite spriteNeedMaterialBGColor;

        [SerializeField]
        private GameObject goToolTip;

        [SerializeField]
        private GameObject goCreateButton;
        
        [SerializeField]
        private GameObject goBuyMaterialsButton;

        private int _needCount = 0;

        private int _haveCount = 0;

        /// <summary>
        /// Starts as the default instance so the label getters can read Id before SetMaterial
        /// without a null reference.
        /// </summary>
        private HeroMaterialsStatic _material = Defaults.HeroMaterialsStatic;

        private HeroMaterialsStatic _needMaterial = Defaults.HeroMaterialsStatic;

        private string _needText = string.Empty;
        
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public MaterialCraftCard SetMaterial(HeroMaterialsStatic material)
        {
            this._material = material;

            KHAWUIHelper.setControlImage(this.spriteMaterialImage, _material.Image);
            KHAWUIHelper.setItemBGColor(this.spriteMaterialBGColor, _material.FType, 1f);
            
            goToolTip.SetActive(false);
            
            // Reset on every call, including the re-runs from UpdateControl, so earlier counts do
            // not carry over.
            _needCount = 0;
            _haveCount = 0;

            // First throws InvalidOperationException when no recipe produces this material.
            var materialCraft = GameStateStatic.heroMaterialCraftStaticsDict.Values.First(x => x.ResultMaterialId == _material.Id);
            // Keys are material ids as strings, and values are the needed counts.
            var needMaterialsJson = com.synelix.json.JSONObject.FromString(materialCraft.NeedMaterialsJson);

            // The card holds one needed material; each key overwrites the need fields, so after
            // the loop they describe the last key read.
            foreach (var s in needMaterialsJson.getKeys())
            {
                // int.Parse throws FormatException if a key is not numeric.
                var key = int.Parse(s);
                
                this._needMaterial = GameStateStatic.heroMaterialsStaticsDict[key];
                KHAWUIHelper.setControlImage(this.spriteNeedMaterialImage, _needMaterial.Image);
                KHAWUIHelper.setItemBGColor(this.spriteNeedMaterialBGColor, _needMaterial.FType, 1f);
                this._needCount = needMaterialsJson.getInt(s);

                // If the player owns none of this material, _haveCount keeps the 0 set above.
                if (GameState.heroUserMaterialsList.Exists(x => x.MaterialId == key))
                {
                    this._haveCount = GameState.heroUserMaterialsList.First(x => x.MaterialId == key).Count;
                }

                // NGUI colour tags: [RRGGBB] starts a colour and [-] ends it. For need 10 and have
                // 4, the count part becomes "[EE2D2D]x10[-]" in red, followed by the localized
                // have text and 4 in the default colour.
                var color = "[D3E297]";
                if (_haveCount < _needCount)
                {
                    color = "[EE2D2D]";
                }
                this._needText =  color + "x" + DALBELIXHelper.getFormattedNumber(_needCount) + "[-]" + "[D3E297] " + Localization.Get("HAVE2") + " " + DALBELIXHelper.getFormattedNumber(_haveCount) + "[-]";
            }

            // An equal count is enough, so need 3 and have 3 shows the create button.
            if (_haveCount < _needCount)
            {
                goCreateButton.SetActive(false);
                goBuyMaterialsButton.SetActive(true);
            }
            else
            {
                goCreateButton.SetActive(true);
                goBuyMaterialsButton.SetActive(false);
            }
            
            return this;
        }

        public override void UpdateControl()
        {
            // This re-reads the recipe and the held count from GameState, so the card changes
            // after crafting or buying.
            SetMaterial(_material);
            base.UpdateControl();
        }

        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_material.Id < 1)
            {
                return null;
            }
            
            return string.Format("[11B4BE]{0}[-] [A9B8BC]({1})[-]", _material.GetName(), _material.GetTypeName());
        }
        
        private string getNeedMaterialNameLabelText(ManagedLabel mLabel)
        {
            if (_needMaterial.Id < 1)
            {
                return null;
            }
            
            return _needMaterial.GetName() + " (" + _needMaterial.GetTypeName() + ")";
        }

        private string getNeedLabelText(ManagedLabel mLabel)
        {
            if (_material.Id < 1)
            {
                return null;
            }
            
            return _needText;
        }
        
        private bool needMaterialImageClick(GameObject go)
        {
            // Clicking the needed material's image toggles its tooltip; SetMaterial always starts
            // with it hidden.
            goToolTip.SetActive(!goToolTip.activeSelf);
            
            return true;
        }

        private bool createButtonClick(GameObject go)
        {
            // The result of the craft action's create call becomes the click handler's result.
            return Action_WRAPPER_HERO_CRAFT_MATERIAL.create(GameState.selfHeroId, _material.Id);
        }

        private bool buyMaterialsButtonClick(GameObject go)
        {
            // Opens the treasury control preset to category 15 so the missing material can be
            // bought.
            Controls.get<TreasureLightControl>().SetCategory(15).ShowControl();
            return true;
        }
    }
}
