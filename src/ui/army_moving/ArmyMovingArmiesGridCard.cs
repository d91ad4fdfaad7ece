/*
 * Builds a grid of unit cards for one moving army: a card for its owner, an optional hero card,
 * and troop cards when the intelligence level is above 16. SetArmy or SetAllianceArmy must be
 * called before ShowControl, because they set the user, hero and home city ids that ShowControl
 * subscribes with and UpdateControl builds from. An alliance army carries its troops as a JSON
 * string that is parsed into troopsDict, while a regular army's troops are read from
 * GameState.armyTroopsList by army id. After each rebuild the background widget and its collider
 * are resized to the number of card rows, and the parent control, if set, is asked to update.
 */
using System.Collections.Generic;
using synelix.common;
using synelix.exceptions;
using synelix.logger;
using synelix.net;
using com.synelix.json;
using dalbelix;
using dalbelix.components;
using dalbelix.config;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using dalbelix.ui.reports;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
	public class ArmyMovingArmiesGridCard : Control
	{
		[SerializeField] private UISprite spriteUserImage;
		[SerializeField] private UISprite spriteUserVipImage;
		[SerializeField] private GameObject goColliderBG;
		[SerializeField] private GameObject goUserBorderVipImage;
		[SerializeField] private GameObject goGrid;
		/// <summary>
		/// Height of one row of cards, used when UpdateControl sizes the background widget and
		/// collider.
		/// </summary>
		private const int ColliderHeight = 355;
		
		/// <summary>
		/// Level digit objects, where index i shows VIP level i + 1 in SetUserVip.
		/// </summary>
		public List<GameObject> VipNums = new List<GameObject>();
		/// <summary>
		/// Four cards per grid row, the same divisor UpdateControl uses for its row count.
		/// </summary>
		private const int ColumnCount = 4;

		[SerializeField] private GameObject goGlowBlue;
		[SerializeField] private GameObject goGlowRed;
		
		private User user;
		private City city;
		private int intelligenceLevel;
		private bool _myArmy;
		
		/// <summary>
		/// Default instances mark "not set": UpdateControl picks its troop source by whichever of
		/// the two has an Id above zero.
		/// </summary>
		private Army _army = Defaults.Army;
		private ClanAttackArmy _allianceArmy = Defaults.ClanAttackArmy;
		private int userId;
		private int heroId;
		private int homeCityId;
		private bool _attackerBonuses;
		private Control parentControl;
		private List<Control> cards = new List<Control>();
		
		/// <summary>
		/// Troop id to troop count, filled only for alliance armies by parceTroops.
		/// </summary>
		private Dictionary<int, int> troopsDict = new Dictionary<int, int>();

		public override ControlType getType() { return ControlType.SliderCard; }
		
		/// <summary>
		/// Resets the alliance army to its default so that UpdateControl takes the regular army
		/// branch; regular armies always get the blue glow.
		/// </summary>
		public ArmyMovingArmiesGridCard SetArmy(Army army, bool myArmy)
		{
			_allianceArmy = Defaults.ClanAttackArmy;
			_army = army;
			_myArmy = myArmy;
			userId = _army.UserId;
			heroId = _army.HeroId;
			homeCityId = _army.HomeCityId;
			_attackerBonuses = false;

			goGlowBlue.SetActive(true);
			goGlowRed.SetActive(false);
			return this;
		}
		
		
		/// <summary>
		/// Alliance armies are always treated as own, so ShowControl uses intelligence 100 and all
		/// troops are shown. heroId is reset to 0 here and is set again by parceTroops only if the
		/// JSON has a usable heroes block.
		/// </summary>
		public ArmyMovingArmiesGridCard SetAllianceArmy(ClanAttackArmy army, int initiatorUserId)
		{
			_myArmy = true;
			_army = Defaults.Army;
			_allianceArmy = army;
			userId = _allianceArmy.UserId;
			homeCityId = _allianceArmy.HomeCityId;
			_attackerBonuses = true;
			heroId = 0;

			parceTroops();

			// Red glow only when the viewer started the attack and this army belongs to someone
			// else; in every other case the glow is blue.
			if (userId != GameState.selfUserId && initiatorUserId == GameState.selfUserId)
			{
				goGlowBlue.SetActive(false);
				goGlowRed.SetActive(true);
			}
			else
			{
				goGlowBlue.SetActive(true);
				goGlowRed.SetActive(false);
			}
			return this;
		}

		/// <summary>
		/// Every key other than "heroes" is parsed as an int troop id with its string value as the
		/// count, so a key that is not a number makes int.Parse throw. For a repeated id the first
		/// value is kept. Example: {"3":"120","heroes":{"a":7}} gives troopsDict {3:120} and heroId
		/// 7.
		/// </summary>
		private void parceTroops()
		{
			troopsDict.Clear();
			JSONObject json = JSONObject.FromString(_allianceArmy.TroopsJson);

			foreach (string key in json.getKeys())
			{
				if (key == "heroes")
				{
					// The heroes block is skipped whenever the raw JSON text contains "[]"
					// anywhere, not only in the heroes value.
					if (json.has(key) && !_allianceArmy.TroopsJson.Contains("[]"))
					{
						JSONObject jsonHeroes = json.getJSONObject(key);
						if( jsonHeroes != null ) 
						{
							foreach (string key2 in jsonHeroes.getKeys())
							{
								// When several heroes are listed, the last key read wins.
								heroId = jsonHeroes.getInt(key2);
							}
						}
					}
				}
				else
				{
					int troopId = int.Parse(key);
					if (!troopsDict.ContainsKey(troopId))
					{
						troopsDict.Add(troopId, int.Parse(json.getString(key)));
					}
				}
			}
		}

		/// <summary>
		/// The intelligence level is fixed here and is not recomputed on later updates; own armies
		/// get 100, so every threshold below is passed.
		/// </summary>
		public override void ShowControl()
		{
			if (_myArmy)
			{
				intelligenceLevel = 100;
			}
			else
			{
				intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
			}
			// Reads the owner's capital id from the loaded user data, so that user must be present
			// in the game state.
			subscribeToForeignData("city_science", "city_id", getUserById(userId).Capital.ToString());
			subscribeToForeignData("user_vip_info", "user_id", userId.ToString());
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo);

			// Hero subscriptions depend on heroId, which is set by SetArmy or by parceTroops, so
			// one of those must run first.
			if (heroId > 0)
			{
				subscribeToForeignData("hero_user", "user_id", userId.ToString());
				subscribeToForeignData("hero_user_talent", "hero_user_id", heroId.ToString());
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser);
				DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent);
			}

			base.ShowControl();

			UpdateControl();
		}

		/// <summary>
		/// Rebuilds every card on each call instead of updating cards in place.
		/// </summary>
		public override void UpdateControl()
		{
			base.UpdateControl();
			{
				user = getUserById(userId);
				city = getCityById(homeCityId);

				ClearCards();

				ArmyMovingUnitCard ucUser = (ArmyMovingUnitCard) Controls.get<ArmyMovingUnitCard>(goGrid).SetUser(userId, homeCityId, intelligenceLevel, _attackerBonuses);
				ucUser.ShowControl();
				cards.Add(ucUser);

				// The hero card is added only when the hero is found in GameState.heroUsersList;
				// otherwise it is left out without an error.
				if (heroId > 0 && GameState.heroUsersList.Any(x => x.Id == heroId))
				{
					int hLevel = GameState.heroUsersList.Find(x => x.Id == heroId).Level;
					ReportScoutingUnitCard ucHero = (ReportScoutingUnitCard) Controls.get<ReportScoutingUnitCard>(goGrid).SetHero(hLevel, user.Gender);
					ucHero.ShowControl();
					cards.Add(ucHero);
				}

				if (intelligenceLevel > 16)
				{
					// A regular army takes priority, and the alliance branch runs only when _army
					// is still the default.
					if (_army.Id > 0)
					{
						List<ArmyTroop> troops = GameState.armyTroopsList.Where(x => x.ArmyId == _army.Id).ToList();
						foreach (ArmyTroop troopData in troops)
						{
							// The upgrade level is the sum of the attack (type 1) and defence
							// (type 2) research upgrade levels in the home city. For example,
							// attack level 3 and no defence research gives 3.
							int upgLvl = 0;
							TroopUpgrade attackUpgrade = Defaults.TroopUpgrade;
							Research attackResearch = ResearchHelper.GetUnitUpgradeResearchInCity(troopData.TroopId, 1, homeCityId);
							if (attackResearch.Id > 0)
							{
								attackUpgrade = attackResearch.GetUpgrade();
								upgLvl += attackUpgrade.UpgradeLevel;
							}
							TroopUpgrade defenceUpgrade = Defaults.TroopUpgrade;
							Research defenceResearch = ResearchHelper.GetUnitUpgradeResearchInCity(troopData.TroopId, 2, homeCityId);
							if (defenceResearch.Id > 0)
							{
								defenceUpgrade = defenceResearch.GetUpgrade();
								upgLvl += defenceUpgrade.UpgradeLevel;
							}
							
							ArmyMovingUnitCard ucTroops = (ArmyMovingUnitCard) Controls.get<ArmyMovingUnitCard>(goGrid).SetTroop(troopData.TroopId, upgLvl, troopData.TroopCount, intelligenceLevel);
							ucTroops.ShowControl();
							cards.Add(ucTroops);
						}
					}
					else if (_allianceArmy.Id > 0)
					{
						foreach (int key in troopsDict.Keys)
						{
							int upgLvl = 0;
							TroopUpgrade attackUpgrade = Defaults.TroopUpgrade;
							Research attackResearch = ResearchHelper.GetUnitUpgradeResearchInCity(key, 1, homeCityId);
							if (attackResearch.Id > 0)
							{
								attackUpgrade = attackResearch.GetUpgrade();
								upgLvl += attackUpgrade.UpgradeLevel;
							}
							TroopUpgrade defenceUpgrade = Defaults.TroopUpgrade;
							Research defenceResearch = ResearchHelper.GetUnitUpgradeResearchInCity(key, 2, homeCityId);
							if (defenceResearch.Id > 0)
							{
								defenceUpgrade = defenceResearch.GetUpgrade();
								upgLvl += defenceUpgrade.UpgradeLevel;
							}
							
							ArmyMovingUnitCard ucTroops = (ArmyMovingUnitCard) Controls.get<ArmyMovingUnitCard>(goGrid).SetTroop(key, upgLvl, troopsDict[key], intelligenceLevel);
							ucTroops.ShowControl();
							cards.Add(ucTroops);
						}
					}
				}

				goGrid.GetComponent<UIGrid>().Reposition();
				// Rows are the card count divided by four, rounded up. For example, 6 cards give 1
				// + 1 = 2 rows and a height of 25 + 355 × 2 = 735.
				int numPanels = cards.Count / 4;
				if (cards.Count % 4 > 0)
					numPanels = numPanels + 1;
				
				goColliderBG.GetComponent<UIWidget>().height = 25 + (ColliderHeight * numPanels);
				// The collider is placed and sized from the new widget height so that its
				// clickable area follows the resized background.
				goColliderBG.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBG.GetComponent<UIWidget>().height/2f);
				goColliderBG.GetComponent<BoxCollider>().size = new Vector3(goColliderBG.GetComponent<UIWidget>().width, goColliderBG.GetComponent<UIWidget>().height);

				// The parent must carry an ArmyMovingDetailsControl component, which is updated to
				// re-lay itself out around the new height.
				if (parentControl != null)
				{
					parentControl.GetComponent<ArmyMovingDetailsControl>().UpdateControl();
				}
			}
		}

		public override void HideControl()
		{
			ClearCards();
			base.HideControl();
		}

		/// <summary>
		/// Each card is hidden before it is removed, and the list is emptied so that the next
		/// rebuild starts from zero.
		/// </summary>
		private void ClearCards()
		{
			foreach (Control ct in cards)
			{
				ct.HideControl();
				ct.RemoveControl();
			}
			cards.Clear();
		}

		public ArmyMovingArmiesGridCard SetParentControl(Control control)
		{
			this.parentControl = control;
			return this;
		}

		/// <summary>
		/// The border is shown only for an active VIP whose id and level are both above zero. FType
		/// 1 or 2 picks the icon, and any other value leaves the sprite as it was.
		/// </summary>
		private void SetUserVip()
		{
			Vip vip = user.getCurrentVip();
			if (vip.isVipActive(user.getVipInfo().ExpireDate) && vip.Id > 0 && vip.Level > 0)
			{
				goUserBorderVipImage.SetActive(true);

				if (vip.FType == 1)
				{
					KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_vip_mob");
				}
				else if (vip.FType == 2)
				{
					KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_prestige_mob");
				}

				foreach (GameObject go in VipNums)
				{
					go.SetActive(false);
				}
				// Only the digit matching the level is shown; for example, level 3 turns on
				// VipNums[2]. A level above the list size leaves every digit hidden.
				if (VipNums.Count >= vip.Level)
				{
					VipNums[vip.Level-1].SetActive(true);
				}
			}
			else
			{
				goUserBorderVipImage.SetActive(false);
			}
		}

		/// <summary>
		/// Returns null until the user is loaded, and hides the login as "???" at intelligence 2 or
		/// lower.
		/// </summary>
		private string getPlayerNameText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User);
			if (user.Id < 1) return null;
			return intelligenceLevel > 2 ? user.Login : "???";
		}

		protected override string getCityNameText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);
			if (city.Id < 1) return null;
			return city.GetName();
		}

		private string getCityCoordLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City);
			if (city.Id < 1) return null;
			// Coordinates are shown only above intelligence 4.
			return intelligenceLevel > 4 ? string.Format("({0})", city.GetCoordString()) : "???";
		}

		/// <summary>
		/// The march time exists only for alliance armies, so a regular army gets null.
		/// </summary>
		private string getMarchTimeText(ManagedLabel mLabel)
		{
			if (_allianceArmy.Id < 1) return null;
			return _allianceArmy.TimeAtMarch.ToString();
		}
		
		/// <summary>
		/// Opens the own profile for the viewer and the enemy profile for any other loaded user; a
		/// user id of 0 or less opens nothing.
		/// </summary>
		private bool userImageClick(GameObject go)
		{
			if (GameState.selfUserId == user.Id) Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
			else if (user.Id > 0) Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(user.Id).ShowControl();
			return true;
		}
		
		/// <summary>
		/// Opens the premium item popup for item type 29 with the kick text, passing the alliance
		/// army id as a string.
		/// </summary>
		private bool dismissButtonClick(GameObject go)
		{
			Controls.get<BuyOrUsePremiumItemControl>(null).SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(29), Localization.Get("CLAN_ATTACK_KICK_USER"), _allianceArmy.Id.ToString()).ShowControl();
			return true;
		}
	}
}
