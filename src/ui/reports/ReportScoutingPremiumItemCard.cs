/*
 * Shows one report reward (a material, rune, premium item or bonus) as an icon with a description
 * label. Each Set method stores its record and resets the other three to defaults, so records from
 * an earlier call do not linger. The description getter takes the first record with an Id above 0,
 * in the order bonus, material, rune, premium item. SetPremiumItem picks its icon from the premium
 * item first, then a science found from the bonus type and amount, then the bonus type image, then
 * a placeholder.
 */
using UnityEngine;

using dalbelix.data.model;
using dalbelix.data;
using dalbelix.components;

namespace dalbelix.ui.reports
{
	public class ReportScoutingPremiumItemCard : Control
	{
		[SerializeField]
		UISprite spriteColliderItemImage;
		[SerializeField]
		UISprite spriteColliderScienceImage;
		[SerializeField]
		GameObject goGlow;

		dalbelix.data.model.PremiumItems _premiumItem = Defaults.PremiumItems;
		dalbelix.data.model.BonusType _bonusType = Defaults.BonusType;
		dalbelix.data.model.HeroMaterialsStatic _material = Defaults.HeroMaterialsStatic;
		dalbelix.data.model.Runes _rune = Defaults.Runes;
		
		float _amount;

		/// <summary>
		/// Set only by SetPremiumItem; when false, the bonus type is skipped in the description and
		/// the getter falls through to the other records.
		/// </summary>
		bool _isBonus = false;

		public ReportScoutingPremiumItemCard()
		{
		}
		
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public ReportScoutingPremiumItemCard SetMaterial(HeroMaterialsStatic material, int count = 0, bool isReportCount = false)
		{
			_material = material;
			_premiumItem = Defaults.PremiumItems;
			_bonusType = Defaults.BonusType;
			_rune = Defaults.Runes;
			
			_amount = count;
			
			// Materials and runes use the item image slot and a glow tinted by their FType at
			// 0.75.
			KHAWUIHelper.setControlImage(spriteColliderItemImage, _material.Image);
			spriteColliderScienceImage.gameObject.SetActive(false);
			spriteColliderItemImage.gameObject.SetActive(true);

			goGlow.SetActive(true);
			goGlow.GetComponent<UISprite>().setItemBGColor(_material.FType, 0.75f);
			
			return this;
		}

		public ReportScoutingPremiumItemCard SetRune(Runes rune, int count = 0, bool isReportCount = false)
		{
			_rune = rune;
			_premiumItem = Defaults.PremiumItems;
			_bonusType = Defaults.BonusType;
			_material = Defaults.HeroMaterialsStatic;
			
			_amount = count;
			
			KHAWUIHelper.setControlImage(spriteColliderItemImage, _rune.Image);
			spriteColliderScienceImage.gameObject.SetActive(false);
			spriteColliderItemImage.gameObject.SetActive(true);
			
			goGlow.SetActive(true);
			// The glow colour is reset to black before the rune's FType tint is applied.
			goGlow.GetComponent<UISprite>().color = KHAWUIHelper.SetColor(0f, 0f, 0f, 255f);
			goGlow.GetComponent<UISprite>().setItemBGColor(_rune.FType, 0.75f);
			
			return this;
		}

		public ReportScoutingPremiumItemCard SetPremiumItem(int premiumItemId, int premiumItemType, float amount, int houseOfShadowsLevel, bool isBonus = true)
		{
			_isBonus = isBonus;

			_bonusType = Defaults.BonusType;
			_material = Defaults.HeroMaterialsStatic;
			_rune = Defaults.Runes;

			goGlow.SetActive(false);

			// An unknown id falls back to the default premium item.
			if(GameStateStatic.premiumItemsDict.ContainsKey(premiumItemId))
			{
				_premiumItem = GameStateStatic.premiumItemsDict[premiumItemId];
			}
			else
			{
				_premiumItem = Defaults.PremiumItems;
			}

			// The science is used only to choose the icon when the premium item has none.
			Science science = premiumItemType.getScienceByBonusTypeAndAmount(amount);

			if(GameStateStatic.bonusTypesDict.ContainsKey(premiumItemType))
			{
				_bonusType = GameStateStatic.bonusTypesDict[premiumItemType];
			}
			
			// An item needs an Id above 0 and a non-empty icon to win; otherwise the science is
			// tried, then the bonus type image.
			if(_premiumItem.Id > 0 && _premiumItem.Icon != null && _premiumItem.Icon != string.Empty)
			{
				KHAWUIHelper.setControlImage(spriteColliderItemImage, _premiumItem.Icon);
				spriteColliderScienceImage.gameObject.SetActive(false);
				spriteColliderItemImage.gameObject.SetActive(true);
			}
			else if(science.Id > 0)
			{
				KHAWUIHelper.setControlImage(spriteColliderScienceImage, science.Image);
				spriteColliderScienceImage.gameObject.SetActive(true);
				spriteColliderItemImage.gameObject.SetActive(false);
			}
			else if(_bonusType.Id > 0 && _bonusType.Image != null && _bonusType.Image != string.Empty)
			{
				KHAWUIHelper.setControlImage(spriteColliderItemImage, _bonusType.Image);
				spriteColliderScienceImage.gameObject.SetActive(false);
				spriteColliderItemImage.gameObject.SetActive(true);
			}
			else
			{
				spriteColliderScienceImage.gameObject.SetActive(false);
				spriteColliderItemImage.gameObject.SetActive(true);
				KHAWUIHelper.setControlImage(spriteColliderItemImage, "prem_item_plug");
			}
			
			_amount = amount;
			
			return this;
		}

		

		public override void HideControl()
		{
			base.HideControl();
		}

		private string getDescriptionLabelText(ManagedLabel mLabel)
		{
			string retVal = null;

			if(_bonusType.Id > 0 && _isBonus)
			{
				retVal = _bonusType.GetDescription();

				// Only text with a {0} slot gets the amount. Text containing % treats the amount
				// as a fraction, so 0.15 shows as 15; otherwise 2.6 rounds to 3.
				if(retVal.Contains("{0}"))
				{
					float parsedInt;

					if(retVal.Contains("%"))
					{
						parsedInt = _amount * 100f;
					}
					else
					{
						parsedInt = _amount;
					}

					retVal = string.Format(retVal, Mathf.RoundToInt(parsedInt));
				}
			}
			else if(_material.Id > 0)
			{
				retVal = _material.GetName() + "\n(" + _material.GetTypeName() + ")";
			}
			else if(_rune.Id > 0)
			{
				retVal = _rune.GetName() + " " + _rune.Level + " " + Localization.Get("LVL");
			}
			else if(_premiumItem.Id > 0)
			{
				// The amount is printed as is; e.g. 3 gives a second line reading (x3).
				retVal = _premiumItem.GetName() + "\n(x" + _amount + ")";
			}
			
			return retVal;
		}
	}
}
