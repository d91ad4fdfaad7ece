/*
 * Shows the profile of one city: its coordinates, owner, power and alliance, a row of the owner's
 * online cities, and a table of title cards with detail cards for resources, troops, buildings,
 * sciences and buffs. SetCity picks the city before ShowControl. ShowControl subscribes to several
 * data sources so that any change reruns UpdateControl. UpdateControl rebuilds both card lists
 * from GameState, or requests the city from the server if it is not loaded yet. HideControl
 * removes every card it created.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.alliance;
using dalbelix.ui.player_profile;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.city_profile
{
    public class CityProfile : Control
    {
        [SerializeField]
        private UISprite spriteControlCloseButton;
        [SerializeField]
        private GameObject goCityCards;
        [SerializeField]
        private GameObject goScrollView;
        [SerializeField]
        private GameObject goTable;
        [SerializeField]
        private GameObject goRenameToolTip;

        private Control parentControl;

        private User user = Defaults.User;
        private Clan clan = Defaults.Clan;
        private City city = Defaults.City;

        private List<Control> cards = new List<Control>();
        private List<Control> cityCards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public CityProfile SetCity(int cityId)
        {
            // Stores the city id used by every later lookup and subscription, so this must be
            // called before ShowControl.
            _cityId = cityId;
            return this;
        }

        public override void ShowControl()
        {
            // The user is always GameState.selfUserId, so owner, power, alliance and the city row
            // describe the logged-in user.
            _userId = GameState.selfUserId;
            user = getUser();
            if (user.Id > 0)
            {
                _clanId = user.ClanId;
            }
            // The clan subscription is added only when the user belongs to a clan, meaning ClanId
            // is at least 1.
            if (ClanId > 0)
            {
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, ClanId, "UpdateControl");
            }
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, UserId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityProductivity, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityTroop, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, UserId, "UpdateControl");

            // When the control is already visible, it only refreshes and scrolls back to the top.
            // Showing again would repeat base.ShowControl and add the scroll panel a second time.
            if (gameObject.activeSelf)
            {
                UpdateControl();
                goScrollView.GetComponent<UIScrollView>().ResetPosition();
                return;
            }

            base.ShowControl();
            // The scroll view's panel takes this control's panel depth before it is registered, so
            // it draws at the same depth as the profile.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);

            // The cards are filled before ResetPosition, so the scroll view resets against the
            // finished content.
            UpdateControl();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        public override void UpdateControl()
        {
            city = getCityById(_cityId);
            // If the city is not in GameState yet, it is requested and the update stops. The cards
            // are rebuilt only by a later update that finds the city.
            if (city.Id <= 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, new int[] { _cityId });
                return;
            }
            // Each refresh closes the rename tooltip.
            goRenameToolTip.SetActive(false);
            fillCities();
            fillTable();
            base.UpdateControl();
            SetControlChanged();
        }

        public CityProfile SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        private void fillCities()
        {
            ClearCityCards();
            // Only the user's cities in the ON_LINE state are listed, sorted by Id so the order
            // stays the same between refreshes.
            List<City> cities = GameState.citysList.Where(x=>x.UserId == UserId && x.State == CityState.ON_LINE).OrderBy(x => x.Id).ToList();
            foreach(City city in cities)
            {
                // isAlive is false only for the city this profile shows, and true for every other
                // city.
                bool isAlive = city.Id != CityId;
                CityRecord card = Controls.get<CityRecord>(goCityCards).SetCityRecord(city, isAlive);
                card.ShowControl();
                cityCards.Add(card);
            }
            goCityCards.GetComponent<UIGrid>().Reposition();
        }

        public override void HideControl()
        {
            ClearCityCards();
            ClearCards();
            base.HideControl();
        }

        private void ClearCards()
        {
            foreach (Control control in cards)
            {
                control.HideControl();
                control.RemoveControl();
            }
            cards.Clear();
        }

        private void ClearCityCards()
        {
            foreach (Control control in cityCards)
            {
                control.HideControl();
                control.RemoveControl();
            }
            cityCards.Clear();
        }

        private void fillTable()
        {
            // Each refresh removes the previous cards first, so sections never pile up.
            ClearCards();

            ReportScoutingTitleCard card;
            /// RESOURCES
            long resourceCount = getCity().GetAllResoursesCount();
            card = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("RESOURCES"), resourceCount, true, true);
            card.ShowControl();
            cards.Add(card);
            /// resource card
            CityResourcesCard resCard = Controls.get<CityResourcesCard>(goTable).SetCityResourcesCard(getCity());
            resCard.ShowControl();
            cards.Add(resCard);
            /// TROOPS
            List<CityTroop> troops = GameState.cityTroopsList.Where(x => x.CityId == CityId).ToList();
            // The troop count is the sum of stack sizes. For example, stacks of 100 and 50 show
            // 150, not 2.
            int troopsCount = troops.Sum(troop => troop.TroopCount);
            card = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("TROOPS_COLON"), troopsCount, true, true);
            card.ShowControl();
            cards.Add(card);
            /// troop card
            CityTroopsCard troopsCard = Controls.get<CityTroopsCard>(goTable).SetCityTroopsCard(troops);
            troopsCard.ShowControl();
            cards.Add(troopsCard);
            /// BUILDING
            List<CityBuilding> buildings = GameState.cityBuildingsList.Where(x => x.CityId == CityId).ToList();
            int buildingsCount = buildings.Count;
            card = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("HOUSES_COLON"), buildingsCount, true, true);
            card.ShowControl();
            cards.Add(card);
            /// building card
            CityBuildingsCard buildingsCard = Controls.get<CityBuildingsCard>(goTable).SetCityBuildingCard(buildings);
            buildingsCard.ShowControl();
            cards.Add(buildingsCard);
            /// SCIENCES
            int sciencesCount = GameState.citySciencesList.Count(x => x.CityId == _cityId);
            card = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("SCIENCES_COLON"), sciencesCount, true, true);
            card.ShowControl();
            cards.Add(card);
            /// science card
            CityScienceCard scienceCard = Controls.get<CityScienceCard>(goTable).SetCityScienceCard(GameState.citySciencesList.Where(x => x.CityId == _cityId).ToList());
            scienceCard.ShowControl();
            cards.Add(scienceCard);
            /// BUFFS
            List<UserBonus> buffs = GameState.userBonusList.Where(x => x.UserId == UserId).ToList();
            int buffsCount = buffs.Count;
            card = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("BUFFS_COLON"), buffsCount, true, true);
            card.ShowControl();
            cards.Add(card);
            /// buff card
            CitySubscriptionsCard subscriptionCard = Controls.get<CitySubscriptionsCard>(goTable).SetCitySubscriptionsCard(buffs);
            subscriptionCard.ShowControl();
            cards.Add(subscriptionCard);
            // The table is repositioned once, after all ten cards exist.
            goTable.GetComponent<UITable>().Reposition();
        }

        private string getCoordValueText(ManagedLabel mLabel)
        {
            return getCity().GetCoordString();
        }

        private string getOwnerValueText(ManagedLabel mLabel)
        {
            return getUser().Login;
        }

        private string getPowerValueText(ManagedLabel mLabel)
        {
            return getUser().Power.AsQuantityString();
        }

        private string getAllianceValueText(ManagedLabel mLabel)
        {
            // The localized NO text is shown when the user has no clan.
            if (ClanId > 0) return getClan().Name;
            return Localization.Get("NO");
        }

        private bool allianceButtonClick(GameObject go)
        {
            // With no clan, the click is refused and no alliance window opens.
            if (ClanId < 1) return false;
            Controls.get<AllianceInfoControl>().SetParentControl(this).SetClan(ClanId).ShowControl();
            return true;
        }

        private bool toolTipButtonClick(GameObject go)
        {
            // The button toggles the rename tooltip between open and closed.
            goRenameToolTip.SetActive(!goRenameToolTip.activeSelf);
            return true;
        }

        private bool renameButtonClick(GameObject go)
        {
            // Opens the rename control and closes the tooltip that led to it.
            Controls.get<CityChangeNameControl>().ShowControl();
            goRenameToolTip.SetActive(false);
            return true;
        }
    }
}
