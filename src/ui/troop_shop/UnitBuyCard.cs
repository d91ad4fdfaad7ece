/*
 * Drives one selectable card in the troop shop and troop upgrade lists. SetUnit fills it for
 * buying, with owned and queued counts and a countdown; SetUnitUpgrade fills it for upgrading.
 * Both set up the images and then call SetLevelAndUpgrades, which sets the level text and, on
 * upgrade cards only, the attack/defence panels and the blocked or max-level marker. The label
 * getter methods read the fields these setters leave behind, so a setter must run before the
 * labels are read. UpdateControl rebuilds the card from the stored unit in whichever mode it was
 * last given, and selection is reported to parentControl, which must be set through
 * SetParentControl first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.building_info;
using dalbelix.ui.popups;
using dalbelix.ui.troop_upgrade;

namespace dalbelix.ui.troop_shop
{
	/// <summary>
	/// A card has one of two modes, chosen by the last setter called, and isUpgradeCard records
	/// which one so that UpdateControl can repeat it.
	/// </summary>
	public class UnitBuyCard : dalbelix.components.Control
	{
		[SerializeField]
		UISprite spriteCardImage;

		[SerializeField]
		UISprite spriteTrapImageBig;
		[SerializeField]
		UISprite spriteTrapImageSmall;
		[SerializeField]
		GameObject goTrapBg;

		[SerializeField]
		GameObject goBlockImage;
		[SerializeField]
		GameObject goLevelMaxImage;

		[SerializeField]
		GameObject goFAQButton;

		[SerializeField]
		GameObject goTime;
		[SerializeField]
		GameObject goProgressTimeLabel;

		[SerializeField]
		GameObject goAttackPanel;
		[SerializeField]
		GameObject goDefencePanel;

		[SerializeField]
		GameObject goAttackBlock;

		[SerializeField]
		GameObject goDestructionBlock;

		[SerializeField]
		GameObject goBottomBlock;

		private Troop _unit;

		/// <summary>
		/// Taken from the unit in SetUnit and returned unchanged by getRestrictions; SetUnitUpgrade
		/// leaves whatever the previous SetUnit stored.
		/// </summary>
		private List<TroopRestriction> _restrictions = new List<TroopRestriction>();

		/// <summary>
		/// Count from the city of restrictions the unit still needs; any value above zero shows the
		/// block image in buy mode.
		/// </summary>
		private int _neededRestrictionsCount;

		/// <summary>
		/// Text such as "3 (+x%)" built from the current attack upgrade; it is empty when no
		/// current attack upgrade research is found.
		/// </summary>
		private string attack = string.Empty;
		private int unitCount;
		private int unitProcessCount;

		/// <summary>
		/// Sum of the current attack and defence upgrade levels; zero hides the level suffix in the
		/// name label.
		/// </summary>
		private int currentLevel;
		private string defence = string.Empty;

		private bool isUpgradeCard;

		private float attackBonus;
		private float destructionBonus;
		private float defenceBonus;
		private float upkeepBonus;
		private float speedBonus;
		private float capacityBonus;

		private dalbelix.components.Control parentControl;

		public override dalbelix.components.ControlType getType()
		{
			return dalbelix.components.ControlType.SliderCard;
		}

		/// <summary>
		/// Fills the card for buying and returns this so calls can be chained. Every visual that
		/// this path may turn on is switched off first, so a reused card keeps nothing from its
		/// previous unit.
		/// </summary>
		public UnitBuyCard SetUnit(Troop unit)
		{
			_unit = unit;
			_neededRestrictionsCount = GameState.selfCity.getNeededUnitRestrictionsCount(_unit);
			_restrictions = _unit.GetTroopRestriction();

			goTime.SetActive(false);

			goAttackPanel.SetActive(false);
			goDefencePanel.SetActive(false);

			goLevelMaxImage.SetActive(false);


			isUpgradeCard = false;

			unitCount = 0;
			unitProcessCount = 0;

			Dictionary<int, CityBuildingQueueProduction> processQueues = GameState.selfCity.productionTroops();
			Dictionary<int, CityTroop> cityTroops = GameState.selfCity.troops();

			// Traps show two size-restricted trap sprites on their own background in place of the
			// card image.
			if (_unit.IsTrap == 1)
			{
				this.spriteCardImage.gameObject.SetActive(false);
				this.goTrapBg.SetActive(true);
				dalbelix.components.KHAWUIHelper.setControlImageAndRestrictImageSize(this.spriteTrapImageBig, _unit.GetTrapImageBig());
				dalbelix.components.KHAWUIHelper.setControlImageAndRestrictImageSize(this.spriteTrapImageSmall, _unit.GetTrapImageSmall());
			}
			else
			{
				this.spriteCardImage.gameObject.SetActive(true);
				this.goTrapBg.SetActive(false);
				dalbelix.components.KHAWUIHelper.setControlImage(this.spriteCardImage, _unit.GetImageCard());
				dalbelix.components.KHAWUIHelper.SetSpriteBlocked(false, spriteCardImage.gameObject);
			}

			if (_neededRestrictionsCount > 0)
			{
				this.goBlockImage.SetActive(true);
			}
			else
			{
				this.goBlockImage.SetActive(false);
			}

			// Owned count stays 0 when the city has no entry for the unit or the entry holds no
			// troops.
			if (cityTroops.ContainsKey(_unit.Id))
			{
				if (cityTroops[_unit.Id].TroopCount > 0)
				{
					unitCount = cityTroops[_unit.Id].TroopCount;
				}
			}

			if (processQueues.ContainsKey(_unit.Id))
			{
				unitProcessCount = processQueues[_unit.Id].TroopCount;

				// BuildTime minus StartTime gives the full duration, and elapsed time is truncated
				// to whole units. Example: start 1000, build 1600, server time 1250.7 gives total
				// 600, elapsed 250, so the countdown starts at 350.
				float totalTime = processQueues[_unit.Id].BuildTime - processQueues[_unit.Id].StartTime;
				float currentTime = (int) (GameState.currentServerTime - processQueues[_unit.Id].StartTime);

				this.goProgressTimeLabel.GetComponent<dalbelix.components.KHAWUICountDown>().time = totalTime - currentTime;
				this.goProgressTimeLabel.GetComponent<dalbelix.components.KHAWUICountDown>().start();

				this.goTime.SetActive(true);
			}

			this.SetLevelAndUpgrades();

			return this;
		}

		/// <summary>
		/// Fills the card for upgrading; there is no countdown or owned count, and the block and
		/// max images are left for SetLevelAndUpgrades to decide. Traps here use the unit's plain
		/// Image, not the trap art.
		/// </summary>
		public UnitBuyCard SetUnitUpgrade(Troop unit)
		{
			_unit = unit;

			goTime.SetActive(false);

			goAttackPanel.SetActive(false);
			goDefencePanel.SetActive(false);

			goBlockImage.SetActive(false);
			goLevelMaxImage.SetActive(false);

			if (this._unit.IsTrap == 1)
			{
				this.spriteCardImage.gameObject.SetActive(true);
				this.goTrapBg.SetActive(false);
				dalbelix.components.KHAWUIHelper.setControlImage(this.spriteCardImage, this._unit.Image);
			}
			else
			{
				this.spriteCardImage.gameObject.SetActive(true);
				this.goTrapBg.SetActive(false);
				dalbelix.components.KHAWUIHelper.setControlImage(this.spriteCardImage, _unit.GetImageCard());
			}
			dalbelix.components.KHAWUIHelper.SetSpriteBlocked(false, spriteCardImage.gameObject);

			isUpgradeCard = true;

			unitCount = 0;
			unitProcessCount = 0;

			SetLevelAndUpgrades();

			return this;
		}

		/// <summary>
		/// Looks up the current attack research (kind 1) and defence research (kind 2). When one is
		/// found, its level and bonus go into the text and the level is added to currentLevel. The
		/// upgrade and research variables then advance to the next upgrade unless the current one
		/// is the last, so the later panel and restriction checks refer to the next step. Example:
		/// attack level 2 and defence level 3 give currentLevel 5.
		/// </summary>
		private void SetLevelAndUpgrades()
		{
			currentLevel = 0;

			TroopUpgrade attackUpgrade = Defaults.TroopUpgrade;
			int attackLevel = 0;

			Research attackResearch = ResearchHelper.GetUnitUpgradeResearch(_unit.Id, 1);
			// An Id below 1 means no current research; a second lookup with an extra argument of 1
			// supplies the upgrade used for panels and restrictions, and the level stays 0.
			if (attackResearch.Id < 1)
			{
				attack = string.Empty;

				attackResearch = ResearchHelper.GetUnitUpgradeResearch(_unit.Id, 1, 1);
				if (attackResearch.Id > 0)
				{
					attackUpgrade = attackResearch.GetUpgrade();
				}
			}
			else
			{
				attackUpgrade = attackResearch.GetUpgrade();

				attack = attackUpgrade.UpgradeLevel.ToString() + " (+" + DALBELIXHelper.PercentsAsString(attackUpgrade.GetCurrentUpgradeBonus()) + ")";

				attackLevel = attackUpgrade.UpgradeLevel;
				currentLevel += attackLevel;

				// After this step attackUpgrade may be the next upgrade, while attackLevel still
				// holds the current level; the max check below uses both.
				if (!attackResearch.GetUpgrade().IsLastUpgrade())
				{
					attackUpgrade = attackResearch.GetUpgrade().GetNextUpgrade();
					attackResearch = attackUpgrade.GetUnitUpgradeResearch();
				}
			}

			TroopUpgrade defenceUpgrade = Defaults.TroopUpgrade;
			int defenceLevel = 0;

			Research defenceResearch = ResearchHelper.GetUnitUpgradeResearch(_unit.Id, 2);
			if (defenceResearch.Id < 1)
			{
				defence = string.Empty;

				defenceResearch = ResearchHelper.GetUnitUpgradeResearch(_unit.Id, 2, 1);
				if (defenceResearch.Id > 0)
				{
					defenceUpgrade = defenceResearch.GetUpgrade();
				}
			}
			else
			{
				defenceUpgrade = defenceResearch.GetUpgrade();

				defence = defenceUpgrade.UpgradeLevel.ToString() + " (+" + DALBELIXHelper.PercentsAsString(defenceUpgrade.GetCurrentUpgradeBonus()) + ")";

				defenceLevel = defenceUpgrade.UpgradeLevel;
				currentLevel += defenceLevel;

				if (!defenceResearch.GetUpgrade().IsLastUpgrade())
				{
					defenceUpgrade = defenceResearch.GetUpgrade().GetNextUpgrade();
					defenceResearch = defenceUpgrade.GetUnitUpgradeResearch();
				}
			}

			// Only upgrade cards show panels and markers; in buy mode SetUnit alone decides the
			// block image.
			if (isUpgradeCard)
			{
				// A panel appears only when the upgrade that is held (the next or fallback one)
				// exists and is above level 1.
				if (attackUpgrade.Id > 0 && attackUpgrade.UpgradeLevel > 1)
				{
					goAttackPanel.SetActive(true);
				}

				if (defenceUpgrade.Id > 0 && defenceUpgrade.UpgradeLevel > 1)
				{
					goDefencePanel.SetActive(true);
				}

				List<ResearchRestriction> researchRestrictions = new List<ResearchRestriction>();

				if (attackResearch.Id > 0)
				{
					researchRestrictions.AddRange(attackResearch.CheckRestrictions());
				}

				if (defenceResearch.Id > 0)
				{
					foreach (ResearchRestriction rr in defenceResearch.CheckRestrictions())
					{
						// Restrictions are merged without duplicates, relying on the list's
						// Contains check.
						if (!researchRestrictions.Contains(rr))
						{
							researchRestrictions.Add(rr);
						}
					}
				}

				if (_unit.GetNeededResearchRestrictionByUnitAndBuildingLevelCount() > 0)
				{
					foreach (ResearchRestriction rr in _unit.CheckResearchRestrictionByUnitAndBuildingLevel())
					{
						if (!researchRestrictions.Contains(rr))
						{
							researchRestrictions.Add(rr);
						}
					}
				}

				// Max only when every existing upgrade kind has reached its own max level.
				bool isMaxLevel = (attackUpgrade.Id < 1 || attackLevel >= attackUpgrade.GetMaxUpgradeLevel())
					&& (defenceUpgrade.Id < 1 || defenceLevel >= defenceUpgrade.GetMaxUpgradeLevel());

				// Unmet restrictions take precedence: the card shows the block image even when
				// every level is at max. Max level is marked only when nothing is restricted, and
				// it blocks the sprite.
				if (researchRestrictions != null && researchRestrictions.Count > 0)
				{
					dalbelix.components.KHAWUIHelper.SetSpriteBlocked(false, spriteCardImage.gameObject);

					this.goBlockImage.SetActive(true);
				}
				else if (isMaxLevel)
				{
					dalbelix.components.KHAWUIHelper.SetSpriteBlocked(true, spriteCardImage.gameObject);

					this.goLevelMaxImage.SetActive(true);
				}
			}

			SetControlChanged();
		}

		/// <summary>
		/// Rebuilds the card in its current mode from the stored unit, then repeats the selection
		/// notice so the parent sees the refreshed card if it is toggled on.
		/// </summary>
		public override void UpdateControl()
		{
			if (!isUpgradeCard)
			{
				this.SetUnit(this._unit);
			}
			else
			{
				this.SetUnitUpgrade(this._unit);
			}

			this.OnControlToggle(GetComponent<UIToggle>());

			base.UpdateControl();
		}

		public Troop getUnit()
		{
			return (_unit);
		}

		public int getNeededRestrictionsCount()
		{
			return (_neededRestrictionsCount);
		}

		public List<TroopRestriction> getRestrictions()
		{
			return this._restrictions;
		}

		public UnitBuyCard SetParentControl(dalbelix.components.Control control)
		{
			this.parentControl = control;
			return this;
		}

		/// <summary>
		/// Returns false for a unit with Id below 1. Otherwise it forces the card's toggle on,
		/// reports the selection, and asks the first matching parent type to open details. If no
		/// parent type matches, nothing opens, but true is still returned.
		/// </summary>
		public bool OpenTroopInfo()
		{
			if (_unit.Id < 1)
			{
				return false;
			}

			if (!GetComponent<UIToggle>().value)
			{
				GetComponent<UIToggle>().value = true;
			}

			this.OnControlToggle(GetComponent<UIToggle>());

			if (this.parentControl.GetComponent<TroopShopControl>())
			{
				this.parentControl.GetComponent<TroopShopControl>().OpenDetailInfo(this._unit);
			}
			else if (this.parentControl.GetComponent<TroopShopWindow>())
			{
				this.parentControl.GetComponent<TroopShopWindow>().OpenDetailInfo(this._unit);
			}
			else if (this.parentControl.GetComponent<TroopUpgradeControl>())
			{
				this.parentControl.GetComponent<TroopUpgradeControl>().OpenDetailInfo(this._unit);
			}

			return true;
		}

		/// <summary>
		/// Gives null for a unit with Id below 1. Otherwise it returns the plain name at level 0,
		/// or the name followed by the localized level word and currentLevel, for example "Name
		/// (LEVEL 5)".
		/// </summary>
		string getNameLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			if (_unit.Id < 1)
			{
				return null;
			}

			if (currentLevel == 0)
			{
				return _unit.GetName();
			}

			return _unit.GetName() + " (" + Localization.Get("LEVEL") + " " + currentLevel.ToString() + ")";
		}

		/// <summary>
		/// Gives null on upgrade cards and when the city owns none, so only a buy card shows the
		/// owned count.
		/// </summary>
		string getTroopCountText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.unitCount < 1 || this.isUpgradeCard)
			{
				return null;
			}

			return this.unitCount.ToString();
		}

		string getTroopProcessCountText(dalbelix.components.ManagedLabel mLabel)
		{
			if (this.unitProcessCount < 1 || this.isUpgradeCard)
			{
				return null;
			}

			// Queued units are shown as an addition, for example "+ 4".
			return "+ " + this.unitProcessCount.ToString();
		}

		string getAttackLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return attack;
		}

		string getDefenceLabelText(dalbelix.components.ManagedLabel mLabel)
		{
			return defence;
		}

		/// <summary>
		/// Clears the unit to the default troop and resets the toggle components before the base
		/// reset.
		/// </summary>
		public override void ResetControl()
		{
			this._unit = Defaults.Troop;

			GetComponent<UIToggle>().ResetControl();
			GetComponent<UIToggledObjects>().ResetControl();
			base.ResetControl();
		}

		public override void ShowControl()
		{
			this.OnControlToggle(GetComponent<UIToggle>());

			base.ShowControl();
		}

		/// <summary>
		/// Only a toggle turning on reports to the parent; turning off sends nothing.
		/// </summary>
		public override void OnControlToggle(UIToggle toggle)
		{
			if (toggle.value)
			{
				this.parentControl.OnToggleControl(this);
			}
		}

		bool backgroundSelectedClick(GameObject go)
		{
			return this.OpenTroopInfo();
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
		/// Every bonus getter follows this pattern: null at zero, otherwise the percent text in
		/// parentheses, with "+" added only for positive values.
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
		/// The four defence bonus getters all read the single defenceBonus value.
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
	}
}
