/*
 * Shows one entry of an army-movement card in one of three modes: a player (avatar, VIP badge and
 * summed bonuses), a specific troop (icon, level and count) or a troop type (type icon only). Each
 * Set method resets the fields that belong to the other modes to their Defaults placeholders, so
 * the Set method called last decides what the text getters and UpdateControl see. Most displayed
 * details depend on the house-of-shadows level passed in: below fixed thresholds the getters
 * return "???" or a rough count instead of the real value. Bonuses are rebuilt on every
 * UpdateControl and handed to the report table when the bonus button is clicked.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
	public class ArmyMovingUnitCard : Control
	{
		[SerializeField]
		private ManagedLabel lblItemName;
		[SerializeField]
		private UISprite spriteIcon;
		[SerializeField]
		private UISprite spriteTypeIcon;
		[SerializeField]
		private GameObject goLevelBG;
		[SerializeField]
		private UISprite spriteUserImage;
		[SerializeField]
		private UISprite spriteVipImage;
		[SerializeField]
		private GameObject goBorderVipImage;
		[SerializeField]
		private GameObject goUserBonusesButton;

		/// <summary>
		/// Bonus type mapped to the summed amount for the shown user; UpdateControl rebuilds it and
		/// the bonus button passes it to the report table.
		/// </summary>
		private Dictionary<int, float> _bonuses = new Dictionary<int, float>();
		private int _count;
		private int _level;
		private int _houseOfShadowsLevel;
		private string _name;
		private bool _onlyAttackerBonuses;
		/// <summary>
		/// The Defaults placeholders mean "nothing set"; the getters detect them by an Id below 1
		/// and then return null.
		/// </summary>
		private Troop _troop = Defaults.Troop;
		private User user = Defaults.User;
		private City city = Defaults.City;
		/// <summary>
		/// Indexed by VIP level minus one; SetUserVip hides every entry and then shows only the one
		/// for the current level.
		/// </summary>
		public List<GameObject> VipNums = new List<GameObject>();

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Player mode: subscribes this card to user bonus data so UpdateControl reruns on changes,
		/// hides both troop icons and shows the avatar. Resetting the troop makes getItemNameText
		/// return null.
		/// </summary>
		public ArmyMovingUnitCard SetUser(int userId, int cityId, int houseOfShadowsLevel, bool onlyAttackerBonuses = false)
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, 0, "UpdateControl");
			_troop = Defaults.Troop;
			user = getUserById(userId);
			city = getCityById(cityId);
			_houseOfShadowsLevel = houseOfShadowsLevel;
			_onlyAttackerBonuses = onlyAttackerBonuses;
			spriteIcon.gameObject.SetActive(false);
			spriteTypeIcon.gameObject.SetActive(false);
			spriteUserImage.gameObject.SetActive(true);
			KHAWUIHelper.setControlImage(spriteUserImage, UserExt.getUserAvatarName(user));
			SetUserVip();
			return this;
		}

		/// <summary>
		/// Troop mode: clearing user and city makes the player and city getters return null and
		/// makes UpdateControl skip the bonus step.
		/// </summary>
		public ArmyMovingUnitCard SetTroop(int troopId, int level, int count, int houseOfShadowsLevel)
		{
			user = Defaults.User;
			city = Defaults.City;
			spriteIcon.gameObject.SetActive(true);
			spriteTypeIcon.gameObject.SetActive(false);
			spriteUserImage.gameObject.SetActive(false);
			_troop = GameStateStatic.troopsDict[troopId];
			_level = level;
			_count = count;
			_houseOfShadowsLevel = houseOfShadowsLevel;
			KHAWUIHelper.setControlImage(spriteIcon, TroopExt.GetImageIcon(_troop));
			string empty = string.Empty;
			// The level badge needs house level 19 or more and a known level, e.g. level 0 hides
			// it even at house level 25.
			if (_houseOfShadowsLevel > 18 && _level > 0)
			{
				goLevelBG.SetActive(true);
				empty = $" {_level} {Localization.Get("LVL")}";
			}
			else
			{
				goLevelBG.SetActive(false);
			}
			_name = TroopExt.GetName(_troop);
			return this;
		}

		/// <summary>
		/// Troop-type mode: only the type icon is shown. For a type other than 1, 2, 3 or 11 no
		/// image is set, so the sprite keeps its previous image.
		/// </summary>
		public ArmyMovingUnitCard SetTroopType(int troopType, int houseOfShadowsLevel)
		{
			user = Defaults.User;
			city = Defaults.City;
			spriteIcon.gameObject.SetActive(false);
			spriteTypeIcon.gameObject.SetActive(true);
			spriteUserImage.gameObject.SetActive(false);
			_troop = Defaults.Troop;
			_houseOfShadowsLevel = houseOfShadowsLevel;
			switch (troopType)
			{
				case 1:
					KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_infantry");
					break;
				case 2:
					KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_light_vech");
					break;
				case 3:
					KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_heavy_vech");
					break;
				case 11:
					KHAWUIHelper.setControlImage(spriteTypeIcon, "icon_type_attack_units_aviation");
					break;
			}
			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();
			UpdateControl();
		}

		public override void UpdateControl()
		{
			// Only player cards carry bonuses.
			if (user.Id > 0)
			{
				_bonuses.Clear();
				List<UserBonus> source = (from x in GameState.userBonusList
					where x.UserId == user.Id
					select x).ToList();
				// Keeps only the bonus types listed in Bonus.attackBonuses.
				if (_onlyAttackerBonuses)
				{
					source = (from x in source
						where Bonus.attackBonuses.Contains(x.BonusType)
						select x).ToList();
				}
				// Entries sharing a bonus type are summed, e.g. two rows of 5 and 3 for one type
				// give 8.
				foreach (UserBonus item in source)
				{
					if (_bonuses.ContainsKey(item.BonusType))
					{
						_bonuses[item.BonusType] += item.BonusAmount;
					}
					else
					{
						_bonuses.Add(item.BonusType, item.BonusAmount);
					}
				}
				// The bonus button needs house level 23 or more and at least one bonus.
				goUserBonusesButton.SetActive(_houseOfShadowsLevel > 22 && _bonuses.Count > 0);
			}
			base.UpdateControl();
		}

		private void SetUserVip()
		{
			Vip currentVip = UserExt.getCurrentVip(user);
			// The VIP border shows only while the VIP is active by its expiry date and has a
			// positive id and level; FType 1 and 2 pick different icons.
			if (VipExt.isVipActive(currentVip, UserExt.getVipInfo(user).ExpireDate) && currentVip.Id > 0 && currentVip.Level > 0)
			{
				goBorderVipImage.SetActive(true);
				if (currentVip.FType == 1)
				{
					KHAWUIHelper.setControlImage(spriteVipImage, "gui_icon_vip_mob");
				}
				else if (currentVip.FType == 2)
				{
					KHAWUIHelper.setControlImage(spriteVipImage, "gui_icon_prestige_mob");
				}
				foreach (GameObject vipNum in VipNums)
				{
					vipNum.SetActive(false);
				}
				// Guards the index: level 3 needs at least three entries and then shows
				// VipNums[2]; a level above the entry count shows no number.
				if (VipNums.Count >= currentVip.Level)
				{
					VipNums[currentVip.Level - 1].SetActive(true);
				}
			}
			else
			{
				goBorderVipImage.SetActive(false);
			}
		}

		private string getItemNameText(ManagedLabel mLabel)
		{
			// No troop gives null; the name stays hidden as "???" until house level 19.
			if (_troop.Id < 1)
			{
				return null;
			}
			if (_houseOfShadowsLevel < 19)
			{
				return "???";
			}
			return _name;
		}

		private string getPlayerNameText(ManagedLabel mLabel)
		{
			if (user.Id < 1)
			{
				return null;
			}
			// The login is shown from house level 3 upward.
			if (_houseOfShadowsLevel > 2)
			{
				return user.Login;
			}
			return "???";
		}

		protected override string getCityNameText(ManagedLabel mLabel)
		{
			// Subscribes the label to city data so it refreshes when the city changes.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			if (city.Id < 1)
			{
				return null;
			}
			return CityExt.GetName(city);
		}

		private string getCityCoordLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			if (city.Id < 1)
			{
				return null;
			}
			// Coordinates are shown from house level 5 upward.
			if (_houseOfShadowsLevel > 4)
			{
				return $"({CityExt.GetCoordString(city)})";
			}
			return "???";
		}

		private string getLevelText(ManagedLabel mLabel)
		{
			return $"{_level} {Localization.Get("LVL")}";
		}

		private string getCountText(ManagedLabel mLabel)
		{
			// Below 19 the count is hidden, at 19 and 20 it is rough, and from 21 it is exact.
			if (_houseOfShadowsLevel < 19)
			{
				return "???";
			}
			if (_houseOfShadowsLevel < 21)
			{
				return DALBELIXHelper.getRoughlyCount(_count);
			}
			return _count.ToString();
		}

		private bool userBonusesButtonClick(GameObject go)
		{
			// Opens the shared report table with this card's summed bonuses; returns true.
			Controls.get<ReportTableControl>(null).SetUserBonuses(_bonuses).ShowControl();
			return true;
		}
	}
}
