/*
 * Lists the attacks launched by the player's clan as cards in a scrolling grid, and asks the
 * server for any users, cities, clans and VIP records those cards need but the local GameState
 * lists lack. ShowControl subscribes to the data sources and foreign records, filters the attacks,
 * batches the missing ids into GetData requests and then builds the cards. UpdateControl repeats
 * the filtering and missing-id pass without new subscriptions, and rebuilds the cards. HideControl
 * and UpdateControl both remove the cards held in the cards list before anything else happens.
 */
namespace dalbelix.ui.alliance
{
	using System.Collections.Generic;
	using System;
	using System.Linq;
	using UnityEngine;

	using synelix.subscription;

	using dalbelix.data.events;
	using dalbelix.communication;
	using dalbelix.components;
	using dalbelix.audio;
	using dalbelix.data;
	using dalbelix.ui.popups;
	using dalbelix.data.model.builds_misc;
	using dalbelix.ui.general;

	public class AllianceAttackControl : Control
	{
		[SerializeField] UISprite spriteControlCloseButton;

		[SerializeField] GameObject goScrollView;
        [SerializeField] GameObject goGrid;
		[SerializeField] GameObject goNoAttacksPanel;

		/// <summary>
		/// Attacks whose ClanId equals GameState.selfClanId, refiltered from
		/// GameState.clanAttacksList on every show and update.
		/// </summary>
		List<dalbelix.data.model.ClanAttack> _attacksList = new List<dalbelix.data.model.ClanAttack>();

		/// <summary>
		/// Ids not yet in the local caches, collected during one pass and sent as a single GetData
		/// request per source. An id can appear more than once when several attacks share a user or
		/// city.
		/// </summary>
		List<int> nededUserIds = new List<int>();
		List<int> nededCityIds = new List<int>();
		List<int> nededClanIds = new List<int>();
		List<int> nededUserVipIds = new List<int>();

		/// <summary>
		/// Cards created by FillArmies, kept so UpdateControl and HideControl can remove them.
		/// </summary>
		List<Control> cards = new List<Control>();

		Control parentControl;

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Clears the grid and builds one AllianceAttackCard per attack, recording each in cards,
		/// then repositions the grid and resets the scroll view so the new layout starts at the
		/// top.
		/// </summary>
		void FillArmies()
		{
			goGrid.GetComponent<UIGrid>().clear();
            foreach (dalbelix.data.model.ClanAttack attack in _attacksList)
			{
				var currentControl = goGrid.get<AllianceAttackCard>()
                .SetParentControl(null)
                .SetAttack(attack);
				currentControl.ShowControl();
				cards.Add(currentControl);
			}
			goGrid.GetComponent<UIGrid>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();

			// The empty-state panel shows only when the filtered list has no attacks.
			goNoAttacksPanel.SetActive(_attacksList.Count == 0);
		}

		public override void ShowControl()
		{
            // Each of these six subscriptions names UpdateControl as its handler.
            this.AddSubsciption(DALBELIXDataSources.ClanAttack, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.ClanAttackArmy, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.User, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.City, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.Clan, 0, "UpdateControl");
            this.AddSubsciption(DALBELIXDataSources.HeroUser, 0, "UpdateControl");

            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            _clanId = GameState.selfClanId;

            _attacksList = GameState.clanAttacksList.Where(x => x.ClanId == GameState.selfClanId).ToList();

            nededUserIds = new List<int>();
            nededCityIds = new List<int>();
            nededClanIds = new List<int>();
            nededUserVipIds = new List<int>();
            foreach (dalbelix.data.model.ClanAttack attack in _attacksList)
            {
                // Foreign-record subscriptions for the initiator are made only when someone else
                // started the attack. The cache checks below run for every initiator, including
                // the player.
                if (attack.InitiatorUserId != GameState.selfUserId)
                {
                    subscribeToForeignData("user", "user_id", attack.InitiatorUserId.ToString());
                    subscribeToForeignData("city", "city_id", attack.InitiatorCityId.ToString());
                    subscribeToForeignData("user_vip_info", "user_id", attack.InitiatorUserId.ToString());
                }

                if(GameState.usersList.FindIndex(x => x.Id == attack.InitiatorUserId) < 0)
                {
                    nededUserIds.Add(attack.InitiatorUserId);
                }

                if (GameState.citysList.FindIndex(x => x.Id == attack.InitiatorCityId) < 0)
                {
                    nededCityIds.Add(attack.InitiatorCityId);
                }

                if (GameState.userVipInfosList.FindIndex(x => x.UserId == attack.InitiatorUserId) < 0)
                {
                    nededUserVipIds.Add(attack.InitiatorUserId);
                }

                // The destination owner is known only once the destination city is cached. For
                // example, if city 40 is missing, 40 is requested and the owner's user, VIP and
                // clan checks wait for a later UpdateControl pass.
                subscribeToForeignData("city", "city_id", attack.DestCityId.ToString());
                if (GameState.citysList.FindIndex(x => x.Id == attack.DestCityId) < 0)
                {
                    nededCityIds.Add(attack.DestCityId);
                }
                else
                {
                    dalbelix.data.model.City enemyCity = getCityById(attack.DestCityId);
                    subscribeToForeignData("user", "user_id", enemyCity.UserId.ToString());
                    subscribeToForeignData("user_vip_info", "user_id", enemyCity.UserId.ToString());
                    
                    if (GameState.userVipInfosList.FindIndex(x => x.UserId == enemyCity.UserId) < 0)
                    {
                        nededUserVipIds.Add(enemyCity.UserId);
                    }

                    if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0)
                    {
                        nededUserIds.Add(enemyCity.UserId);
                    }
                    else
                    {
                        dalbelix.data.model.User enemyUser = getUserById(enemyCity.UserId);
                        // A ClanId of 0 or less means the owner has no clan, so nothing is
                        // requested for it.
                        if(enemyUser.ClanId > 0 && GameState.clansList.FindIndex(x => x.Id == enemyUser.ClanId) < 0)
                        {
                            nededClanIds.Add(enemyUser.ClanId);
                        }
                    }                    
                }
            }

            // Each source gets at most one request, and only when it has ids to fetch.
            if (nededUserIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.User, nededUserIds.ToArray());
            }

            if (nededCityIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, nededCityIds.ToArray());
            }

            if (nededClanIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, nededClanIds.ToArray());
            }

            if (nededUserVipIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.UserVipInfo, nededUserVipIds.ToArray());
            }

			// base.ShowControl runs before the scroll panel is set up, and FillArmies runs last so
			// the cards are placed into that registered panel.
			base.ShowControl();
			// Gives the scroll view's panel the same depth as this control's own panel before
			// registering it with ControlManager.
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            FillArmies();
		}

		public override void UpdateControl()
		{
			// A clan id below 1 means the player is not in a clan, so the list is hidden instead
			// of rebuilt.
			if (GameState.selfClanId < 1)
			{
				this.HideControl();
				return;
			}
			// The old cards are removed before the list is refiltered, so FillArmies starts from
			// an empty cards list.
			foreach (Control card in cards)
			{
				card.RemoveControl();
			}
			cards.Clear();

            _attacksList = GameState.clanAttacksList.Where(x => x.ClanId == GameState.selfClanId).ToList();

            nededUserIds = new List<int>();
            nededCityIds = new List<int>();
            nededClanIds = new List<int>();
            nededUserVipIds = new List<int>();

            // Same cache checks as ShowControl, but without subscribeToForeignData calls, so
            // repeated updates add no subscriptions.
            foreach (dalbelix.data.model.ClanAttack attack in _attacksList)
            {
                if (GameState.usersList.FindIndex(x => x.Id == attack.InitiatorUserId) < 0)
                {
                    nededUserIds.Add(attack.InitiatorUserId);
                }

                if (GameState.citysList.FindIndex(x => x.Id == attack.InitiatorCityId) < 0)
                {
                    nededCityIds.Add(attack.InitiatorCityId);
                }

                if (GameState.userVipInfosList.FindIndex(x => x.UserId == attack.InitiatorUserId) < 0)
                {
                    nededUserVipIds.Add(attack.InitiatorUserId);
                }

                if (GameState.citysList.FindIndex(x => x.Id == attack.DestCityId) < 0)
                {
                    nededCityIds.Add(attack.DestCityId);
                }
                else
                {
                    dalbelix.data.model.City enemyCity = getCityById(attack.DestCityId);
                    if (GameState.userVipInfosList.FindIndex(x => x.UserId == enemyCity.UserId) < 0)
                    {
                        nededUserVipIds.Add(enemyCity.UserId);
                    }

                    if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0)
                    {
                        nededUserIds.Add(enemyCity.UserId);
                    }
                    else
                    {
                        dalbelix.data.model.User enemyUser = getUserById(enemyCity.UserId);
                        if (enemyUser.ClanId > 0 && GameState.clansList.FindIndex(x => x.Id == enemyUser.ClanId) < 0)
                        {
                            nededClanIds.Add(enemyUser.ClanId);
                        }
                    }
                }
            }

            if (nededUserIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.User, nededUserIds.ToArray());
            }

            if (nededCityIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, nededCityIds.ToArray());
            }

            if (nededClanIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, nededClanIds.ToArray());
            }

            if (nededUserVipIds.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.UserVipInfo, nededUserVipIds.ToArray());
            }

            // FillArmies runs before base.UpdateControl, so the cards are rebuilt before the base
            // update.
            FillArmies();
			base.UpdateControl();
		}

		public override void HideControl()
		{
			// Removes every card this control created before the base hide runs.
			foreach (Control card in cards)
			{
				card.RemoveControl();
			}
			cards.Clear();

			base.HideControl();
		}

		/// <summary>
		/// Stores the control in parentControl and returns this, so the call can be chained.
		/// </summary>
		public AllianceAttackControl SetParentControl(Control control)
		{
			parentControl = control;

			return this;
		}
	}
}
