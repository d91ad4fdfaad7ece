/*
 * Fills a header card for one side of a scouting battle report and supplies the text its labels
 * show. A caller picks the side with SetAttacker, SetDefender or one of the WhenProtect variants.
 * Each one stores the report, that side's user detail and the outcome flags in fields, toggles
 * that side's panel, avatar, alliance and VIP widgets, and returns this so calls can chain.
 * ShowControl must come after one of those setters, because it reads _report and _isAttackerCard
 * to total the troop, killed and wounded counts before the base class shows the card. The private
 * label getters and the hero-image click handlers read the same fields, so they describe whichever
 * side was set last.
 */
using System;
using System.Collections.Generic;
using com.synelix.proto;
using UnityEngine;
using UnityEngine.EventSystems;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;

namespace dalbelix.ui.reports
{
    public class ReportUserScoutingHeaderCard : Control
    {
        #region Public

        public ReportUserScoutingHeaderCard()
            : base()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Methods

        /// <summary>
        /// Takes the shown user from the first battle record, so the report must hold at least one
        /// record. isUserAttacker says whether the viewing user was on the attacking side. winner
        /// sets _isWinner only when it equals 1; any other value counts as a loss. showTroops only
        /// matters later, when the troop total label is read.
        /// </summary>
        public ReportUserScoutingHeaderCard SetAttacker(UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true)
        {
            _report = report;
            _user = _report.BattleRecords[0].getAttacker().Info;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = true;
            _isWinner = (winner == 1) ? true : false;
            _showTroops = showTroops;

            // Both panels are toggled so only this side's widgets are visible. All three
            // backgrounds are cleared first so that exactly one is switched on at the end, even
            // when the card is reused.
            goDefender.SetActive(false);
            goAttacker.SetActive(true);
            goAttackerGreenBG.SetActive(false);
            goAttackerRedBG.SetActive(false);
            goAttackerGrayBG.SetActive(false);

            // A UserId of zero or less gets the fixed rebel_1 sprite instead of a player avatar;
            // getPlayerLabelText uses the same positive-id test to pick its name source.
            if (_user.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, "rebel_1");
            }

            // The alliance icon and label appear only for a positive ClanId, which matches the
            // ClanId < 1 check in the alliance label getters.
            if (_user.ClanId > 0)
            {
                goAttakerAllianceImage.SetActive(true);
                goAttakerAllianceLabel.SetActive(true);
            }
            else
            {
                goAttakerAllianceImage.SetActive(false);
                goAttakerAllianceLabel.SetActive(false);
            }

            // A positive VIP value shows the border. The icon and level digit are set only when
            // vipsDict has an entry for that value; otherwise they keep whatever a previous call
            // left.
            if (_user.UserVip > 0)
            {
                goAttackerHeroBorderVipImage.SetActive(true);

                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_user.UserVip];
                    // FType 1 and FType 2 each choose an icon; any other FType leaves the sprite
                    // unchanged.
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_vip_mob"); 
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }
                    
                    // Every level object is hidden, then the one at index Level - 1 is shown, so
                    // the list must be in level order. Example: Level 3 with five objects shows
                    // index 2; Level 7 with five objects shows none.
                    foreach (GameObject _go in AttackerVipNums)
                    {
                        _go.SetActive(false);
                    }
                    
                    if (AttackerVipNums.Count >= _vip.Level)
                    {
                        AttackerVipNums[_vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goAttackerHeroBorderVipImage.SetActive(false);
            }

            // The background is green when isUserAttacker equals _isWinner and red otherwise.
            // Example: the viewer attacked and winner was 1, so green; the viewer defended and
            // winner was 1, so red. getStatusLabelText uses the same test, so the text and the
            // colour agree.
            if ((_isUserAttacker && _isWinner) || (!_isUserAttacker && (!_isWinner)))
            {
                goAttackerGreenBG.SetActive(true);
            }
            else
            {
                goAttackerRedBG.SetActive(true);
            }

            return this;
        }

        /// <summary>
        /// Works like SetAttacker but reads the user from _report.AttackerInfo, so it needs no
        /// battle record. The outcome flags are still stored and the status label is still computed
        /// from them, but the background always ends gray.
        /// </summary>
        public ReportUserScoutingHeaderCard SetAttackerWhenProtect(UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true)
        {
            _report = report;
            _user = _report.AttackerInfo;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = true;
            _isWinner = (winner == 1) ? true : false;
            _showTroops = showTroops;

            goDefender.SetActive(false);
            goAttacker.SetActive(true);


            if (_user.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0)
            {
                goAttakerAllianceImage.SetActive(true);
                goAttakerAllianceLabel.SetActive(true);
            }
            else
            {
                goAttakerAllianceImage.SetActive(false);
                goAttakerAllianceLabel.SetActive(false);
            }

            if (_user.UserVip > 0)
            {
                goAttackerHeroBorderVipImage.SetActive(true);

                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_user.UserVip];
                    if (_vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_vip_mob");
                    }
                    else if (_vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }

                    foreach (GameObject _go in AttackerVipNums)
                    {
                        _go.SetActive(false);
                    }

                    if (AttackerVipNums.Count >= _vip.Level)
                    {
                        AttackerVipNums[_vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goAttackerHeroBorderVipImage.SetActive(false);
            }

            // All three backgrounds are set explicitly here rather than cleared at the start, so
            // the result does not depend on earlier state.
            goAttackerGreenBG.SetActive(false);
            goAttackerRedBG.SetActive(false);
            goAttackerGrayBG.SetActive(true);

            return this;
        }

        /// <summary>
        /// Mirrors SetAttacker for the defending side: the user comes from the first battle
        /// record's defender. _isAttackerCard is false, which steers ShowControl and
        /// getStatusLabelText to their defending branches.
        /// </summary>
        public ReportUserScoutingHeaderCard SetDefender(UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true)
        {
            _report = report;
            _user = _report.BattleRecords[0].getDefender().Info;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = false;
            _isWinner = (winner == 1) ? true : false;
            _showTroops = showTroops;

            goAttacker.SetActive(false);
            goDefender.SetActive(true);
            goDefenderGreenBG.SetActive(false);
            goDefenderRedBG.SetActive(false);
            goDefenderGrayBG.SetActive(false);

            if (_user.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0)
            {
                goDefenderAllianceImage.SetActive(true);
                goDefenderAllianceLabel.SetActive(true);
            }
            else
            {
                goDefenderAllianceImage.SetActive(false);
                goDefenderAllianceLabel.SetActive(false);
            }

            if (_user.UserVip > 0)
            {
                goDefenderHeroBorderVipImage.SetActive(true);

                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_prestige_mob");   
                    }
                    
                    foreach (GameObject _go in DefenderVipNums)
                    {
                        _go.SetActive(false);
                    }
                    
                    if (DefenderVipNums.Count >= _vip.Level)
                    {
                        DefenderVipNums[_vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goDefenderHeroBorderVipImage.SetActive(false);
            }

            // The defending card uses the opposite test: green when isUserAttacker differs from
            // _isWinner. Example: the viewer attacked and winner was 1, so this card is red while
            // the other side's card is green.
            if ((_isUserAttacker && (!_isWinner)) || (!_isUserAttacker && _isWinner))
            {
                goDefenderGreenBG.SetActive(true);
            }
            else
            {
                goDefenderRedBG.SetActive(true);
            }

            return this;
        }

        /// <summary>
        /// Reads _report.DefenderInfo instead of a battle record and always ends on the gray
        /// background, like SetAttackerWhenProtect.
        /// </summary>
        public ReportUserScoutingHeaderCard SetDefenderWhenProtect(UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true)
        {
            _report = report;
            _user = _report.DefenderInfo;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = false;
            _isWinner = (winner == 1) ? true : false;
            _showTroops = showTroops;

            goAttacker.SetActive(false);
            goDefender.SetActive(true);

            if (_user.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, KHAWUIHelper.getUserAvatar(_user.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0)
            {
                goDefenderAllianceImage.SetActive(true);
                goDefenderAllianceLabel.SetActive(true);
            }
            else
            {
                goDefenderAllianceImage.SetActive(false);
                goDefenderAllianceLabel.SetActive(false);
            }

            if (_user.UserVip > 0)
            {
                goDefenderHeroBorderVipImage.SetActive(true);

                if (GameStateStatic.vipsDict.ContainsKey(_user.UserVip))
                {
                    var _vip = GameStateStatic.vipsDict[_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_vip_mob"); 
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_prestige_mob");
                    }
                    
                    foreach (GameObject _go in DefenderVipNums)
                    {
                        _go.SetActive(false);
                    }
                    
                    if (DefenderVipNums.Count >= _vip.Level)
                    {
                        DefenderVipNums[_vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goDefenderHeroBorderVipImage.SetActive(false);
            }

            goDefenderGreenBG.SetActive(false);
            goDefenderRedBG.SetActive(false);
            goDefenderGrayBG.SetActive(true);

            return this;
        }

        /// <summary>
        /// The counters are reset first so that repeated calls do not add onto earlier totals. They
        /// are filled before base.ShowControl so the count labels read the new values.
        /// </summary>
        public override void ShowControl()
        {
            _troopsCount = 0;
            _killedCount = 0;
            _woundedCount = 0;
            // The attacking side sums count, lost and wounded across every battle record; an empty
            // record list gives zeros.
            if (_isAttackerCard)
            {
                foreach (BattleRecord battleRecord in _report.BattleRecords)
                {
                    foreach (BattleRecordMemberTroop battleRecordMemberTroop in battleRecord.getAttacker().Troops)
                    {
                        _troopsCount += battleRecordMemberTroop.getTroopCount();
                        _killedCount += battleRecordMemberTroop.getTroopLost();
                        _woundedCount += battleRecordMemberTroop.getTroopWounded();
                    }
                }
            }
            else
            {
                // The defending side reads only the first battle record and skips the sum when
                // there is none. Only entries with TroopId 17 add to the troop total, while lost
                // and wounded are summed over all entries.
                if (_report.BattleRecords.Count > 0)
                {
                    foreach (BattleRecordMemberTroop battleRecordMemberTroop in _report.BattleRecords[0].getDefender().Troops)
                    {
                        //defender count includes other stuff so just count for actual troops
                        if (battleRecordMemberTroop.TroopId == 17)
                        {
                            _troopsCount += battleRecordMemberTroop.getTroopCount();
                        }
                        _killedCount += battleRecordMemberTroop.getTroopLost();
                        _woundedCount += battleRecordMemberTroop.getTroopWounded();
                    }
                }
            }
            base.ShowControl();
        }

        #endregion
        #endregion

        #region Private

        #region Methods

        /// <summary>
        /// Returns WINNER_COLON under the same conditions that turn the background green in
        /// SetAttacker and SetDefender, and LOSER_COLON otherwise. Cards set by the WhenProtect
        /// variants still get one of these even though their background is gray.
        /// </summary>
        private string getStatusLabelText(ManagedLabel mLabel)
        {
            if ((_isAttackerCard && ((_isUserAttacker && _isWinner) || (!_isUserAttacker && !_isWinner))) ||
                (!_isAttackerCard && ((!_isUserAttacker && _isWinner) || (_isUserAttacker && !_isWinner))))
            {
                return Localization.Get("WINNER_COLON");
            }
            return Localization.Get("LOSER_COLON");
        }

        /// <summary>
        /// A positive UserId uses the player's own name. For zero or less, the id is looked up in
        /// darkLegionLeadersDict, and null is returned when it is not found.
        /// </summary>
        private string getPlayerLabelText(ManagedLabel mLabel)
        {
            if (_user == null)
            {
                return null;
            }
            if (_user.UserId > 0)
            {
                return _user.getUserName();
            }
            else if (GameStateStatic.darkLegionLeadersDict.ContainsKey(_user.UserId))
            {
                return GameStateStatic.darkLegionLeadersDict[_user.UserId].GetName();
            }
            return null;
        }

        /// <summary>
        /// For a UserId of zero or less, the transliterated city name is used as a format string
        /// with the leader name as argument {0}. If the id is not in darkLegionLeadersDict, an
        /// empty string is substituted.
        /// </summary>
        private string getCityLabelText(ManagedLabel mLabel)
        {
            if (_user == null)
            {
                return null;
            }

            if (_user.UserId > 0)
            {
                return DALBELIXHelper.translitString(_user.getCityName());
            }

            var _cityName = DALBELIXHelper.translitString(_user.getCityName());
            var _name = string.Empty;
            if (GameStateStatic.darkLegionLeadersDict.ContainsKey(_user.UserId))
            {
                _name = GameStateStatic.darkLegionLeadersDict[_user.UserId].GetName();
            }
            
            _cityName = string.Format(_cityName, _name);

            return _cityName;
        }

        /// <summary>
        /// MapCoords is split into the quotient and the remainder by 10000, and the label prints
        /// the remainder first. Example: 1230456 gives 123 and 456 and shows (456:123).
        /// </summary>
        private string getCityCoordLabelText(ManagedLabel mLabel)
        {
            if (_user == null)
            {
                return null;
            }

            int _xCoord = _user.MapCoords / 10000;
            int _yCoord = _user.MapCoords % 10000;
            return String.Format("({0}:{1})", _yCoord, _xCoord);
        }

        /// <summary>
        /// Both alliance getters read the same _user, which is whichever side was set last, and
        /// return null unless ClanId is positive.
        /// </summary>
        private string getAttakerAllianceLabelText(ManagedLabel mLabel)
        {
            if (_user == null || _user.ClanId < 1)
            {
                return null;
            }

            return _user.getClanName();
        }

        private string getDefenderAllianceLabelText(ManagedLabel mLabel)
        {
            if (_user == null || _user.ClanId < 1)
            {
                return null;
            }

            return _user.getClanName();
        }

        /// <summary>
        /// Only the troop total is hidden as ??? when showTroops was false; the killed and wounded
        /// counts always show their numbers.
        /// </summary>
        private string getTroopsCountLabelText(ManagedLabel mLabel)
        {
            if (!_showTroops)
            {
                return "???";
            }
            return _troopsCount.ToString();
        }

        private string getKilledCountLabelText(ManagedLabel mLabel)
        {
            return _killedCount.ToString();
        }

        private string getWoundedCountLabelText(ManagedLabel mLabel)
        {
            return _woundedCount.ToString();
        }

        #region handle click

        /// <summary>
        /// Opens the viewer's own profile when the shown user is the viewer, and another player's
        /// profile for any other positive id. For ids of zero or less it opens nothing. It returns
        /// true in every case.
        /// </summary>
        private bool attackerHeroImageClick(GameObject go)
        {
            if (GameState.selfUserId == _user.UserId)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_user.UserId > 0)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>().SetParentControl(this).SetUser(_user.UserId).ShowControl();
            }
            return true;
        }

        /// <summary>
        /// Routes the same way as attackerHeroImageClick, using the single _user field.
        /// </summary>
        private bool defenderHeroImageClick(GameObject go)
        {
            if (GameState.selfUserId == _user.UserId)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else if (_user.UserId > 0)
            {
                Controls.get<dalbelix.ui.player_profile.UserProfileEnemyControl>().SetParentControl(this).SetUser(_user.UserId).ShowControl();
            }
            return true;
        }

        #endregion

        #endregion

        #endregion
        #region Additional Classes

        [SerializeField]
        private UISprite spriteAttackerBG;
        [SerializeField]
        private UISprite spriteAttackerHeaderBG;
        [SerializeField]
        private UISprite spriteAttackerHeaderGlow;
        [SerializeField]
        private UISprite spriteAttackerHeroImage;
        [SerializeField]
        private UISprite spriteAttackerHeroVipImage;

        [SerializeField]
        private UISprite spriteDefenderBG;
        [SerializeField]
        private UISprite spriteDefenderHeaderBG;
        [SerializeField]
        private UISprite spriteDefenderHeaderGlow;
        [SerializeField]
        private UISprite spriteDefenderHeroImage;
        [SerializeField]
        private UISprite spriteDefenderHeroVipImage;

        [SerializeField]
        private GameObject goAttacker;
        [SerializeField]
        private GameObject goAttackerHeroBorderVipImage;
        [SerializeField]
        private GameObject goAttakerAllianceImage;
        [SerializeField]
        private GameObject goAttakerAllianceLabel;

        [SerializeField]
        private GameObject goDefender;
        [SerializeField]
        private GameObject goDefenderHeroBorderVipImage;
        [SerializeField]
        private GameObject goDefenderAllianceImage;
        [SerializeField]
        private GameObject goDefenderAllianceLabel;

        [SerializeField]
        private GameObject goAttackerGreenBG;
        [SerializeField]
        private GameObject goAttackerRedBG;
        [SerializeField]
        private GameObject goAttackerGrayBG;
        [SerializeField]
        private GameObject goDefenderGreenBG;
        [SerializeField]
        private GameObject goDefenderRedBG;
        [SerializeField]
        private GameObject goDefenderGrayBG;

        /// <summary>
        /// _report and _user are set by the setters and read by ShowControl, the label getters and
        /// the click handlers; they stay null until a setter runs.
        /// </summary>
        [NonSerialized]
        private UserReportRecord _report;
        [NonSerialized]
        private UserReportDetail _user;
        /// <summary>
        /// These totals are filled by ShowControl and read by the count label getters.
        /// </summary>
        int _troopsCount;
        int _killedCount;
        int _woundedCount;
        /// <summary>
        /// These flags are stored by the setters; _isAttackerCard picks the branch in ShowControl
        /// and getStatusLabelText.
        /// </summary>
        bool _isUserAttacker;
        bool _isAttackerCard;
        bool _isWinner;
        bool _showTroops;

        /// <summary>
        /// Level indicator objects, one per VIP level in order and assigned from outside; the
        /// setters show only index Level - 1.
        /// </summary>
        public List<GameObject> AttackerVipNums = new List<GameObject>();
        public List<GameObject> DefenderVipNums = new List<GameObject>();

        #endregion
    }
}
