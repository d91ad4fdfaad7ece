/*
 * Lists the generals held in the player's own city jail as a scrollable grid of cards. ShowControl
 * subscribes the control to the hero, user, city, clan and VIP info sources, naming UpdateControl
 * as the method to call. It then requests the city's prisoners from the server and does a first
 * UpdateControl using data already cached. UpdateControl takes the prisoners from GameState,
 * batches requests for any users, cities and clans not cached yet, and rebuilds the cards.
 * HideControl destroys the cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;

namespace dalbelix.ui.jail
{
    public class JailControl:Control
    {
        [SerializeField] ManagedLabel lblPrisonersCount;
        [SerializeField] GameObject goScrollView;
        [SerializeField] GameObject goGrid;
        [SerializeField] GameObject goDescriptionFAQ;

        private List<Control> cards = new List<Control>();
        private List<HeroUser> _prisoners;
        private const int MOBILE_TOP_PANEL_HEIGHT = 50;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override string getName()
        {
            return "JailControl";
        }

        public override void ShowControl()
        {
            // Points the control at the player's own user and city before any data is requested or
            // read.
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");

            // The reply comes later, so the UpdateControl call below shows only prisoners already
            // cached in GameState.
            MyConn.GetHeroUserListByPrisonCityId(CityId);
            
            base.ShowControl();
            // Gives the scroll view's panel the same depth as this control's panel so it draws on
            // the same layer, then registers that panel with ControlManager.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            // Shrinks the scroll view on mobile devices by the 50-unit height of the top panel.
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
            UpdateControl();
        }

        public override void UpdateControl()
        {
            //заполнить грид
            _prisoners = GameState.heroUsersList.Where(x => x.PrisonCityId == CityId).ToList();

            // Ids collected by the loop so that each data source gets at most one batched request
            // after it.
            var idsUsersToload = new List<int>();
            var idsCitiesToload = new List<int>();
            var idsClansToload = new List<int>();

            foreach (var prisoner in _prisoners)
            {
                // Registers interest in this prisoner's user, hero_user and user_vip_info rows
                // keyed by user_id; this runs again on every update.
                subscribeToForeignData("user", "user_id", prisoner.UserId.ToString());
                subscribeToForeignData("hero_user", "user_id", prisoner.UserId.ToString());
                subscribeToForeignData("user_vip_info", "user_id", prisoner.UserId.ToString());

                // An uncached user has no MainCity or ClanId to check yet, so the city and clan
                // lookups are skipped with continue; they run on a later update once the user is
                // loaded.
                if (GameState.usersList.FindIndex(x => x.Id == prisoner.UserId) < 0)
                {
                    idsUsersToload.Add(prisoner.UserId);
                    MyConn.GetUserVipInfoByUserId(prisoner.UserId);
                    continue;
                }

                var prisonUser = getUserById(prisoner.UserId);

                // A MainCity of 0 or less means there is no city to load; otherwise it is fetched
                // only when missing from citysList.
                if (prisonUser.MainCity > 0 && GameState.citysList.FindIndex(x=>x.Id == prisonUser.MainCity) < 0)
                {
                    idsCitiesToload.Add(prisonUser.MainCity);
                }
              
                // A negative VIP info Id marks VIP info that is not loaded yet.
                if (prisonUser.getVipInfo().Id < 0)
                {
                    MyConn.GetUserVipInfoByUserId(prisoner.UserId);
                }

                if (prisonUser.ClanId > 0 && GameState.clansList.FindIndex(x=>x.Id == prisonUser.ClanId) < 0)
                {
                    idsClansToload.Add(prisonUser.ClanId);
                }
            }

            // Requests are sent only when needed; for example, two uncached users produce one User
            // request carrying both ids.
            if (idsUsersToload.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.User, idsUsersToload.ToArray());
            }
            if (idsCitiesToload.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, idsCitiesToload.ToArray());
            }
            if (idsClansToload.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, idsClansToload.ToArray());
            }
            
            // The grid is rebuilt even while requests are pending, and later updates rebuild it
            // again.
            fillGrid();
            base.UpdateControl();
        }

        /// <summary>
        /// Replaces every card with one CapturedGeneralCard per prisoner, created under goGrid and
        /// kept in cards so that ClearCards can remove it.
        /// </summary>
        private void fillGrid()
        {
            //вывести список пленных генералов
            ClearCards();

            foreach (var prisoner in _prisoners)
            {
                CapturedGeneralCard card = Controls.get<CapturedGeneralCard>(goGrid.gameObject).SetCapturedGeneral(prisoner);
                card.ShowControl();
                cards.Add(card);
            }
            // Toggling the grid off and on, then repositioning it, lays out the newly added cards;
            // ResetPosition returns the scroll view to its start.
            goGrid.SetActive(false);
            goGrid.SetActive(true);
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        /// <summary>
        /// Hides and removes every tracked card, then empties the list; with no cards it does
        /// nothing.
        /// </summary>
        private void ClearCards()
        {
            foreach (var card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            cards.Clear();
        }
        
        /// <summary>
        /// Re-subscribes the label to the hero and user sources and fills PRISONERS_COUNT with the
        /// user's imprisoned and killed hero counts.
        /// </summary>
        private string getPrisonersCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser, 0);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
            return string.Format(Localization.Get("PRISONERS_COUNT"), this.getUser().PrisonHeroCount.ToString(), this.getUser().KilledHeroCount.ToString());
        }

        private bool fAQButtonClick(GameObject go)
        {
            //switch active goDescriptionFAQ
            if (!goDescriptionFAQ.activeSelf)
                goDescriptionFAQ.SetActive(true);
            else
                goDescriptionFAQ.SetActive(false);
            // Returning true reports the click as handled.
            return true;
        }
    }
}
