/*
 * Shows one clan attack as a scrolling table of cards: a header card for the attack, a progress
 * card, one card per army that joined it, and a buttons card. SetAttack has to run before
 * ShowControl, because every lookup keys on _attack.Id. ShowControl subscribes this control to six
 * data sources under the name UpdateControl. It then requests the users, bonuses, cities, VIP info
 * and heroes that GameState still lacks, and builds the table at once. UpdateControl reloads the
 * attack, hides the window if the attack is gone, repeats the gathering and rebuilds every card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.army_moving;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.alliance
{
	public class AllianceAttackDetailsControl : Control
	{
		[SerializeField]
		private GameObject goScrollView;

		[SerializeField]
		private GameObject goTable;

		/// <summary>
		/// Starts as Defaults.ClanAttack; UpdateControl swaps it for the current entry in
		/// GameState.clanAttacksList with the same Id.
		/// </summary>
		private ClanAttack _attack = Defaults.ClanAttack;

		/// <summary>
		/// Armies whose ClanAttackId equals _attack.Id, refilled on every show and update;
		/// FillTable makes one army card for each, in this order.
		/// </summary>
		private List<ClanAttackArmy> _armyList = new List<ClanAttackArmy>();

		/// <summary>
		/// Ids GameState has no record for, one list per data source, renewed on each pass. When
		/// two armies share a user or city, its id is added twice.
		/// </summary>
		private List<int> nededUserIds = new List<int>();

		private List<int> nededUserBonusIds = new List<int>();

		private List<int> nededCityIds = new List<int>();

		private List<int> nededUserVipIds = new List<int>();

		private List<int> nededHeroesIds = new List<int>();

		/// <summary>
		/// Every card FillTable has shown, kept so ClearCards can hide and remove them before a
		/// rebuild or on hide.
		/// </summary>
		private List<Control> cards = new List<Control>();

		public AllianceAttackDetailsControl()
		{
		}

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Only stores the attack and returns this for chaining; all data loading waits for
		/// ShowControl.
		/// </summary>
		public AllianceAttackDetailsControl SetAttack(ClanAttack attack)
		{
			_attack = attack;
			return this;
		}

		public override void ShowControl()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttack, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttackArmy, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, 0, "UpdateControl");
			base.ShowControl();
			// NGUI draws panels by depth, so the scroll view takes this window's panel depth
			// before it is registered with ControlManager.
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
			nededUserIds = new List<int>();
			nededUserBonusIds = new List<int>();
			nededCityIds = new List<int>();
			nededUserVipIds = new List<int>();
			nededHeroesIds = new List<int>();
			_armyList = GameState.clanAttackArmysList.Where((ClanAttackArmy x) => x.ClanAttackId == _attack.Id).ToList();
			using (List<ClanAttackArmy>.Enumerator enumerator = _armyList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ClanAttackArmy army = enumerator.Current;
					// Extra subscriptions by user id or home city id are made only for other
					// players' armies; the viewer's own army skips them.
					if (army.UserId != GameState.selfUserId)
					{
						subscribeToForeignData("user", "user_id", army.UserId.ToString());
						subscribeToForeignData("city", "city_id", army.HomeCityId.ToString());
						subscribeToForeignData("user_vip_info", "user_id", army.UserId.ToString());
						subscribeToForeignData("city_research", "city_id", army.HomeCityId.ToString());
						subscribeToForeignData("user_bonus", "user_id", army.UserId.ToString());
					}
					// FindIndex returns -1 when no entry matches, so only ids with no local record
					// are queued.
					if (GameState.usersList.FindIndex((User x) => x.Id == army.UserId) < 0)
					{
						nededUserIds.Add(army.UserId);
					}
					if (GameState.userBonusList.FindIndex((UserBonus x) => x.UserId == army.UserId) < 0)
					{
						nededUserBonusIds.Add(army.UserId);
					}
					if (GameState.citysList.FindIndex((City x) => x.Id == army.HomeCityId) < 0)
					{
						nededCityIds.Add(army.HomeCityId);
					}
					if (GameState.userVipInfosList.FindIndex((UserVipInfo x) => x.UserId == army.UserId) < 0)
					{
						nededUserVipIds.Add(army.UserId);
					}
					com.synelix.json.JSONObject troops = com.synelix.json.JSONObject.FromString(army.TroopsJson);
					// The heroes part is skipped whenever "[]" occurs anywhere in TroopsJson. For
					// example, {"heroes":[],"3":"10"} contains it, so no hero is looked at.
					if (troops.has("heroes") && !army.TroopsJson.Contains("[]"))
					{
						com.synelix.json.JSONObject heroesList = troops.getJSONObject("heroes");
						if (heroesList != null)
						{
							foreach (string key in heroesList.getKeys())
							{
								int heroId = heroesList.getInt(key);
								// The viewer's own hero is skipped. Each other hero adds a
								// hero_user subscription by the army's user id, once per hero key,
								// so an army with two heroes subscribes twice.
								if (GameState.selfHeroId != heroId)
								{
									subscribeToForeignData("hero_user", "user_id", army.UserId.ToString());
									if (GameState.heroUsersList.FindIndex((HeroUser x) => x.Id == heroId) < 0)
									{
										nededHeroesIds.Add(heroId);
									}
								}
							}
						}
					}
				}
			}
			// Each request is sent only if its list has ids. City ids are sent to both City and
			// CityResearch.
			if (nededUserIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.User, nededUserIds.ToArray());
			}
			if (nededUserBonusIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.UserBonus, nededUserBonusIds.ToArray());
			}
			if (nededCityIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.City, nededCityIds.ToArray());
				MyConn.GetData(DALBELIXDataSources.CityResearch, nededCityIds.ToArray());
			}
			if (nededUserVipIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.UserVipInfo, nededUserVipIds.ToArray());
			}
			if (nededHeroesIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.HeroUser, nededHeroesIds.ToArray());
			}
			// The table is built now from what GameState already holds; records requested above
			// fill in on later updates.
			FillTable();
		}

		/// <summary>
		/// Same gathering as ShowControl, but the only foreign subscription it adds is hero_user;
		/// the user, city, VIP, research and bonus subscriptions are not repeated here.
		/// </summary>
		public override void UpdateControl()
		{
			// If the attack is no longer in GameState, the window hides and nothing is rebuilt.
			int index = GameState.clanAttacksList.FindIndex((ClanAttack x) => x.Id == _attack.Id);
			if (index >= 0)
			{
				_attack = GameState.clanAttacksList[index];
			}
			else
			{
				HideControl();
				return;
			}
			nededUserIds = new List<int>();
			nededUserBonusIds = new List<int>();
			nededCityIds = new List<int>();
			nededUserVipIds = new List<int>();
			nededHeroesIds = new List<int>();
			_armyList = GameState.clanAttackArmysList.Where((ClanAttackArmy x) => x.ClanAttackId == _attack.Id).ToList();
			using (List<ClanAttackArmy>.Enumerator enumerator = _armyList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ClanAttackArmy army = enumerator.Current;
					if (GameState.usersList.FindIndex((User x) => x.Id == army.UserId) < 0)
					{
						nededUserIds.Add(army.UserId);
					}
					if (GameState.userBonusList.FindIndex((UserBonus x) => x.UserId == army.UserId) < 0)
					{
						nededUserBonusIds.Add(army.UserId);
					}
					if (GameState.citysList.FindIndex((City x) => x.Id == army.HomeCityId) < 0)
					{
						nededCityIds.Add(army.HomeCityId);
					}
					if (GameState.userVipInfosList.FindIndex((UserVipInfo x) => x.UserId == army.UserId) < 0)
					{
						nededUserVipIds.Add(army.UserId);
					}
					com.synelix.json.JSONObject troops = com.synelix.json.JSONObject.FromString(army.TroopsJson);
					if (troops.has("heroes") && !army.TroopsJson.Contains("[]"))
					{
						com.synelix.json.JSONObject heroesList = troops.getJSONObject("heroes");
						if (heroesList != null)
						{
							foreach (string key in heroesList.getKeys())
							{
								int heroId = heroesList.getInt(key);
								if (GameState.selfHeroId != heroId)
								{
									subscribeToForeignData("hero_user", "user_id", army.UserId.ToString());
									if (GameState.heroUsersList.FindIndex((HeroUser x) => x.Id == heroId) < 0)
									{
										nededHeroesIds.Add(heroId);
									}
								}
							}
						}
					}
				}
			}
			if (nededUserIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.User, nededUserIds.ToArray());
			}
			if (nededUserBonusIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.UserBonus, nededUserBonusIds.ToArray());
			}
			if (nededCityIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.City, nededCityIds.ToArray());
				MyConn.GetData(DALBELIXDataSources.CityResearch, nededCityIds.ToArray());
			}
			if (nededUserVipIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.UserVipInfo, nededUserVipIds.ToArray());
			}
			if (nededHeroesIds.Count() > 0)
			{
				MyConn.GetData(DALBELIXDataSources.HeroUser, nededHeroesIds.ToArray());
			}
			FillTable();
			// The base update runs only after the cards are rebuilt.
			base.UpdateControl();
		}

		/// <summary>
		/// Each card is hidden before it is removed, and the list is emptied so no card is cleared
		/// twice.
		/// </summary>
		private void ClearCards()
		{
			foreach (Control card in cards)
			{
				card.HideControl();
				card.RemoveControl();
			}
			cards.Clear();
		}

		public override void HideControl()
		{
			ClearCards();
			base.HideControl();
		}

		/// <summary>
		/// Cards go into goTable in a fixed order: attack card, progress card, army cards, buttons
		/// card. Only the attack card gets this control as parent, and army cards also get the
		/// initiator's user id. UITable.Reposition then lays them out, and ResetPosition returns
		/// the scroll view to its start.
		/// </summary>
		private void FillTable()
		{
			ClearCards();
			AllianceAttackCard attackCard = Controls.get<AllianceAttackCard>(goTable).SetParentControl(this).SetAttack(_attack);
			attackCard.ShowControl();
			cards.Add(attackCard);
			AllianceAttackDetailsProgressCard progressCard = Controls.get<AllianceAttackDetailsProgressCard>(goTable).SetAttack(_attack);
			progressCard.ShowControl();
			cards.Add(progressCard);
			foreach (ClanAttackArmy army in _armyList)
			{
				ArmyMovingArmiesGridCard armyCard = Controls.get<ArmyMovingArmiesGridCard>(goTable).SetAllianceArmy(army, _attack.InitiatorUserId);
				armyCard.ShowControl();
				cards.Add(armyCard);
			}
			AllianceAttackDetailsButtonsCard buttonsCard = Controls.get<AllianceAttackDetailsButtonsCard>(goTable).SetAttack(_attack);
			buttonsCard.ShowControl();
			cards.Add(buttonsCard);
			goTable.GetComponent<UITable>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
	}
}
