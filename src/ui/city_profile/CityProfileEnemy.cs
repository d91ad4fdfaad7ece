/*
 * Builds the profile popup for another player's city, along with slider cards that list a city's
 * sciences, subscription bonuses and troops, and a title row card. CityProfileEnemy loads in
 * order: the city, then its owner, then the owner's clan. It requests whatever is missing from the
 * server and stops until a data-source update runs UpdateControl again. Its buttons check local
 * conditions, then open the attack, scout, reinforce, resource, mail, profile and clan-invite
 * controls. The three grid cards share one pattern: take a list, size a background collider from
 * the row count, then fill a pooled grid that HideControl empties.
 */
using synelix.layouts;
using synelix.pooling;
using synelix.subscription;
using dalbelix.commands.network;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.enums;
using dalbelix.prefabs;
using dalbelix.ui.army;
using dalbelix.ui.@base;
using dalbelix.ui.popups;
using dalbelix.ui.research;
using dalbelix.ui.science;
using dalbelix.ui.view_map;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RTLTMPro;
using dalbelix.ui.additional_materials;

namespace dalbelix.ui.city_profile
{
    public class CityProfileEnemy : Control
    {
        [SerializeField]
        UISprite spritePlayerAvatar;

        [SerializeField]
        UISprite spriteControlCloseButton;

        [SerializeField]
        GameObject goScoutingText;

        [SerializeField]
        GameObject goInviteToolTip;

        [SerializeField]
        GameObject goEnemyCity;

        [SerializeField]
        GameObject goAllianceCity;

        [SerializeField]
        dalbelix.ui.player_profile.CityRecord _cityRecord;

        /// <summary>
        /// The invite from the viewer's clan to this city's owner, read again at the end of each
        /// full UpdateControl; an Id below 1 means there is none, which sets both the invite button
        /// text and the branch taken in inviteButtonClick.
        /// </summary>
        ClanInvite _clanInvite;

        Control parentControl;
        /// <summary>
        /// Placeholders from Defaults until UpdateControl replaces them; HideControl puts city back
        /// to its placeholder.
        /// </summary>
        private User user = Defaults.User;
        private Clan clan = Defaults.Clan;
        private City city = Defaults.City;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        /// <summary>
        /// Must be called before ShowControl, since UpdateControl looks everything else up from
        /// this id and HideControl resets it to 0.
        /// </summary>
        public CityProfileEnemy SetCity(int cityId)
        {
            _cityId = cityId;
            return this;
        }        

        public override void ShowControl() 
        {
            base.ShowControl();
            // The invite tooltip starts closed on every show.
            this.goInviteToolTip.SetActive(false);
            // Subscriptions are added before the first UpdateControl, so the data requested by an
            // early return there can run UpdateControl again when the User, City, Clan or
            // ClanInvite source changes.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, nameof(UpdateControl));
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, nameof(UpdateControl));
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, nameof(UpdateControl));
            UpdateControl();
        }

        /// <summary>
        /// Each stage depends on the one before it: the city by _cityId, then its owner, then the
        /// owner's clan. A stage whose Id is 0 or less sends a request and returns without touching
        /// the view, so panels and the invite state are only refreshed once every needed piece is
        /// present.
        /// </summary>
        public override void UpdateControl()
        {
            this.city = this.getCityById(_cityId);
            if(this.city.Id <= 0)
            {
                // The city is not in local state yet; ask the server and wait for the City
                // subscription.
                MyConn.GetData(DALBELIXDataSources.City, _cityId);
                return;
            }
            // The owner id comes from the city, so getUser and UserId below depend on this
            // assignment.
            _userId = this.city.UserId;

            user = getUser();
            if (user.Id <= 0)
            {
                // The owner's cities are requested together with the owner, because
                // getCitiesValueText counts them from GameState.citysList.
                MyConn.GetData(DALBELIXDataSources.User, UserId);
                MyConn.GetUserCitiesByUserId(UserId);
                return;                
            }   
            
            this._cityRecord.SetParentControl(this).SetCityRecord(city, goToCityCoords: false).ShowControl();
            KHAWUIHelper.setControlImage(this.spritePlayerAvatar, user.getUserAvatarName());

            // _clanId is taken from the owner before getClan runs.
            _clanId = user.ClanId;
            this.clan = getClan();
            // A clan is fetched only when the owner belongs to one; an owner with ClanId 0 falls
            // straight through to the enemy layout.
            if (user.Id > 0 && user.ClanId > 0 && this.clan.Id <= 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, user.ClanId);
                return;
            }
            
            // The ClanId > 0 test keeps two clan ids of 0 from matching, so a clanless owner is
            // never shown as an ally.
            if (user.ClanId > 0 && user.ClanId == GameState.selfClanId)
            {
                this.goAllianceCity.SetActive(true);
                this.goEnemyCity.SetActive(false);
            }
            else
            {
                this.goAllianceCity.SetActive(false);
                this.goEnemyCity.SetActive(true);
            }
            // Looked up by the viewer's clan id and the owner's id; read by getInviteButtonText
            // and inviteButtonClick.
            _clanInvite = ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, _userId);
            SetControlChanged();
            base.UpdateControl();
        }

        /// <summary>
        /// Clearing _cityId and city stops the next ShowControl from drawing the previous city
        /// before SetCity is called again.
        /// </summary>
        public override void HideControl() {            
            _cityId = 0;
            this.city = Defaults.City;
            base.HideControl();
        }

        public CityProfileEnemy SetParentControl(Control control)
        {
            this.parentControl = control;
            return this;
        }

        /// <summary>
        /// Each read enables or disables the invite button according to the viewer's officer
        /// rights. DENY is shown while an invite is pending, matching the revoke branch in
        /// inviteButtonClick.
        /// </summary>
        private string getInviteButtonText(ManagedLabel mLabel)
        {
            KHAWUIHelper.SetButtonState(GameState.selfClanMember.hasOfficerRights(), mLabel.gameObject, 1);
            if (_clanInvite.Id < 1)
                return Localization.Get("INVITE");
            return Localization.Get("DENY");
        }

        private string getOwnerValueText(ManagedLabel mLabel)
        {
            return this.user.Login;
        }

        /// <summary>
        /// Counts only cities already in GameState.citysList, so the figure can be low until the
        /// request sent from UpdateControl is answered.
        /// </summary>
        private string getCitiesValueText(ManagedLabel mLabel)
        {
            return GameState.citysList.Where(x => x.UserId == UserId).ToList().Count.ToString();
        }

        private string getPowerValueText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.AsQuantityString(this.user.Power);
        }

        private string getAllianceValueText(ManagedLabel mLabel)
        {
            // Shows the localized NO text when the owner has no clan.
            return ClanId > 0 ? this.getClan().Name : Localization.Get("NO");
        }

        //Buttons
        // Alliance

        private bool allianceButtonClick(GameObject go) 
        {
            // Returns false when there is no clan to show.
            if (ClanId < 1)
                return false;
            Controls.get<dalbelix.ui.alliance.AllianceInfoControl>().SetParentControl(this).SetClan(ClanId).ShowControl();
            return true;
        }

        // Attack
        private bool attackButtonClick(GameObject go)
        {       
            // doms stays 0 when the owner has no user_doms entry.
            int doms = 0;
            if (GameState.user_doms.ContainsKey(this.user.Id))
                doms = GameState.user_doms[this.user.Id];

            // Values 2 and 6 block an attack with a notice; scoutButtonClick blocks 4 and 6
            // instead, so only 6 blocks both actions.
            if (doms == 2 || doms == 6)
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("IMMORTAL_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }

            // The viewer's own city needs a RallyPoint building, which counts as present when its
            // Id is above 0.
            if (GameState.selfCity.getBuildingInCityByType(BuildingType.RallyPoint).Id <= 0)
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }

            // CellCoordinates holds the cell as y * 10000 + x, so 1230045 gives x = 45 and y =
            // 123.
            if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this.city.CellCoordinates % 10000, this.city.CellCoordinates / 10000)))
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }
            // All three checks passed, so the army send dialog opens for this city with mode 1.
            Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 1).ShowControl();
            return true;
        }

        // Scouting
        private bool scoutButtonClick(GameObject go)
        {         
            // Runs the same guards as attackButtonClick in the same order, with a different doms
            // rule and a protection step at the end.
            var doms = 0;
            if (GameState.user_doms.ContainsKey(this.user.Id))
                doms = GameState.user_doms[this.user.Id];

            if (doms == 4 || doms == 6)
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("SCOUT_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }

            if (GameState.selfCity.getBuildingInCityByType(BuildingType.RallyPoint).Id <= 0)
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("RALLY_POINT_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }

            if (!ArmyHelper.canArmyAttackOnDistance(new Vector3(this.city.CellCoordinates % 10000, this.city.CellCoordinates / 10000)))
            {
                Controls.get<NotificationControl>().SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty).ShowControl();
                return true;
            }

            // Above the VC protection level, the prepared army dialog is handed to an
            // AssistantSmallControl explanation instead of being opened directly; in that branch
            // it does not get this control as parent.
            if (GameState.selfUser.getUserProtectionType() > ProtectionType.VC)
            {
                Controls.get<AssistantSmallControl>().Set(CitizensTabType.Scout, Localization.Get("DROP_SCOUT_EXPL"), Localization.Get("SCOUT"), Controls.get<ArmySendControl>().SetControl(CityId, 5)).ShowControl();
            }
            else
            {
                Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 5).ShowControl();
            }
            return true;
        }

        // Reinforcement
        private bool sendReinforceButtonClick(GameObject go)
        {            
            // Reinforcing runs no checks and opens the army dialog with mode 3.
            Controls.get<ArmySendControl>().SetParentControl(this).SetControl(CityId, 3).ShowControl();
            return true;
        }

        private bool sendResourcesButtonClick(GameObject go)
        {            
            // The owner is the recipient, with mode 2, and this city is the target.
            Controls.get<dalbelix.ui.alliance.AllianceSendResourceControl>().SetParentControl(this).SetRecipient(this.UserId, 2).SetCity(CityId).ShowControl();            
            return true;
        }

        //more info
        private bool userInfoButtonClick(GameObject go)
        {
            // The owner can be the viewer, in which case the viewer's own profile opens at tab 1
            // instead of the enemy profile.
            if (this.UserId == GameState.selfUserId)
                Controls.get<dalbelix.ui.player_profile.UserProfileControl>().SetParentControl(this).SetTab(1).ShowControl();
            else
                Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>().SetParentControl(this).SetUser(UserId).ShowControl();
            return false;
        }
        private bool toolTipButtonClick(GameObject go)
        {
            this.goInviteToolTip.SetActive(!this.goInviteToolTip.activeSelf);
            return true;
        }

        private bool inviteButtonClick(GameObject go)
        {
            // Non-officers send no request, matching the button state set in getInviteButtonText;
            // the tooltip closes either way.
            if (GameState.selfClanMember.hasOfficerRights())
            {
                if (_clanInvite.Id > 0)
                {
                    // Revoking sends the invite id and the viewer's id, while sending passes the
                    // viewer's clan id and the owner's id. A later ClanInvite update runs
                    // UpdateControl again, which reads _clanInvite anew.
                    WrapperHelper.wrapperRequest(WrapperType.CommandType.RevokeClanInvitation, this._clanInvite.Id.ToString(), GameState.selfUserId.ToString());
                }
                else
                {
                    WrapperHelper.wrapperRequest(WrapperType.CommandType.SendClanInvitation, GameState.selfClanId.ToString(), _userId.ToString());
                }
            }
            this.goInviteToolTip.SetActive(false);
            return true;
        }

        private bool writeButtonClick(GameObject go)
        {
            Controls.get<dalbelix.ui.mail.MailUserDialogControl>().SetParentControl(this).SetUser(_userId).ShowControl();
            this.goInviteToolTip.SetActive(false);
            return true;
        }
    }

    /// <summary>
    /// Slider card that lays out a city's sciences as ScienceInCityCard children in a grid.
    /// </summary>
    public class CityScienceCard : Control
    {
        
        [SerializeField]
        GameObject goColliderBg;

        [SerializeField]
        GameObject goGrid;

        const int ColliderHeight = 300;
        /// <summary>
        /// Set by SetCityScienceCard and must be set before ShowControl, which reads its Count.
        /// </summary>
        List<CityScience> _sciences;
        int _rowCount = 0;

        List<Control> cards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CityScienceCard SetCityScienceCard(List<CityScience> sciences)
        {
            _sciences = sciences;
            return this;
        }        

        public override void ShowControl()
        {            
            // An empty list hides the card and clears any old children instead of showing an empty
            // panel.
            if (_sciences.Count < 1)
            {
                HideControl();
                return;
            }
            // Rounds up to whole rows: 7 sciences with maxPerLine 3 give 7 / 3 = 2 with remainder
            // 1, so 3 rows and a height of 25 + 300 * 3 = 925.
            _rowCount = _sciences.Count / goGrid.GetComponent<UIGrid>().maxPerLine;
            if (_sciences.Count % goGrid.GetComponent<UIGrid>().maxPerLine > 0)
            {
                ++_rowCount;
            }
            goColliderBg.GetComponent<UIWidget>().height = 25 + ColliderHeight * _rowCount;
            // Shifting the box down by half the height makes it span from 0 to -height, here
            // centred at -462.5 for 925.
            goColliderBg.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBg.GetComponent<UIWidget>().height / 2f);
            goColliderBg.GetComponent<BoxCollider>().size = new Vector3(goColliderBg.GetComponent<UIWidget>().width, goColliderBg.GetComponent<UIWidget>().height);

            // The background is sized before base.ShowControl, and the grid is filled after it.
            base.ShowControl();
            fillGrid();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        void ClearCards()
        {
            foreach (var card in this.cards)
            {
                card.HideControl();
                // Each pooled child is hidden and removed, then the list is emptied so the next
                // fillGrid starts from none.
                card.RemoveControl();
            }
            this.cards.Clear();
        }

        private void fillGrid()
        {
            foreach (var city in _sciences)
            {
                // Children are taken from the Controls pool under goGrid; Reposition runs once,
                // after all of them are added.
                ScienceInCityCard card = Controls.get<ScienceInCityCard>(this.goGrid).SetScienceInCityCard(city);
                card.ShowControl();
                this.cards.Add(card);
            }
            this.goGrid.GetComponent<UIGrid>().Reposition();
        }
    }
    

    /// <summary>
    /// Same layout as CityScienceCard, but filled with UpgradeInCity cards for the user's bonuses
    /// and with 260-unit rows.
    /// </summary>
    public class CitySubscriptionsCard : Control
    {        
        [SerializeField]
        GameObject goColliderBg;

        [SerializeField]
        GameObject goGrid;

        const int ColliderHeight = 260;
        List<UserBonus> _userBonuses;
        int _rowCount = 0;

        List<Control> cards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CitySubscriptionsCard SetCitySubscriptionsCard(List<UserBonus> bonuses)
        {
            _userBonuses = bonuses;
            return this;
        }

        public override void ShowControl()
        {
            if (_userBonuses.Count < 1)
            {
                HideControl();
                return;
            }
            // For example, 4 bonuses with maxPerLine 4 give exactly 1 row, so the height is 25 +
            // 260 = 285.
            _rowCount = _userBonuses.Count / goGrid.GetComponent<UIGrid>().maxPerLine;
            if (_userBonuses.Count % goGrid.GetComponent<UIGrid>().maxPerLine > 0)
            {
                ++_rowCount;
            }
            goColliderBg.GetComponent<UIWidget>().height = 25 + ColliderHeight * _rowCount;
            goColliderBg.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBg.GetComponent<UIWidget>().height / 2f);
            goColliderBg.GetComponent<BoxCollider>().size = new Vector3(goColliderBg.GetComponent<UIWidget>().width, goColliderBg.GetComponent<UIWidget>().height);

            base.ShowControl();
            fillGrid();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        void ClearCards()
        {
            foreach (var card in this.cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            this.cards.Clear();
        }

        private void fillGrid()
        {
            foreach (UserBonus bonus in _userBonuses)
            {
                UpgradeInCity card = Controls.get<UpgradeInCity>(this.goGrid).SetUpgradeCard(bonus);
                card.ShowControl();
                this.cards.Add(card);
            }
            this.goGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Row showing a name and a count, with a button that opens the additional materials control.
    /// </summary>
    class CityTitleRowCard : Control
    {
        [SerializeField]
        GameObject goMaterialsButton;

        string _name;
        long _count;
        
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CityTitleRowCard SetCityTitleRowCard(string name, long count, bool showMaterialsButton = false)
        {
            _name = name;
            _count = count;
            return this;
        }

        private string getNameLabelText(ManagedLabel mLabel)
        {
            return _name;
        }

        private string getCountLabelText(ManagedLabel mLabel)
        {
            // The count is formatted by DALBELIXHelper.AsQuantityString instead of printed raw.
            return DALBELIXHelper.AsQuantityString(_count);
        }

        private bool materialsButtonClick(GameObject go)
        {
            Controls.get<AdditionalMaterialsControl>().ShowControl();
            return true;
        }

    }
    
    /// <summary>
    /// Same layout as CityScienceCard, but only troops with a non-zero count get a
    /// ReportScoutingUnitCard.
    /// </summary>
    public class CityTroopsCard : Control
    {        
        [SerializeField]
        GameObject goColliderBg;

        [SerializeField]
        GameObject goGrid;

        const int ColliderHeight = 300;
        List<CityTroop> _troops;
        int _rowCount = 0;
        
        List<Control> cards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CityTroopsCard SetCityTroopsCard(List<CityTroop> troops)
        {
            _troops = troops;
            return this;
        }        

        public override void ShowControl()
        {
            // Zero counts are skipped by the same rule fillGrid uses, so the row count matches the
            // cards that get created.
            var troopCount = 0;
            foreach(var troop in _troops)
            {
                if (troop.TroopCount == 0)
                    continue;
                ++troopCount;
            }
            
            if (troopCount < 1)
            {
                HideControl();
                return;
            }
            // For example, 5 non-empty troops with maxPerLine 4 give 1 + 1 = 2 rows, so the height
            // is 25 + 300 * 2 = 625.
            _rowCount = troopCount / goGrid.GetComponent<UIGrid>().maxPerLine;
            if (troopCount % goGrid.GetComponent<UIGrid>().maxPerLine > 0)
            {
                ++_rowCount;
            }
            goColliderBg.GetComponent<UIWidget>().height = 25 + ColliderHeight * _rowCount;
            goColliderBg.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBg.GetComponent<UIWidget>().height / 2f);
            goColliderBg.GetComponent<BoxCollider>().size = new Vector3(goColliderBg.GetComponent<UIWidget>().width, goColliderBg.GetComponent<UIWidget>().height);

            base.ShowControl();
            fillGrid();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        void ClearCards()
        {
            foreach (var card in this.cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            this.cards.Clear();
        }

        private void fillGrid()
        {
            // Orders troops by their position in TroopHelper's sorting list. Ids not in the list
            // get 1000, so they follow listed ones and, since OrderBy is stable, keep their input
            // order. The sorted copy replaces _troops, and the caller's list is not reordered.
            _troops = _troops.OrderBy(r => TroopHelper.getSortingOrder().Contains(r.TroopId) ? TroopHelper.getSortingOrder().IndexOf(r.TroopId) : 1000).ToList();

            foreach (var city in _troops)
            {
                if (city.TroopCount == 0)
                    continue;

                // Each child gets the troop id, its research level from ResearchHelper and its
                // count.
                reports.ReportScoutingUnitCard card = Controls.get<reports.ReportScoutingUnitCard>(this.goGrid).SetTroop(city.TroopId, ResearchHelper.GetUnitLevel(city.TroopId), city.TroopCount, 999);
                card.ShowControl();
                this.cards.Add(card);
            }
            this.goGrid.GetComponent<UIGrid>().Reposition();
        }
    }
}
