/*
 * A card for one army in a clan attack. It shows the player's avatar and VIP badge and a paged
 * grid that switches between the army's heroes and troops and the player's attack bonuses. SetArmy
 * parses TroopsJson into heroIds and troopsDict and filters the player's bonuses into
 * attackBonusList. It then calls setInformButton, which resets the page, computes _maxPages and
 * fills the active grid. The arrow handlers step _pageNum and refill whichever grid is active, and
 * the change button swaps grids.
 */
using System.Collections.Generic;
using System.Linq;
using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.army_moving;
using dalbelix.ui.city_profile;
using dalbelix.ui.popups;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.alliance
{
	public class AllianceAttackDetailsUserCard : Control
	{
		[SerializeField]
		private UISprite spriteUserImage;

		[SerializeField]
		private UISprite spriteUserVipImage;

		[SerializeField]
		private GameObject goUserBorderVipImage;

		[SerializeField]
		private GameObject goArrowPanel;

		[SerializeField]
		private GameObject goTroopsGrid;

		[SerializeField]
		private GameObject goBonusesGrid;

		[SerializeField]
		private GameObject goChangeInformButton;

		[SerializeField]
		private GameObject goDismissDivider;

		/// <summary>
		/// Zero-based page index; page n covers items n*_iconsOnPage up to (n+1)*_iconsOnPage-1.
		/// </summary>
		private int _pageNum;

		private UIGrid troopsGrid;

		private UIGrid bonusGrid;

		/// <summary>
		/// One number object per VIP level; level n shows element n-1.
		/// </summary>
		public List<GameObject> UserVipNums = new List<GameObject>();

		private ClanAttackArmy _army = Defaults.ClanAttackArmy;

		private List<int> heroIds = new List<int>();

		private Dictionary<int, int> troopsDict = new Dictionary<int, int>();

		private List<UserBonus> attackBonusList = new List<UserBonus>();

		private int _iconsOnPage = 5;

		/// <summary>
		/// Set by setInformButton. It is 0 when the active list is empty, so the right arrow never
		/// moves.
		/// </summary>
		private int _maxPages = 1;

		/// <summary>
		/// Stays Defaults.User when the army's user is not in GameState.usersList; avatar and VIP
		/// badge are then left untouched.
		/// </summary>
		private User _attacker = Defaults.User;

		public AllianceAttackDetailsUserCard()
		{
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Caches both grids, resets the hero and troop data, and starts at page 0; the fill
		/// methods use troopsGrid and bonusGrid set here.
		/// </summary>
		public AllianceAttackDetailsUserCard SetArmy(ClanAttackArmy army, int initiatorUserId)
		{
			troopsGrid = goTroopsGrid.GetComponent<UIGrid>();
			bonusGrid = goBonusesGrid.GetComponent<UIGrid>();
			heroIds = new List<int>();
			troopsDict = new Dictionary<int, int>();
			_army = army;
			_pageNum = 0;
			if (GameState.usersList.FindIndex((User x) => x.Id == _army.UserId) >= 0)
			{
				_attacker = getUserById(_army.UserId);
				KHAWUIHelper.setControlImage(spriteUserImage, UserExt.getUserAvatarName(_attacker));
				// The dismiss divider shows only when the viewer started the attack and the army
				// belongs to someone else.
				if (_army.UserId != GameState.selfUserId && initiatorUserId == GameState.selfUserId)
				{
					goDismissDivider.SetActive(true);
				}
				else
				{
					goDismissDivider.SetActive(false);
				}
				Vip currentVip = UserExt.getCurrentVip(_attacker);
				// The badge needs a VIP active by expiry date with positive Id and Level. FType 1
				// and 2 pick a sprite; any other type keeps the previous one.
				if (VipExt.isVipActive(currentVip, UserExt.getVipInfo(_attacker).ExpireDate) && currentVip.Id > 0 && currentVip.Level > 0)
				{
					goUserBorderVipImage.SetActive(true);
					if (currentVip.FType == 1)
					{
						KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_vip_mob");
					}
					else if (currentVip.FType == 2)
					{
						KHAWUIHelper.setControlImage(spriteUserVipImage, "gui_icon_prestige_mob");
					}
					foreach (GameObject vipNum in UserVipNums)
					{
						vipNum.SetActive(false);
					}
					// Levels above the number of entries show no number; level 3 with five entries
					// activates index 2.
					if (UserVipNums.Count >= currentVip.Level)
					{
						UserVipNums[currentVip.Level - 1].SetActive(true);
					}
				}
				else
				{
					goUserBorderVipImage.SetActive(false);
				}
			}
			// The troop grid is made active before setInformButton, so that call takes the troop
			// branch and fills page 0.
			parceTroops();
			parceBonuses();
			goTroopsGrid.SetActive(true);
			goBonusesGrid.SetActive(false);
			setInformButton(goChangeInformButton);
			return this;
		}

		/// <summary>
		/// Every key except "heroes" is a troop id, and its string value is the count; {"12":"40"}
		/// gives troopsDict[12] = 40. int.Parse throws on non-numeric text, and a repeated troop id
		/// keeps its first count.
		/// </summary>
		private void parceTroops()
		{
			JSONObject troops = JSONObject.FromString(_army.TroopsJson);
			foreach (string key in troops.getKeys())
			{
				if (key == "heroes")
				{
					if (!troops.has(key) || _army.TroopsJson.Contains("[]"))
					{
						continue;
					}
					JSONObject heroesList = troops.getJSONObject(key);
					if (heroesList != null)
					{
						foreach (string heroKey in heroesList.getKeys())
						{
							heroIds.Add(heroesList.getInt(heroKey));
						}
					}
				}
				else
				{
					int troopId = int.Parse(key);
					if (!troopsDict.ContainsKey(troopId))
					{
						troopsDict.Add(troopId, int.Parse(troops.getString(key)));
					}
				}
			}
		}

		private void parceBonuses()
		{
			attackBonusList.Clear();
			// Keeps the bonuses of this army's user whose BonusType is in Bonus.attackBonuses.
			attackBonusList = GameState.userBonusList.Where((UserBonus x) => x.UserId == _army.UserId && Bonus.attackBonuses.Contains(x.BonusType)).ToList();
		}

		/// <summary>
		/// One running index i spans heroes, then troops, so a page can mix both. With 2 heroes and
		/// 6 troops, page 1 has start 5 and end 10. Heroes take i 0–1 and troops i 2–7, so troops
		/// at i 5–7 give three cards. j counts placed cards and reuses grid child j before making a
		/// new one.
		/// </summary>
		private void fillTroops()
		{
			clearGrids();
			int start = _pageNum * _iconsOnPage;
			int end = start + _iconsOnPage;
			int i = -1;
			int j = 0;
			foreach (int heroId in heroIds)
			{
				i++;
				if (i < start)
				{
					continue;
				}
				if (i >= end)
				{
					break;
				}
				// A hero with id ≤ 0 or missing from heroUsersList still uses an index but places
				// no card, so that page shows fewer icons.
				if (heroId > 0 && GameState.heroUsersList.Any((HeroUser x) => x.Id == heroId))
				{
					int heroLevel = GameState.heroUsersList.Find((HeroUser x) => x.Id == heroId).Level;
					if (troopsGrid.GetChildList().Count > j)
					{
						troopsGrid.GetChild(j).gameObject.SetActive(true);
						troopsGrid.GetChild(j).GetComponent<ReportScoutingUnitCard>().SetHero(heroLevel, _attacker.Gender).ShowControl();
					}
					else
					{
						Controls.get<ReportScoutingUnitCard>(goTroopsGrid).SetHero(heroLevel, _attacker.Gender).ShowControl();
					}
					j++;
				}
			}
			foreach (int troopId in troopsDict.Keys)
			{
				i++;
				if (i < start)
				{
					continue;
				}
				if (i >= end)
				{
					break;
				}
				int tAmount = troopsDict[troopId];
				// Tier adds the upgrade levels from both home-city unit researches (the second
				// argument, 1 or 2); levels 2 and 1 give tier 3.
				int tier = 0;
				TroopUpgrade physUpgrade = Defaults.TroopUpgrade;
				Research research = ResearchHelper.GetUnitUpgradeResearchInCity(troopId, 1, _army.HomeCityId);
				if (research.Id > 0)
				{
					physUpgrade = research.GetUpgrade();
					tier += physUpgrade.UpgradeLevel;
				}
				TroopUpgrade magUpgrade = Defaults.TroopUpgrade;
				Research research2 = ResearchHelper.GetUnitUpgradeResearchInCity(troopId, 2, _army.HomeCityId);
				if (research2.Id > 0)
				{
					magUpgrade = research2.GetUpgrade();
					tier += magUpgrade.UpgradeLevel;
				}
				if (troopsGrid.GetChildList().Count > j)
				{
					troopsGrid.GetChild(j).gameObject.SetActive(true);
					troopsGrid.GetChild(j).GetComponent<ReportScoutingUnitCard>().SetTroop(troopId, tier, tAmount, 100).ShowControl();
				}
				else
				{
					Controls.get<ReportScoutingUnitCard>(goTroopsGrid).SetTroop(troopId, tier, tAmount, 100).ShowControl();
				}
				j++;
			}
			troopsGrid.Reposition();
			goBonusesGrid.SetActive(false);
			goTroopsGrid.SetActive(true);
		}

		private void clearGrids()
		{
			foreach (Transform child in goTroopsGrid.GetComponent<UIGrid>().GetChildList())
			{
				child.GetComponent<Control>().HideControl();
				child.GetComponent<Control>().RemoveControl();
			}
			foreach (Transform child2 in goBonusesGrid.GetComponent<UIGrid>().GetChildList())
			{
				child2.GetComponent<Control>().HideControl();
				child2.GetComponent<Control>().RemoveControl();
			}
		}

		/// <summary>
		/// Shows attackBonusList[start] up to end or list end; seven bonuses on page 1 give two
		/// cards. Children past j are deactivated.
		/// </summary>
		private void fillBonuses()
		{
			clearGrids();
			int start = _pageNum * _iconsOnPage;
			int end = start + _iconsOnPage;
			int j = 0;
			for (int i = start; i < end; i++)
			{
				if (i >= attackBonusList.Count)
				{
					break;
				}
				if (bonusGrid.GetChildList().Count > j)
				{
					bonusGrid.GetChild(j).gameObject.SetActive(true);
					bonusGrid.GetChild(j).GetComponent<UpgradeInCity>().SetUpgradeCard(attackBonusList[i]).ShowControl();
				}
				else
				{
					Controls.get<UpgradeInCity>(goBonusesGrid).SetUpgradeCard(attackBonusList[i]).ShowControl();
				}
				j++;
			}
			for (int k = j; k < bonusGrid.GetChildList().Count; k++)
			{
				bonusGrid.GetChild(k).gameObject.SetActive(false);
			}
			bonusGrid.Reposition();
			goTroopsGrid.SetActive(false);
		}

		/// <summary>
		/// Clears both grids like clearGrids before the base hide.
		/// </summary>
		public override void HideControl()
		{
			foreach (Transform child in goTroopsGrid.GetComponent<UIGrid>().GetChildList())
			{
				child.GetComponent<Control>().HideControl();
				child.GetComponent<Control>().RemoveControl();
			}
			foreach (Transform child2 in goBonusesGrid.GetComponent<UIGrid>().GetChildList())
			{
				child2.GetComponent<Control>().HideControl();
				child2.GetComponent<Control>().RemoveControl();
			}
			base.HideControl();
		}

		private string getPlayerLabelText(ManagedLabel mLabel)
		{
			// The label subscribes to User updates and reads the login again on each call.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			return getUserById(_army.UserId).Login;
		}

		private string getAttackerCityLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			return getCityById(_army.HomeCityId).Name;
		}

		private string getAttackerCityCoordLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			City newestDara = getCityById(_army.HomeCityId);
			// An Id below 1 yields an empty label instead of "(coordinates)".
			if (newestDara.Id < 1)
			{
				return string.Empty;
			}
			return string.Format("({0})", newestDara.GetCoordString());
		}

		private string getMarchTimeText(ManagedLabel mLabel)
		{
			// An army Id below 1 returns null instead of a march time.
			if (_army.Id < 1)
			{
				return null;
			}
			return _army.TimeAtMarch.ToString();
		}

		/// <summary>
		/// Returns false and changes nothing on page 0.
		/// </summary>
		private bool arrowLeftClick(GameObject go)
		{
			if (_pageNum > 0)
			{
				_pageNum--;
				if (goTroopsGrid.activeSelf)
				{
					fillTroops();
				}
				else
				{
					fillBonuses();
				}
				return true;
			}
			return false;
		}

		private bool arrowRightClick(GameObject go)
		{
			// With _maxPages of 0 or 1 this never advances.
			if (_pageNum < _maxPages - 1)
			{
				_pageNum++;
				if (goTroopsGrid.activeSelf)
				{
					fillTroops();
				}
				else
				{
					fillBonuses();
				}
				return true;
			}
			return false;
		}

		private bool changeInformButtonClick(GameObject go)
		{
			// Both grids flip together; they start opposite in SetArmy, so exactly one stays
			// active.
			goTroopsGrid.SetActive(!goTroopsGrid.activeSelf);
			goBonusesGrid.SetActive(!goBonusesGrid.activeSelf);
			setInformButton(go);
			return true;
		}

		/// <summary>
		/// The page resets before _maxPages is recomputed for the shown list. For example, 2 heroes
		/// and 6 troops give ceil(8/5) = 2 pages, and 0 bonuses give 0 pages.
		/// </summary>
		private void setInformButton(GameObject go)
		{
			_pageNum = 0;
			if (goTroopsGrid.activeSelf)
			{
				go.GetComponent<UIButton>().normalSprite = "button_fight_no";
				go.GetComponent<UIButton>().hoverSprite = "button_fight_mo";
				go.GetComponent<UIButton>().pressedSprite = "button_fight_pr";
				KHAWUIHelper.setControlImage(go.GetComponent<UISprite>(), "button_fight_mo");
				_maxPages = Mathf.CeilToInt((float)(heroIds.Count + troopsDict.Count) / (float)_iconsOnPage);
				fillTroops();
			}
			else
			{
				go.GetComponent<UIButton>().normalSprite = "alliance_attack_rombus_arrow_no";
				go.GetComponent<UIButton>().hoverSprite = "alliance_attack_rombus_arrow_mo";
				go.GetComponent<UIButton>().pressedSprite = "alliance_attack_rombus_arrow_pr";
				KHAWUIHelper.setControlImage(go.GetComponent<UISprite>(), "alliance_attack_rombus_arrow_mo");
				_maxPages = Mathf.CeilToInt((float)attackBonusList.Count / (float)_iconsOnPage);
				fillBonuses();
			}
		}

		private bool dismissButtonClick(GameObject go)
		{
			// Opens the premium item dialog with the CLAN_ATTACK_KICK_USER text and this army's Id
			// as text.
			Controls.get<BuyOrUsePremiumItemControl>(null).SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(29), Localization.Get("CLAN_ATTACK_KICK_USER"), _army.Id.ToString(), 0).ShowControl();
			return true;
		}
	}
}
