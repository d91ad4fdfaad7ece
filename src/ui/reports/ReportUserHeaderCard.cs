/*
 * Fills one half of a battle-report header card, for either the attacking or the defending side,
 * from a UserReportRecord and shows that side's avatar, alliance, VIP badge, result colour, troop
 * totals and gained resources. A caller first picks one of the four Set methods, which stores the
 * report, the chosen user record and the flags in fields and toggles the child objects. The caller
 * then calls ShowControl, which recomputes the troop, loss and destruction totals before the base
 * control is shown. The private label getters and click handlers read only those shared fields, so
 * a Set method must run before ShowControl and before any of them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dalbelix.components;

using com.synelix.proto;

using ManagedLabel = dalbelix.components.ManagedLabel;

using dalbelix.data;

using dalbelix.data.model;
using dalbelix.ui.player_profile;
using dalbelix.ui.map;
using dalbelix.controllers;

namespace dalbelix.ui.reports {
    /// <summary>
    /// Reports its control type as a slider card; only one of the two halves, goAttacker or
    /// goDefender, is active at a time.
    /// </summary>
    public class ReportUserHeaderCard : Control {
        /// <summary>
        /// Sprites and objects for the attacking half: background, header, avatar and the VIP icon
        /// drawn over the avatar border.
        /// </summary>
        [SerializeField] private UISprite spriteAttackerBG;
        [SerializeField] private UISprite spriteAttackerHeaderBG;
        [SerializeField] private UISprite spriteAttackerHeaderGlow;
        [SerializeField] private UISprite spriteAttackerHeroImage;
        [SerializeField] private UISprite spriteAttackerHeroVipImage;

        /// <summary>
        /// Defending-half counterparts of the sprites above, filled by SetDefender and
        /// SetDefenderWhenProtect.
        /// </summary>
        [SerializeField] private UISprite spriteDefenderBG;
        [SerializeField] private UISprite spriteDefenderHeaderBG;
        [SerializeField] private UISprite spriteDefenderHeaderGlow;
        [SerializeField] private UISprite spriteDefenderHeroImage;
        [SerializeField] private UISprite spriteDefenderHeroVipImage;

        [SerializeField] private GameObject goAttacker;
        [SerializeField] private GameObject goAttackerHeroBorderVipImage;
        [SerializeField] private GameObject goAttakerAllianceImage;
        [SerializeField] private GameObject goAttakerAllianceLabel;

        /// <summary>
        /// Shown by ShowControl only when the attacking side's first battle record reports at least
        /// one building level lost.
        /// </summary>
        [SerializeField] private GameObject goDestroyedPanel;

        /// <summary>
        /// On the attacking half, the capture panel takes the place of the resources panel;
        /// SetAttacker swaps them.
        /// </summary>
        [SerializeField] private GameObject goAttackerResources;
        [SerializeField] private GameObject goCapturePanel;

        [SerializeField] private GameObject goDefender;
        [SerializeField] private GameObject goDefenderHeroBorderVipImage;
        [SerializeField] private GameObject goDefenderAllianceImage;
        [SerializeField] private GameObject goDefenderAllianceLabel;
        [SerializeField] private GameObject goDefenderResouces;

        /// <summary>
        /// Shared by both halves; its text comes from getHeroPrisonLabelText.
        /// </summary>
        [SerializeField] private GameObject goHeroPrison;

        /// <summary>
        /// The troops panel and the resources panel of each half form a pair: the Set methods start
        /// with troops shown, and arrowButtonClick flips both, so exactly one of the pair stays
        /// visible.
        /// </summary>
        [SerializeField] private GameObject goAttackerTroopsPanel;
        [SerializeField] private GameObject goAttackerResourcesPanel;
        [SerializeField] private GameObject goDefenderTroopsPanel;

        /// <summary>
        /// Result backgrounds; each Set method turns all three off before turning one on, so a
        /// reused card never shows two colours.
        /// </summary>
        [SerializeField] private GameObject goAttackerGreenBG;
        [SerializeField] private GameObject goAttackerRedBG;
        [SerializeField] private GameObject goAttackerGrayBG;

        [SerializeField] private GameObject goDefenderGreenBG;
        [SerializeField] private GameObject goDefenderRedBG;
        [SerializeField] private GameObject goDefenderGrayBG;

        [SerializeField] private GameObject goAttackerBonusesButton;
        [SerializeField] private GameObject goDefenderBonusesButton;

        /// <summary>
        /// The report and the user record shown on this card; the user record is chosen by the Set
        /// method and read by every label getter and click handler.
        /// </summary>
        [NonSerialized] private UserReportRecord _report;
        [NonSerialized] private UserReportDetail _user;
        /// <summary>
        /// Resources gained by the attacking side; every Set method takes them from
        /// AttackerInfo.GainRes, whichever half is shown.
        /// </summary>
        [NonSerialized] private ResourceRecord _resources;
        /// <summary>
        /// Totals recomputed from zero on each ShowControl call and read by the count label
        /// getters.
        /// </summary>
        private int _troopsCount;
        private int _killedCount;
        private int _woundedCount;
        private int _destroyedCount;
        /// <summary>
        /// True when the viewing user attacked; combined with _isWinner it picks the colour and the
        /// winner or loser text.
        /// </summary>
        private bool _isUserAttacker;
        /// <summary>
        /// Selects the half that ShowControl and arrowButtonClick work on.
        /// </summary>
        private bool _isAttackerCard;
        /// <summary>
        /// Set from the winner argument: true only when it equals 1.
        /// </summary>
        private bool _isWinner;
        /// <summary>
        /// When false, the troop count label shows "???" instead of the number.
        /// </summary>
        private bool _showTroops;
        /// <summary>
        /// Set to true only by SetDefender, when the user did not attack and the first battle
        /// record has a captured hero.
        /// </summary>
        private bool _defenderHeroCaptured;

        /// <summary>
        /// One object per VIP level, in level order; the Set methods show only the entry at index
        /// Level - 1.
        /// </summary>
        public List<GameObject> AttackerVipNums = new List<GameObject> ();
        public List<GameObject> DefenderVipNums = new List<GameObject> ();

        public override ControlType getType() {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Shows the attacking half for a normal battle, using the attacking member of the first
        /// battle record as the user; returns this so a call can be chained into ShowControl.
        /// </summary>
        public ReportUserHeaderCard SetAttacker (UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true) {
            _report = report;
            _resources = report.AttackerInfo.GainRes;
            // Reads BattleRecords[0], so the report must hold at least one battle record.
            _user = _report.BattleRecords [0].getAttacker ().Info;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = true;
            _isWinner = winner == 1 ? true : false;
            _showTroops = showTroops;

            goDefender.SetActive (false);

            goAttacker.SetActive (true);

            goAttackerResources.SetActive (true);
            goCapturePanel.SetActive (false);

            // The prison notice is shown here only when the user attacked and the hero was
            // captured.
            goHeroPrison.SetActive (isUserAttacker && _report.BattleRecords [0].HeroCaptured);
            _defenderHeroCaptured = false;

            goAttackerGreenBG.SetActive (false);
            goAttackerRedBG.SetActive (false);
            goAttackerGrayBG.SetActive (false);

            goAttackerTroopsPanel.SetActive (true);
            goAttackerResourcesPanel.SetActive (false);

            // The bonuses button appears only for a report with exactly one battle record whose
            // attacking member has at least one bonus, matching attackerBonusesButtonClick, which
            // opens the first record.
            if (_report.getBattleRecords ().Count == 1 &&
                ReportBattleEffectsCard.getAttackerAndDefenderBonuses (_report.getType (), _report.getBattleRecords () [0].getAttacker (), false, false).Count > 0) {
                goAttackerBonusesButton.SetActive (true);
            } else {
                goAttackerBonusesButton.SetActive (false);
            }

            // A user id of zero or less gets the fixed "rebel_1" avatar instead of a user avatar.
            if (_user.UserId > 0) {
                KHAWUIHelper.setControlImage (spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar (_user.UserAvatar));
            } else {
                KHAWUIHelper.setControlImage (spriteAttackerHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0) {
                goAttakerAllianceImage.SetActive (true);
                goAttakerAllianceLabel.SetActive (true);
            } else {
                goAttakerAllianceImage.SetActive (false);
                goAttakerAllianceLabel.SetActive (false);
            }

            // A VIP level that is missing from vipsDict still shows the border but leaves the icon
            // and level numbers as they were. An FType of 1 or 2 selects one of two icons, and any
            // other value keeps the current sprite.
            if (_user.UserVip > 0) {
                goAttackerHeroBorderVipImage.SetActive (true);
                if (GameStateStatic.vipsDict.ContainsKey (_user.UserVip)) {
                    Vip _vip = GameStateStatic.vipsDict [_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage (spriteAttackerHeroVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage (spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }
                    // Hides every level number first, so a card reused for another user shows only
                    // the new level.
                    foreach (var vll in AttackerVipNums) {
                        vll.SetActive (false);
                    }
                    // Example: with 10 entries, level 3 shows entry index 2, while level 12 fails
                    // the check and no number is shown.
                    if (AttackerVipNums.Count >= _vip.Level) {
                        AttackerVipNums [_vip.Level - 1].SetActive (true);
                    }
                }
            } else {
                goAttackerHeroBorderVipImage.SetActive (false);
            }

            // Green when _isUserAttacker equals _isWinner. For example, a user who defended with
            // winner 0 gives false and false, so green; otherwise the background is red.
            if ((_isUserAttacker && _isWinner) || (!_isUserAttacker && !_isWinner)) {
                goAttackerGreenBG.SetActive (true);
            } else {
                goAttackerRedBG.SetActive (true);
            }

            // With the defender's city state equal to 5 and a win by the attacking user, the
            // capture panel replaces the resources panel.
            if (_report.BattleRecords [0].Defender.Info.hasCityState () &&
                _report.BattleRecords [0].Defender.Info.CityState == 5 && _isUserAttacker && _isWinner) {
                goAttackerResources.SetActive (false);
                goCapturePanel.SetActive (true);
            }

            return this;
        }

        /// <summary>
        /// Variant of SetAttacker that takes the user from AttackerInfo rather than a battle
        /// record, never shows the prison notice and always ends with the gray background.
        /// </summary>
        public ReportUserHeaderCard SetAttackerWhenProtect (UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true) {
            _report = report;
            _resources = _report.AttackerInfo.GainRes;
            _user = _report.AttackerInfo;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = true;
            _isWinner = winner == 1 ? true : false;
            _showTroops = showTroops;

            goDefender.SetActive (false);

            goAttacker.SetActive (true);

            goAttackerResources.SetActive (true);
            goCapturePanel.SetActive (false);

            // Hides the prison notice and clears the capture flag, so a card reused from an
            // earlier report does not keep showing them.
            goHeroPrison.SetActive (false);
            _defenderHeroCaptured = false;

            if (_report.getBattleRecords ().Count == 1 &&
                ReportBattleEffectsCard.getAttackerAndDefenderBonuses (_report.getType (), _report.getBattleRecords () [0].getAttacker (), false, false).Count > 0) {
                goAttackerBonusesButton.SetActive (true);
            } else {
                goAttackerBonusesButton.SetActive (false);
            }

            if (_user.UserId > 0) {
                KHAWUIHelper.setControlImage (spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar (_user.UserAvatar));
            } else {
                KHAWUIHelper.setControlImage (spriteAttackerHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0) {
                goAttakerAllianceImage.SetActive (true);
                goAttakerAllianceLabel.SetActive (true);
            } else {
                goAttakerAllianceImage.SetActive (false);
                goAttakerAllianceLabel.SetActive (false);
            }

            if (_user.UserVip > 0) {
                goAttackerHeroBorderVipImage.SetActive (true);
                if (GameStateStatic.vipsDict.ContainsKey (_user.UserVip)) {
                    Vip _vip = GameStateStatic.vipsDict [_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage (spriteAttackerHeroVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage (spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (var vll in AttackerVipNums) {
                        vll.SetActive (false);
                    }
                    if (AttackerVipNums.Count >= _vip.Level) {
                        AttackerVipNums [_vip.Level - 1].SetActive (true);
                    }
                }
            } else {
                goAttackerHeroBorderVipImage.SetActive (false);
            }

            // The gray background replaces the win/loss colouring for this variant.
            goAttackerGreenBG.SetActive (false);
            goAttackerRedBG.SetActive (false);
            goAttackerGrayBG.SetActive (true);

            return this;
        }

        /// <summary>
        /// Shows the defending half, using the defending member of the first battle record as the
        /// user; the bonuses check reads getDefenderInfo().Armies instead of the battle records.
        /// </summary>
        public ReportUserHeaderCard SetDefender (UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true) {
            _report = report;
            _resources = report.AttackerInfo.GainRes;
            _user = _report.BattleRecords [0].getDefender ().Info;
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = false;
            _isWinner = winner == 1 ? true : false;
            _showTroops = showTroops;

            goAttacker.SetActive (false);

            goDefender.SetActive (true);

            goDefenderGreenBG.SetActive (false);
            goDefenderRedBG.SetActive (false);
            goDefenderGrayBG.SetActive (false);

            goDefenderTroopsPanel.SetActive (true);
            goDefenderResouces.SetActive (false);

            // Shown only when the defender info holds exactly one army with at least one bonus,
            // since defenderBonusesButtonClick opens Armies[0].
            if (_report.getDefenderInfo ().Armies.Count == 1 &&
                ReportBattleEffectsCard.getAttackerAndDefenderBonuses (_report.getType (), _report.getDefenderInfo ().Armies [0], true, true).Count > 0) {
                goDefenderBonusesButton.SetActive (true);
            } else {
                goDefenderBonusesButton.SetActive (false);
            }

            // The prison notice and _defenderHeroCaptured share one condition: the user did not
            // attack and the hero was captured, which makes getHeroPrisonLabelText show the
            // captured-hero text.
            goHeroPrison.SetActive (!isUserAttacker && _report.BattleRecords [0].HeroCaptured);
            _defenderHeroCaptured = !isUserAttacker && _report.BattleRecords [0].HeroCaptured;

            if (_user.UserId > 0) {
                KHAWUIHelper.setControlImage (spriteDefenderHeroImage, KHAWUIHelper.getUserAvatar (_user.UserAvatar));
            } else {
                KHAWUIHelper.setControlImage (spriteDefenderHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0) {
                goDefenderAllianceImage.SetActive (true);
                goDefenderAllianceLabel.SetActive (true);
            } else {
                goDefenderAllianceImage.SetActive (false);
                goDefenderAllianceLabel.SetActive (false);
            }

            if (_user.UserVip > 0) {
                goDefenderHeroBorderVipImage.SetActive (true);
                if (GameStateStatic.vipsDict.ContainsKey (_user.UserVip)) {
                    Vip _vip = GameStateStatic.vipsDict [_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage (spriteDefenderHeroVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage (spriteDefenderHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (var vll in DefenderVipNums) {
                        vll.SetActive (false);
                    }
                    if (DefenderVipNums.Count >= _vip.Level) {
                        DefenderVipNums [_vip.Level - 1].SetActive (true);
                    }
                }
            } else {
                goDefenderHeroBorderVipImage.SetActive (false);
            }

            // The reverse of the attacking-half rule: green when _isUserAttacker differs from
            // _isWinner. For example, attacked and winner 0 gives true and false, so green.
            if ((_isUserAttacker && !_isWinner) || (!_isUserAttacker && _isWinner)) {
                goDefenderGreenBG.SetActive (true);
            } else {
                goDefenderRedBG.SetActive (true);
            }

            return this;
        }

        /// <summary>
        /// Defending-half variant of SetAttackerWhenProtect: user taken from the report's info
        /// records, no prison notice and a gray background.
        /// </summary>
        public ReportUserHeaderCard SetDefenderWhenProtect (UserReportRecord report, bool isUserAttacker, int winner, bool showTroops = true) {
            _report = report;
            _resources = _report.AttackerInfo.GainRes;
            // When the defender info has user id 0, the attacking side's info is shown on the
            // defending half instead.
            if (_report.DefenderInfo.UserId == 0) {
                _user = _report.AttackerInfo;
            } else {
                _user = _report.DefenderInfo;
            }
            _isUserAttacker = isUserAttacker;
            _isAttackerCard = false;
            _isWinner = winner == 1 ? true : false;
            _showTroops = showTroops;

            goAttacker.SetActive (false);

            goDefender.SetActive (true);

            // Same single-army rule as in SetDefender, so the button and its click handler agree
            // on Armies[0].
            if (_report.getDefenderInfo ().Armies.Count == 1 &&
                ReportBattleEffectsCard.getAttackerAndDefenderBonuses (_report.getType (), _report.getDefenderInfo ().Armies [0], true, true).Count > 0) {
                goDefenderBonusesButton.SetActive (true);
            } else {
                goDefenderBonusesButton.SetActive (false);
            }

            goHeroPrison.SetActive (false);

            if (_user.UserId > 0) {
                KHAWUIHelper.setControlImage (spriteDefenderHeroImage, KHAWUIHelper.getUserAvatar (_user.UserAvatar));
            } else {
                KHAWUIHelper.setControlImage (spriteDefenderHeroImage, "rebel_1");
            }

            if (_user.ClanId > 0) {
                goDefenderAllianceImage.SetActive (true);
                goDefenderAllianceLabel.SetActive (true);
            } else {
                goDefenderAllianceImage.SetActive (false);
                goDefenderAllianceLabel.SetActive (false);
            }

            if (_user.UserVip > 0) {
                goDefenderHeroBorderVipImage.SetActive (true);
                if (GameStateStatic.vipsDict.ContainsKey (_user.UserVip)) {
                    Vip _vip = GameStateStatic.vipsDict [_user.UserVip];
                    if (_vip.FType == 1) {
                        KHAWUIHelper.setControlImage (spriteDefenderHeroVipImage, "gui_icon_vip_mob");
                    } else if (_vip.FType == 2) {
                        KHAWUIHelper.setControlImage (spriteDefenderHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (var vll in DefenderVipNums) {
                        vll.SetActive (false);
                    }
                    if (DefenderVipNums.Count >= _vip.Level) {
                        DefenderVipNums [_vip.Level - 1].SetActive (true);
                    }
                }
            } else {
                goDefenderHeroBorderVipImage.SetActive (false);
            }

            // Gray replaces the win/loss colouring, as in SetAttackerWhenProtect.
            goDefenderGreenBG.SetActive (false);
            goDefenderRedBG.SetActive (false);
            goDefenderGrayBG.SetActive (true);

            return this;
        }

        /// <summary>
        /// Recomputes the totals from the stored report each time the card is shown, then shows the
        /// base control so the label getters read fresh values.
        /// </summary>
        public override void ShowControl () {
            // Resetting first keeps a second ShowControl call from adding the same troops twice.
            _troopsCount = 0;
            _killedCount = 0;
            _woundedCount = 0;
            _destroyedCount = 0;

            goDestroyedPanel.SetActive (false);

            if (_isAttackerCard) {
                // For the three barbarian report types the count starts from
                // FailReport.TroopCount; the troops of every battle record are then added on top.
                if (_report.getType () == ReportType.BARBARIANS_FORTRESSES || _report.getType () == ReportType.BARBARIANS ||
                    _report.getType () == ReportType.BARBARIANS_CAPTURE) {
                    _troopsCount = _report.FailReport.TroopCount;
                }
                foreach (var br in _report.BattleRecords) {
                    foreach (BattleRecordMemberTroop brt in br.getAttacker().Troops) {
                        _troopsCount += brt.getTroopCount ();
                        _killedCount += brt.getTroopLost ();
                        _woundedCount += brt.getTroopWounded ();
                    }
                }
                // Destruction is summed over the first battle record only, and only when a record
                // exists.
                if (_report.BattleRecords.Count  > 0) {
                    foreach (BattleRecordMemberDestruction brd in _report.BattleRecords [0].getAttacker ().getDestruction ()) {
                        // Each entry adds the number of levels lost. Example: 5 to 3 and 4 to 4
                        // give 2 + 0 = 2, which shows the destroyed panel.
                        _destroyedCount += brd.PreviousLevel - brd.NewLevel;
                    }
                }
                if (_destroyedCount > 0) {
                    goDestroyedPanel.SetActive (true);
                }
            } else {
                // The defending half counts only the first battle record's defending troops and
                // never sets a destroyed count.
                if (_report.BattleRecords.Count > 0) {
                    foreach (BattleRecordMemberTroop brt in _report.BattleRecords [0].getDefender ().Troops) {
                        _troopsCount += brt.getTroopCount ();
                        _killedCount += brt.getTroopLost ();
                        _woundedCount += brt.getTroopWounded ();
                    }
                }
            }

            base.ShowControl ();
        }

        /// <summary>
        /// Applies the same colour rules as the Set methods: winner text when the shown half is
        /// green, loser text otherwise. The label argument isn't read.
        /// </summary>
        private string getStatusLabelText (ManagedLabel mLabel) {
            if ((_isAttackerCard && ((_isUserAttacker && _isWinner) || (!_isUserAttacker && !_isWinner))) ||
                (!_isAttackerCard && ((!_isUserAttacker && _isWinner) || (_isUserAttacker && !_isWinner)))) {
                return Localization.Get ("WINNER_COLON");
            }
            return Localization.Get ("LOSER_COLON");
        }

        /// <summary>
        /// A positive user id gives the transliterated user name. An id of zero or less is looked
        /// up in darkLegionLeadersDict, and null is returned when it isn't found.
        /// </summary>
        private string getPlayerLabelText (ManagedLabel mLabel) {
            if (_user == null) {
                return null;
            }
            // This and the later label getters return null when no Set method has stored a user.
            if (_user.UserId > 0) {
                return _user.getUserName ().translitString ();
            } else if (GameStateStatic.darkLegionLeadersDict.ContainsKey (_user.UserId)) {
                return GameStateStatic.darkLegionLeadersDict [_user.UserId].GetName ();
            }
            return null;
        }

        /// <summary>
        /// For a user id of zero or less, the city name is treated as a format string whose {0} is
        /// filled with the dark-legion leader's name, or with an empty string when the id is not in
        /// the dictionary.
        /// </summary>
        private string getCityLabelText (ManagedLabel mLabel) {
            if (_user == null) {
                return null;
            }
            if (_user.UserId > 0) {
                return _user.getCityName ().translitString ();
            }
            string cityLabel = _user.getCityName ().translitString ();
            string argString = string.Empty;
            if (GameStateStatic.darkLegionLeadersDict.ContainsKey (_user.UserId)) {
                argString = GameStateStatic.darkLegionLeadersDict [_user.UserId].GetName ();
            }
            cityLabel = string.Format (cityLabel, argString);
            return cityLabel;
        }

        /// <summary>
        /// MapCoords packs y times 10000 plus x. Example: 1230456 gives y 123 and x 456, shown as
        /// "(456:123)".
        /// </summary>
        private string getCityCoordLabelText (ManagedLabel mLabel) {
            if (_user == null) {
                return null;
            }
            int coorsY = _user.MapCoords / 10000;
            int coorsX = _user.MapCoords % 10000;
            return string.Format ("({0}:{1})", new object[] { coorsX, coorsY });
        }

        /// <summary>
        /// Both alliance getters return the same clan name for whichever user the card holds, and
        /// null when the clan id is below 1; the Set methods hide those labels in that case.
        /// </summary>
        private string getAttakerAllianceLabelText (ManagedLabel mLabel) {
            if (_user == null || _user.ClanId < 1) {
                return null;
            }
            return _user.getClanName ();
        }

        private string getDefenderAllianceLabelText (ManagedLabel mLabel) {
            if (_user == null || _user.ClanId < 1) {
                return null;
            }
            return _user.getClanName ();
        }

        /// <summary>
        /// Hides the real number behind "???" when the Set call passed showTroops false.
        /// </summary>
        private string getTroopsCountLabelText (ManagedLabel mLabel) {
            if (!_showTroops) {
                return "???";
            }
            return _troopsCount.ToString ();
        }

        private string getKilledCountLabelText (ManagedLabel mLabel) {
            return _killedCount.ToString ();
        }

        private string getWoundedCountLabelText (ManagedLabel mLabel) {
            return _woundedCount.ToString ();
        }

        private string getDestroyedCountLabelText (ManagedLabel mLabel) {
            return _destroyedCount.ToString ();
        }

        /// <summary>
        /// Each resource getter returns "0" when the record is missing. Fuel reads stone, energy
        /// reads food, plastic reads wood, metal reads iron and money reads silver.
        /// </summary>
        private string getFuelCountLabelText (ManagedLabel mLabel) {
            if (_resources == null) {
                return "0";
            }
            return _resources.getStone ().ToString ();
        }

        private string getEnergyCountLabelText (ManagedLabel mLabel) {
            if (_resources == null) {
                return "0";
            }
            return _resources.getFood ().ToString ();
        }

        private string getPlasticCountLabelText (ManagedLabel mLabel) {
            if (_resources == null) {
                return "0";
            }
            return _resources.getWood ().ToString ();
        }

        private string getMetalCountLabelText (ManagedLabel mLabel) {
            if (_resources == null) {
                return "0";
            }
            return _resources.getIron ().ToString ();
        }

        private string getMoneyCountLabelText (ManagedLabel mLabel) {
            if (_resources == null) {
                return "0";
            }
            return _resources.getSilver ().ToString ();
        }

        /// <summary>
        /// Captured-hero text when _defenderHeroCaptured is set, otherwise the text for capturing
        /// the hero.
        /// </summary>
        private string getHeroPrisonLabelText (ManagedLabel mLabel) {
            if (_defenderHeroCaptured) {
                return Localization.Get ("YOUR_HERO_WAS_CAPTURED");
            }
            return Localization.Get ("YOU_CAPTURED_THE_HERO");
        }

        /// <summary>
        /// Opens the user's own profile when the card shows the current user, and an enemy profile
        /// for any other positive id. For an id of zero or less, it moves the map to that user's
        /// tile.
        /// </summary>
        private bool attackerHeroImageClick (GameObject go) {
            if (GameState.selfUserId == _user.UserId) {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
            } else if (_user.UserId > 0) {
                Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_user.UserId).ShowControl();
            } else {
                // Splits MapCoords the same way as getCityCoordLabelText, giving a Vector2 of x
                // then y.
                var cellCoord = new Vector2(_user.MapCoords % 10000, _user.MapCoords / 10000);
                GameController.ShowGlobalMapOnTile (cellCoord, delegate {
                    GlobalMapController.getInstance().ZoomMapIn(delegate {
                        Controls.get<LensControl>(null).SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
                    });
                });
                // Called right after the map request starts, not inside the callbacks. The
                // callbacks then run in order: first the map shows the tile, then it zooms in,
                // then the lens opens on the decoded map object.
                ControlManager.HideAllVisibleStackControls ();
            }
            return true;
        }

        private bool defenderHeroImageClick (GameObject go) {
            if (GameState.selfUserId == _user.UserId) {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
            } else if (_user.UserId > 0) {
                Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_user.UserId).ShowControl();
            } else {
                var cellCoord = new Vector2(_user.MapCoords % 10000, _user.MapCoords / 10000);
                GameController.ShowGlobalMapOnTile (cellCoord, delegate {
                    GlobalMapController.getInstance().ZoomMapIn(delegate {
                        Controls.get<LensControl>(null).SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
                    });
                });
                ControlManager.HideAllVisibleStackControls ();
            }
            return true;
        }

        /// <summary>
        /// Flips the troops and resources panels of the shown half; since the Set methods start
        /// them opposite, they stay opposite.
        /// </summary>
        private bool arrowButtonClick (GameObject go) {
            if (_isAttackerCard) {
                goAttackerTroopsPanel.SetActive (!goAttackerTroopsPanel.activeSelf);
                goAttackerResourcesPanel.SetActive (!goAttackerResourcesPanel.activeSelf);
            } else {
                // The defending half flips only when the user has no city state or a state other
                // than CAPITOL; otherwise the click does nothing.
                if (!_user.hasCityState() || _user.CityState != CityState.CAPITOL) {
                    goDefenderTroopsPanel.SetActive (!goDefenderTroopsPanel.activeSelf);
                    goDefenderResouces.SetActive (!goDefenderResouces.activeSelf);
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the bonus table for the attacking member of the first battle record; the last
        /// argument is true when the defender's city state is 1.
        /// </summary>
        private bool attackerBonusesButtonClick (GameObject go) {
            Controls.get<ReportTableControl>(null).SetReportBonuses(_report.getType(), _report.BattleRecords [0].getAttacker(), false, _report.getDefenderInfo().CityState == 1).ShowControl();
            return true;
        }

        /// <summary>
        /// Opens the bonus table for the first defending army, the same army whose bonuses made
        /// SetDefender show this button.
        /// </summary>
        private bool defenderBonusesButtonClick (GameObject go) {
            Controls.get<ReportTableControl>(null).SetReportBonuses(_report.getType(), _report.getDefenderInfo().Armies [0], true, _report.getDefenderInfo().CityState == 1).ShowControl();
            return true;
        }
    }
}
