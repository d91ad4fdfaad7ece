/*
 * Shows a single item on a card, which can be a hero material, a rune, a premium item or one of
 * six basic resources, each set by its own setter. Every setter resets the other sources to their
 * Defaults values and clears or replaces _description. The name and count label callbacks can then
 * tell from the Id fields and the description which source the card shows. Setters return the card
 * itself, so a call can be chained with ShowControl.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data.model;
using UnityEngine;


namespace dalbelix.ui.additional_materials
{
    public class MaterialAndRuneCard : Control
    {
        public MaterialAndRuneCard() : base()
        {
        }

        #region Types

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #endregion

        #region Unity Objects

        [SerializeField]
        private UISprite spriteColliderMaterialImage;
        [SerializeField]
        private GameObject goGlow;

        #endregion

        #region Vars

        /// <summary>
        /// The label callbacks test these Id values, material first, then rune, then premium item,
        /// to pick the card's text.
        /// </summary>
        private HeroMaterialsStatic _material = Defaults.HeroMaterialsStatic;
        private dalbelix.data.model.Runes _rune = Defaults.Runes;
        private PremiumItems _premiumItems = Defaults.PremiumItems;
        /// <summary>
        /// _count appears as "x" plus the number; a true _isReportCount hides the count label
        /// whatever _count is.
        /// </summary>
        private int _count;
        private bool _isReportCount;
        private string _description;

        /// <summary>
        /// Resource codes matched by SetResource; each has its own localization key and icon, so
        /// TYPE_WOOD shows "PLASTIC" with the plast icon.
        /// </summary>
        private const int TYPE_WOOD = 1;
        private const int TYPE_FOOD = 2;
        private const int TYPE_SILVER = 3;
        private const int TYPE_IRON = 4;
        private const int TYPE_STONE = 5;
        private const int TYPE_CRYSTALL = 6;
        #endregion

        #region Implementation

        /// <summary>
        /// The glow is shown and coloured through setItemBGColor using the material's FType and
        /// 0.75.
        /// </summary>
        public MaterialAndRuneCard SetMaterial(HeroMaterialsStatic material, int count = 0, bool isReportCount = false)
        {
            _material = material;
            _description = null;
            _rune = Defaults.Runes;
            _premiumItems = Defaults.PremiumItems;
            _count = count;
            _isReportCount = isReportCount;

            KHAWUIHelper.setControlImage(spriteColliderMaterialImage, _material.Image);
            goGlow.SetActive(true);
            KHAWUIHelper.setItemBGColor(goGlow.GetComponent<UISprite>(), _material.FType, 0.75f);

            return this;
        }

        /// <summary>
        /// Unlike SetMaterial, this sets the glow sprite to black with alpha 255 before applying
        /// the rune's FType colour.
        /// </summary>
        public MaterialAndRuneCard SetRune(dalbelix.data.model.Runes rune, int count = 0, bool isReportCount = false)
        {
            _rune = rune;
            _description = null;
            _material = Defaults.HeroMaterialsStatic;
            _premiumItems = Defaults.PremiumItems;
            _count = count;
            _isReportCount = isReportCount;

            KHAWUIHelper.setControlImage(spriteColliderMaterialImage, _rune.Image);
            goGlow.SetActive(true);
            goGlow.GetComponent<UISprite>().color = KHAWUIHelper.SetColor(0, 0, 0, 255);
            KHAWUIHelper.setItemBGColor(goGlow.GetComponent<UISprite>(), _rune.FType, 0.75f);

            return this;
        }

        /// <summary>
        /// Premium items use their Icon and hide the glow entirely.
        /// </summary>
        public MaterialAndRuneCard SetPremiumItem(PremiumItems item, int count = 0, bool isReportCount = false)
        {
            _premiumItems = item;
            _description = null;
            _material = Defaults.HeroMaterialsStatic;
            _rune = Defaults.Runes;
            _count = count;
            _isReportCount = isReportCount;

            KHAWUIHelper.setControlImage(spriteColliderMaterialImage, _premiumItems.Icon);
            goGlow.SetActive(false);

            return this;
        }

		/// <summary>
		/// Types 1 to 6 set the resource's image and description. Unknown values do only the
		/// reset, so the sprite keeps whatever image it had before.
		/// </summary>
		public MaterialAndRuneCard SetResource(int resource, int count = 0)
        {
			_description = null;
			_material = Defaults.HeroMaterialsStatic;
			_rune = Defaults.Runes;
			_premiumItems = Defaults.PremiumItems;

			goGlow.SetActive(false);
			// Resource cards always clear _isReportCount, so their count shows whenever it is at
			// least 1.
			_isReportCount = false;

			switch (resource) 
			{
				case TYPE_WOOD:
				{
					_description = Localization.Get ("PLASTIC");
					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "icon_resources_plast_small_mob");
					break;
				}
				case TYPE_FOOD:
				{
					_description = Localization.Get ("ENERGY");
					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "icon_resources_energy_small_mob");
					break;
				}
				case TYPE_SILVER:
				{
					_description = Localization.Get ("MONEY");
					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "icon_resources_money_small_mob");
					break;
				}
				case TYPE_IRON:
				{
					_description = Localization.Get ("METAL");
					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "icon_resources_metall_small_mob");
					break;
				}
				case TYPE_STONE:
				{
					_description = Localization.Get ("FUEL");
					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "icon_resources_oil_small_mob");
					break;
				}
				case TYPE_CRYSTALL:
				{
					_description = Localization.Get ("CRYSTALS");

					KHAWUIHelper.setControlImage(spriteColliderMaterialImage, "prem_item_crystal");
					break;
				}
			}

			// The count is stored even for an unknown code, but with no description and all
			// sources reset, the count label still returns null.
			_count = count;
            return this;
        }

        #endregion

        #region overwriten

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        #endregion

        #region Util Methods

        /// <summary>
        /// Checks sources in order: material gives its name and, on a new line, its type in
        /// brackets; rune gives name, level and LVL, such as "Name 3 LVL"; then the resource
        /// description; then the premium item, with a level suffix only when its Level is above 0.
        /// </summary>
        private string getMaterialNameLabelText(ManagedLabel mLabel)
        {
            if (_material.Id < 1 && _rune.Id < 1 && _premiumItems.Id < 1 && _description == null)
            {
                return null;
            }

            if (_material.Id > 0)
            {
								return _material.GetName() + "\n(" + _material.GetTypeName() + ")";
            }

            if (_rune.Id > 0)
            {
                return _rune.GetName() + " " + _rune.Level + " " + Localization.Get("LVL");
            }

			if (_description != null) 
			{		
				return _description;
			}

            string levelText = string.Empty;
            if (_premiumItems.Level > 0)
            {
                levelText = " " + _premiumItems.Level + " " + Localization.Get("LVL");
            }
									
			return _premiumItems.GetName() + levelText;
        }

        private string getMaterialCountLabelText(ManagedLabel mLabel)
        {
            // Returns null when nothing is set, when the count is below 1, or when the card is in
            // report mode; a count of 5 gives "x5".
            if ((_material.Id < 1 && _rune.Id < 1 && _premiumItems.Id < 1 && _description == null ) || _count < 1 || _isReportCount)
            {
                return null;
            }

            return "x" + _count;
        }

        #endregion
    }
}
