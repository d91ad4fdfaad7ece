/*
 * Drives the troop details window opened from a troop card. SetUnitBuyCard loads one troop: it
 * hides the stat tooltips, fills the name, description and image, shows the upgrade button and the
 * destruction row only where they apply, and caches the troop's bonuses. The label getter methods
 * then read that troop and the cached bonuses. The close and upgrade buttons act through
 * parentControl, which SetParentControl must set first; the stats buttons toggle their tooltips.
 */
using System;
using UnityEngine;

using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.building_info;
using dalbelix.ui.popups;
using dalbelix.ui.troop_upgrade;

namespace dalbelix.ui.troop_shop
{
	/// <summary>
	/// The parent that opens this window owns it; closing asks the parent to close it.
	/// </summary>
	public class UnitDetailsWindow : dalbelix.components.Control
	{
		[SerializeField]
		dalbelix.components.ManagedLabel lblUnitNameLabel;
		[SerializeField]
		dalbelix.components.ManagedLabel lblUnitDescriptionLabel;
		[SerializeField]
		UISprite spriteUnitImage;

		[SerializeField]
		UISprite spriteTrapImageBig;
		[SerializeField]
		UISprite spriteTrapImageSmall;
		[SerializeField]
		GameObject goTrapBg;

		[SerializeField]
		GameObject goDestruction;

		[SerializeField]
		GameObject goBottomBlock;

		[SerializeField]
		GameObject goUpgradeButton;

		[SerializeField]
		GameObject goDescriptionPanel;

		[SerializeField]
		GameObject goStatsAttackToolTip;

		[SerializeField]
		GameObject goStatsDestructToolTip;

		[SerializeField]
		GameObject goStatsDefenceToolTip;

		[SerializeField]
		GameObject goStatsOtherToolTip;

		private Troop _unit;

		private float attackBonus;
		private float destructionBonus;
		private float defenceBonus;
		private float upkeepBonus;
		private float speedBonus;
		private float capacityBonus;

		/// <summary>
		/// Public selection count kept with the window state.
		/// </summary>
		public int _selectedCount;

		private dalbelix.components.Control parentControl;

		public override dalbelix.components.ControlType getType()
		{
			return dalbelix.components.ControlType.Window;
		}

		/// <summary>
		/// Hides tooltips only where they are assigned, so a window without some of them still
		/// loads. Every load starts with all tooltips closed.
		/// </summary>
		public void SetUnitBuyCard(Troop troop)
		{
			if (this.goStatsAttackToolTip != null)
			{
				this.goStatsAttackToolTip.SetActive(false);
			}

			if (this.goStatsDestructToolTip != null)
			{
				this.goStatsDestructToolTip.SetActive(false);
			}

			if (this.goStatsDefenceToolTip != null)
			{
				this.goStatsDefenceToolTip.SetActive(false);
			}

			if (this.goStatsOtherToolTip != null)
			{
				this.goStatsOtherToolTip.SetActive(false);
			}

			_unit = troop;

			lblUnitNameLabel.setServerString(_unit.Name);
			lblUnitDescriptionLabel.setServerString(_unit.Description2);

			if (_unit.IsTrap == 1)
			{
				this.spriteUnitImage.gameObject.SetActive(false);
				this.goTrapBg.SetActive(true);
				dalbelix.components.KHAWUIHelper.setControlImageAndRestrictImageSize(this.spriteTrapImageBig, _unit.GetTrapImageBig());
				dalbelix.components.KHAWUIHelper.setControlImageAndRestrictImageSize(this.spriteTrapImageSmall, _unit.GetTrapImageSmall());
			}
			else
			{
				this.spriteUnitImage.gameObject.SetActive(true);
				this.goTrapBg.SetActive(false);
				dalbelix.components.KHAWUIHelper.setControlImage(this.spriteUnitImage, _unit.Image);
			}

			// The upgrade button is shown only for troops listed in the upgrade order.
			if (!TroopHelper.getUpgradeOrder().Contains(_unit.Id))
			{
				this.goUpgradeButton.SetActive(false);
			}
			else
			{
				this.goUpgradeButton.SetActive(true);
			}

			// With a destruction stat the row is shown and the bottom block moves down to y -80 to
			// make room. Without it the block sits at y -30.
			if (_unit.Destruction > 0)
			{
				goDestruction.SetActive(true);
				this.goBottomBlock.transform.localPosition = new Vector3(10, -80, 0);
			}
			else
			{
				goDestruction.SetActive(false);
				this.goBottomBlock.transform.localPosition = new Vector3(10, -30, 0);
			}

			attackBonus = _unit.getAttackBonus();

			destructionBonus = _unit.getDestructionBonus();

			defenceBonus = _unit.getDefenceBonus();

			upkeepBonus = _unit.getUpkeepBonus();

			speedBonus = _unit.getSpeedBonus();

			capacityBonus = _unit.getCapacityBonus();

			// Upkeep is negated before display, so a negative upkeep bonus from the troop is shown
			// with "+" and a positive one without it.
			upkeepBonus = upkeepBonus * (-1);
		}

		/// <summary>
		/// Only the two shop parent types are asked to close the details. With any other parent
		/// nothing closes, but the click still returns true.
		/// </summary>
		protected override bool controlCloseButtonClick(GameObject go)
		{
			if (this.parentControl.GetComponent<TroopShopControl>())
			{
				this.parentControl.GetComponent<TroopShopControl>().CloseDetailInfo();
			}
			else if (this.parentControl.GetComponent<TroopShopWindow>())
			{
				this.parentControl.GetComponent<TroopShopWindow>().CloseDetailInfo();
			}

			return true;
		}

		public UnitDetailsWindow SetParentControl(dalbelix.components.Control control)
		{
			this.parentControl = control;
			return this;
		}

		/// <summary>
		/// Toggles the description panel; for a troop with Id below 1 it does nothing and returns
		/// false.
		/// </summary>
		bool unitFAQButtonClick(GameObject go)
		{
			if (_unit.Id < 1)
			{
				return false;
			}

			if (!goDescriptionPanel.activeSelf)
			{
				goDescriptionPanel.SetActive(true);
			}
			else
			{
				goDescriptionPanel.SetActive(false);
			}

			return true;
		}

		bool upgradeButtonClick(GameObject go)
		{
			if (_unit.Id < 1)
			{
				return false;
			}

			// A war academy found in the city (Id above 0) is required. The upgrade control opens
			// with this window as its parent; without the academy, a small assistant message with
			// an OK button is shown.
			if (getCity().getCityBuildingByType(CommonConstants.BuildingType.WAR_ACADEMY).Id > 0)
			{
				dalbelix.components.Controls.get<TroopUpgradeControl>(null).SetParentControl(this).SetTroop(_unit).ShowControl();
			}
			else
			{
				dalbelix.components.Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("NEED_BUILD_WAR_ACADEMY"), Localization.Get("OK"), null).ShowControl();
			}

			return true;
		}

		string getAttackCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.Attack.ToString();
		}

		/// <summary>
		/// Bonus getters give null at zero; otherwise they give the percent text in parentheses,
		/// with "+" only for positive values.
		/// </summary>
		string getBonusAttackCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.attackBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.attackBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.attackBonus) + ")";

			return bonus;
		}

		string getDestructionCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.Destruction.ToString();
		}

		string getBonusDestructionCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.destructionBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.destructionBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.destructionBonus) + ")";

			return bonus;
		}

		string getDefenceInfantryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.DefenceInf.ToString();
		}

		string getBonusDefenceInfantryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.defenceBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.defenceBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.defenceBonus) + ")";

			return bonus;
		}

		string getDefenceArtilleryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.DefenceCav.ToString();
		}

		/// <summary>
		/// All four defence bonus getters share the single cached defenceBonus.
		/// </summary>
		string getBonusDefenceArtilleryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.defenceBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.defenceBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.defenceBonus) + ")";

			return bonus;
		}

		string getDefenceMachineryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.DefenceRan.ToString();
		}

		string getBonusDefenceMachineryCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.defenceBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.defenceBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.defenceBonus) + ")";

			return bonus;
		}

		string getDefenceAviationCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.DefenceMag.ToString();
		}

		string getBonusDefenceAviationCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.defenceBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.defenceBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.defenceBonus) + ")";

			return bonus;
		}

		string getSpeedCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.Speed.ToString();
		}

		string getBonusSpeedCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.speedBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.speedBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.speedBonus) + ")";

			return bonus;
		}

		string getCapacityCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.Capacity.ToString();
		}

		string getBonusCapacityCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.capacityBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.capacityBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.capacityBonus) + ")";

			return bonus;
		}

		string getUpkeepCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			return this._unit.Upkeep.ToString();
		}

		string getBonusUpkeepCountLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.upkeepBonus == 0)
			{
				return null;
			}

			string bonus = "(";

			if (this.upkeepBonus > 0)
			{
				bonus += "+";
			}

			bonus += DALBELIXHelper.PercentsAsString(this.upkeepBonus) + ")";

			return bonus;
		}

		/// <summary>
		/// The attack and destruction tooltips are each flipped, so they stay in step because
		/// SetUnitBuyCard starts them both hidden.
		/// </summary>
		bool attackStatsButtonClick(GameObject go)
		{
			this.goStatsAttackToolTip.SetActive(!this.goStatsAttackToolTip.activeSelf);
			this.goStatsDestructToolTip.SetActive(!this.goStatsDestructToolTip.activeSelf);
			return true;
		}

		bool defenceStatsButtonClick(GameObject go)
		{
			this.goStatsDefenceToolTip.SetActive(!this.goStatsDefenceToolTip.activeSelf);
			return true;
		}

		bool otherStatsButtonClick(GameObject go)
		{
			this.goStatsOtherToolTip.SetActive(!this.goStatsOtherToolTip.activeSelf);
			return true;
		}
	}
}
