/*
 * Drives the right-hand HUD panel. It subscribes to message-counter, mail, report, army and clan
 * data sources, so each change re-runs UpdateControl. UpdateControl switches the city and map
 * buttons, rebuilds the per-category report lists and refreshes the mail, alliance, gift and
 * support badges. ShowControl has to run first, because it creates the three report buckets and
 * fetches the badge tweeners that UpdateControl indexes and animates. Each badge count is compared
 * with the last value seen, so its ping-pong animation plays only when the count grows. Button
 * handlers open dialogs or move between city and global map, and label callbacks return the cached
 * counts.
 */
using com.synelix.proto;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.alliance;
using dalbelix.ui.army;
using dalbelix.ui.building_shop;
using dalbelix.ui.mail;
using dalbelix.ui.main_dialog;
using dalbelix.ui.marks;
using dalbelix.ui.more;
using dalbelix.ui.treasury;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using com.synelix.json;
using dalbelix.communication;
using dalbelix.quest;
using dalbelix.ui.notify;

namespace dalbelix.ui.viewport
{
    public class ViewPortRight : Control
    {
        /// <summary>
        /// Keys of the report buckets in _userReportRecords; the mail dialog shows these categories
        /// on tabs 1, 2 and 3.
        /// </summary>
        private enum ReportMailType
        {
            Attack = 0,
            Defence = 1,
            Resourses = 2
        }

        [SerializeField] private GameObject goModeNormal = null;
        [SerializeField] private GameObject goMap = null;
        [SerializeField] private GameObject goMailNotifyIcon = null;
        [SerializeField] private GameObject goAllianceNotifyIcon = null;
        [SerializeField] private GameObject goAllianceGiftIcon = null;
        [SerializeField] private GameObject goMoreNotifyIcon = null;
        [SerializeField] private GameObject goArmy = null;
        [SerializeField] private GameObject goBuilding = null;
        [SerializeField] private GameObject goCity = null;
        [SerializeField] private GameObject goAllMarks = null;
        [SerializeField] private GameObject goReturn = null;
        [SerializeField] private GameObject goModeConstructor = null;
        
        /// <summary>
        /// Tracks whether the gift icon is in its shown state, so the show and hide animations run
        /// only when that state changes.
        /// </summary>
        private bool _alliancePrizeShowed;

        /// <summary>
        /// Last total used to detect growth; it starts at zero, so the first non-zero total after
        /// creation triggers the sound and animation.
        /// </summary>
        private int _lastMailCount;
        private int _newAllMailCount;
        /// <summary>
        /// User mail and report counts are kept apart because mailButtonClick picks its opening tab
        /// from each of them separately.
        /// </summary>
        private int _mailCount;
        private int _reportsCount;

        private int _lastAllianceNotifyCount;
        private int _newAllianceNotifyCount;
        
        private int _lastSupportMessageCount;
        private int _newSupportMessageCount;

        private int _newGiftsCount = 0;

        /// <summary>
        /// The mail, alliance and support tweeners are fetched in ShowControl; the prize tweener is
        /// fetched lazily on first show or hide.
        /// </summary>
        private TweenPosition _supportNotifyTweener, _mailNotifyTweener, _allianceNotifyTweener, _alliancePrizeTweener;

        /// <summary>
        /// Rebuilt on every UpdateControl; ShowControl must add all three keys first, or the
        /// indexer lookups there throw.
        /// </summary>
        private Dictionary<ReportMailType, List<UserReportRecord>> _userReportRecords =
            new Dictionary<ReportMailType, List<UserReportRecord>>();

        private string _modeButtonText = string.Empty;

        /// <summary>
        /// Report type codes for the Attack bucket. Codes 4 and 7 are also in DefenseRecordType,
        /// but Attack is tested first everywhere, so those reports end up in Attack only.
        /// </summary>
        private List<int> AttackReportType = new List<int>()
        {
            2, 4, 5, 7, 9, 26, 19, 25, 24, 23, 11, 12, 14
        };

        private List<int> DefenseRecordType = new List<int>()
        {
            4, 7, 10, 13
        };

        private List<int> ResoursesRecordType = new List<int>()
        {
            3, 18
        };

        public override ControlType getType()
        {
            return ControlType.Viewport;
        }

        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            // The message-counter source calls UpdateMessageCounters to fetch report bodies; every
            // other source calls UpdateControl. Handlers are named by string, so each must match a
            // method name.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.MessagesCounters, 0, "UpdateMessageCounters");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.MailLast, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.BinaryUserReport, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttack, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanNews, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanPrizeUserPrizes, 0, "UpdateControl");

            // City mode is read only here, so switching between normal and constructor panels
            // needs the control to be shown again.
            if (GameController.CurrentCityMode == CityMode.Normal)
            {
                goModeNormal.SetActive(true);
                goModeConstructor.SetActive(false);
            }
            else
            {
                goModeNormal.SetActive(false);
                goModeConstructor.SetActive(true);
            }

            // Clear comes before Add because Dictionary.Add throws on an existing key when the
            // control is shown a second time.
            _userReportRecords.Clear();
            _userReportRecords.Add(ReportMailType.Attack, new List<UserReportRecord>());
            _userReportRecords.Add(ReportMailType.Defence, new List<UserReportRecord>());
            _userReportRecords.Add(ReportMailType.Resourses, new List<UserReportRecord>());

            _allianceNotifyTweener = goAllianceNotifyIcon.GetComponent<TweenPosition>();
            _supportNotifyTweener = goMoreNotifyIcon.GetComponent<TweenPosition>();
            _mailNotifyTweener = goMailNotifyIcon.GetComponent<TweenPosition>();

            // Reports are requested before the first UpdateControl builds badges from whatever is
            // already cached; the base show runs last.
            UpdateMessageCounters();
            UpdateControl();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            // Any mode other than City or Map leaves the buttons as they were.
            switch (GameController.CurrentMode)
            {
                case GameMode.City:
                    goAllMarks.SetActive(false);
                    goReturn.SetActive(false);
                    goArmy.SetActive(true);
                    goBuilding.SetActive(true);
                    goMap.SetActive(true);
                    goCity.SetActive(false);
                    break;
                case GameMode.Map:
                    goAllMarks.SetActive(true);
                    goReturn.SetActive(true);
                    goArmy.SetActive(false);
                    goBuilding.SetActive(false);
                    goMap.SetActive(false);
                    goCity.SetActive(true);
                    break;
            }
            UpdateReports();

            // Buckets are emptied so each call rebuilds them from the full cached report set and
            // none is appended twice.
            _userReportRecords[ReportMailType.Attack].Clear();
            _userReportRecords[ReportMailType.Defence].Clear();
            _userReportRecords[ReportMailType.Resourses].Clear();

            for (int i = 0; i < GameState.messagesCounters.ReportsReadIdsLength; i++)
            {
                var idx = GameState.messagesCounters.ReportsReadIds(i);
                if (GameState.userReports.ContainsKey(idx))
                {
                    GameState.userReports[idx].Read = 1;
                }
            }
            
            for (int i = 0; i < GameState.messagesCounters.ReportsDeletedIdsLength; i++)
            {
                var idx = GameState.messagesCounters.ReportsDeletedIds(i);
                if (GameState.userReports.ContainsKey(idx))
                {
                    GameState.userReports[idx].Deleted = 1;
                }
            }
                
            
            // Deleted reports are skipped, and each report goes only into the first matching list
            // in the order Attack, Defence, Resources. For example, a type 4 report goes to
            // Attack. Types found in no list are not bucketed.
            foreach (var userReportRecord in GameState.userReports.Values)
            {
                if(userReportRecord.Deleted == 1)
                    continue;
                if (AttackReportType.Contains(userReportRecord.Type))
                {
                    _userReportRecords[ReportMailType.Attack].Add(userReportRecord);
                }
                else if (DefenseRecordType.Contains(userReportRecord.Type))
                {
                    _userReportRecords[ReportMailType.Defence].Add(userReportRecord);
                }
                else if (ResoursesRecordType.Contains(userReportRecord.Type))
                {
                    _userReportRecords[ReportMailType.Resourses].Add(userReportRecord);
                }
            }

            // Sorting ascending by Time and then reversing gives newest first, so index 50 onward
            // holds the oldest reports beyond the newest fifty.
            _userReportRecords[ReportMailType.Attack] = _userReportRecords[ReportMailType.Attack].OrderBy(o => o.Time)
                .Reverse().ToList();
            _userReportRecords[ReportMailType.Defence] = _userReportRecords[ReportMailType.Defence].OrderBy(o => o.Time)
                .Reverse().ToList();
            _userReportRecords[ReportMailType.Resourses] = _userReportRecords[ReportMailType.Resourses].OrderBy(o => o.Time)
                .Reverse().ToList();

            // If any bucket holds more than 50 reports, the ids past the newest fifty of every
            // bucket go into one array and one request. For example, with 53 attack and 10 defence
            // reports, only the three oldest attack ids at indices 50 to 52 are sent.
            if (_userReportRecords[ReportMailType.Attack].Count > 50 ||
                _userReportRecords[ReportMailType.Defence].Count > 50 ||
                _userReportRecords[ReportMailType.Resourses].Count > 50)
            {
                var json = new JSONObject();
                var jsonArray = new JSONArray();
                for (int i = 50; i < _userReportRecords[ReportMailType.Attack].Count; i++)
                {
                    var jsonObject = new JSONObject();
                    // Each id is sent as a string inside its own object under the key "id".
                    jsonArray.pushObject(jsonObject.putString("id", _userReportRecords[ReportMailType.Attack][i].ReportId.ToString()));
                }
                for (int i = 50; i < _userReportRecords[ReportMailType.Defence].Count; i++)
                {
                    var jsonObject = new JSONObject();
                    jsonArray.pushObject(jsonObject.putString("id", _userReportRecords[ReportMailType.Defence][i].ReportId.ToString()));
                }
                for (int i = 50; i < _userReportRecords[ReportMailType.Resourses].Count; i++)
                {
                    var jsonObject = new JSONObject();
                    jsonArray.pushObject(jsonObject.putString("id", _userReportRecords[ReportMailType.Resourses][i].ReportId.ToString()));
                }
                json.putArray("data", jsonArray);
                WrapperHelper.wrapperRequest(98, json.ToString());
            }
            
            // The mail badge total adds unread user mail to reports that are neither read nor
            // deleted.
            _mailCount = MailLastExt.getNotReadMessagesFromUsers();
            _reportsCount = GameState.userReports.Where(x => x.Value.Deleted == 0 && x.Value.Read == 0).Count();
            _newAllMailCount = _mailCount + _reportsCount;
            // The badge stays hidden until the tutorial is finished, but the counts are still
            // updated, so the sound logic below keeps running.
            goMailNotifyIcon.SetActive(_newAllMailCount > 0 && QuestHelper.isTutorialFinished());

            // Sound and animation play only on an increase. For example, going from 2 to 5
            // animates, while going from 5 to 3 only stores 3.
            if (_lastMailCount != _newAllMailCount)
            {
                if (_lastMailCount < _newAllMailCount)
                {
                    SoundPlayerFunctions.PlaySound(7);
                    KHAWUIHelper.AnimatePingPongTweenerOnce(_mailNotifyTweener);
                }

                _lastMailCount = _newAllMailCount;
            }

            // Alliance badges are computed only for players in a clan; otherwise both alliance
            // icons are hidden.
            if (GameState.selfClanId > 0)
            {
                // Ids of the player's own cities, used below to leave out help requests whose army
                // is headed to one of them.
                var myCities = GameState.citysList.Where(x => x.UserId == GameState.selfUserId).Select(x => x.Id).ToList();
                
                // Sum of four counts: clanmate help records; armies asking this clan for help
                // whose mission type is not 4 and whose target is not the player's own city; this
                // clan's attacks; and clan news with an id newer than the member's LastNewsId.
                _newAllianceNotifyCount = GameState.clanmateHelpRecords.Count + 
                                          GameState.armysList.FindAll(army => army.NeedClanHelp == GameState.selfClanId && army.MissionType != 4 && !myCities.Contains(army.DestCityId)).Count +
                                          GameState.clanAttacksList.FindAll(x => x.ClanId == GameState.selfClanId).Count +
                                          GameState.clanNewsList.FindAll(x => x.Id > GameState.selfClanMember.LastNewsId && x.ClanId == GameState.selfClanId).Count;

                goAllianceNotifyIcon.SetActive(_newAllianceNotifyCount > 0);

                if (_lastAllianceNotifyCount != _newAllianceNotifyCount)
                {
                    if (_lastAllianceNotifyCount < _newAllianceNotifyCount)
                    {
                        KHAWUIHelper.AnimatePingPongTweenerOnce(_allianceNotifyTweener);
                    }

                    _lastAllianceNotifyCount = _newAllianceNotifyCount;
                }

                // Only gifts that have not expired count toward showing the gift icon.
                _newGiftsCount = GameState.clanPrizeUserPrizesList.FindAll(x => !x.IsGiftExpired()).Count;

                // Combined with _alliancePrizeShowed, this plays the show animation when gifts
                // appear and the reverse when the last one expires, not on every update.
                if (_newGiftsCount > 0 && !_alliancePrizeShowed)
                {
                    ShowAnimatedAlliancePrize();
                }
                else if (_newGiftsCount <= 0 && _alliancePrizeShowed)
                {
                    HideAnimatedAlliancePrize();
                }
            }
            else
            {
                goAllianceNotifyIcon.SetActive(false);
                goAllianceGiftIcon.SetActive(false);
            }

            // Unread admin messages drive the badge on the More button, with the same grow-only
            // animation rule as mail.
            _newSupportMessageCount = MailLastExt.NotReadAdminMessageCount();
            goMoreNotifyIcon.SetActive(_newSupportMessageCount > 0);

            if (_lastSupportMessageCount != _newSupportMessageCount)
            {
                if (_lastSupportMessageCount < _newSupportMessageCount)
                {
                    KHAWUIHelper.AnimatePingPongTweenerOnce(_supportNotifyTweener);
                }

                _lastSupportMessageCount = _newSupportMessageCount;
            }

            UpdatePosition();
            SetControlChanged();
            base.UpdateControl();
        }

        /// <summary>
        /// Copies every report id from the latest message counters and asks the connection to fetch
        /// those reports.
        /// </summary>
        public void UpdateMessageCounters()
        {
            var reportIds = new List<int>();
            
            for (int i = 0; i < GameState.messagesCounters.ReportsIdsLength; i++)
            {
                var idx = GameState.messagesCounters.ReportsIds(i);
                reportIds.Add(idx);
            }
            
            MyConn.GetReports(reportIds);
        }

        /// <summary>
        /// Applies the read and deleted ids from the counters onto cached reports. Ids not in the
        /// cache are ignored, so flags for reports not yet fetched are applied on a later call.
        /// </summary>
        public void UpdateReports()
        {
            for (int i = 0; i < GameState.messagesCounters.ReportsReadIdsLength; i++)
            {
                var idx = GameState.messagesCounters.ReportsReadIds(i);
                if (GameState.userReports.ContainsKey(idx))
                {
                    GameState.userReports[idx].Read = 1;
                }
            }
            
            for (int i = 0; i < GameState.messagesCounters.ReportsDeletedIdsLength; i++)
            {
                var idx = GameState.messagesCounters.ReportsDeletedIds(i);
                if (GameState.userReports.ContainsKey(idx))
                {
                    GameState.userReports[idx].Deleted = 1;
                }
            }
        }

        /// <summary>
        /// Label text callbacks; _modeButtonText is never assigned in this class, so this returns
        /// an empty string.
        /// </summary>
        protected string getCurrentModeLabelText(ManagedLabel mLabel)
        {
            return _modeButtonText;
        }

        private string getMailNotifyCountText(ManagedLabel mLabel)
        {
            return (_newAllMailCount).ToString();
        }

        private string getClanNotifyCountText(ManagedLabel mLabel)
        {
            return (_newAllianceNotifyCount).ToString();
        }

        private string getMoreNotifyCountText(ManagedLabel mLabel)
        {
            return (_newSupportMessageCount).ToString();
        }

        private bool fullScreenButtonClick(GameObject go)
        {
            // Flips Unity's fullscreen flag to the opposite of its current value.
            bool isFullscreen = Screen.fullScreen;
            Screen.fullScreen = !isFullscreen;
            return true;
        }

        private bool mapButtonClick(GameObject go)
        {
            // Opens the global map centred on the player's city, and only from city mode.
            if (GameController.CurrentMode == GameMode.City)
            {
                GameController.ShowGlobalMap(GameState.selfCityId);
            }

            return true;
        }

        /// <summary>
        /// Picks the mail dialog's opening tab. Unread user mail gives tab 0. Otherwise, unread
        /// reports give the first category with an unread report, in the order attack, defence,
        /// resources. If no category has unread reports, the first category holding any undeleted
        /// report is used, and if there is none, tab 0.
        /// </summary>
        private bool mailButtonClick(GameObject go)
        {
            MailDialogControl control = Controls.get<MailDialogControl>();
            if (_mailCount > 0)
            {
                control.SetTab(0);
            }
            else if (_reportsCount > 0)
            {
                // If unread reports exist but none match a category, no tab is set here and the
                // dialog keeps its previous tab.
                if(GameState.userReports.Values.Any(x => x.Deleted == 0 && x.Read == 0 && AttackReportType.Contains(x.Type)))
                    control.SetTab(1);
                else if(GameState.userReports.Values.Any(x => x.Deleted == 0 && x.Read == 0 && DefenseRecordType.Contains(x.Type)))
                    control.SetTab(2);
                else if (GameState.userReports.Values.Any(x => x.Deleted == 0 && x.Read == 0 && ResoursesRecordType.Contains(x.Type)))
                    control.SetTab(3);
            }
            else if (GameState.userReports.Values.Any(x => x.Deleted == 0 && AttackReportType.Contains(x.Type)))
            {
                control.SetTab(1);
            }
            else if(GameState.userReports.Values.Any(x => x.Deleted == 0 && DefenseRecordType.Contains(x.Type)))
            {
                control.SetTab(2);
            }
            else if (GameState.userReports.Values.Any(x => x.Deleted == 0 && ResoursesRecordType.Contains(x.Type)))
            {
                control.SetTab(3);
            }
            else
            {
                control.SetTab(0);
            }

            control.ShowControl();
            return true;
        }

        private bool allianceButtonClick(GameObject go)
        {
            // Clan members open the alliance view; others get the alliance creation dialog on tab
            // 1.
            if (getUser().ClanId > 0)
            {
                Controls.get<AllianceControl>().ShowControl();
            }
            else
            {
                Controls.get<AllianceCreateControl>().SetTab(1).ShowControl();
            }

            return true;
        }

        private bool moreButtonClick(GameObject go)
        {
            Controls.get<MoreControl>().ShowControl();
            return true;
        }

        private bool armyButtonClick(GameObject go)
        {
            // Parent is cleared so the army dialog opens standalone from the HUD.
            Controls.get<ArmyControl>().SetParentControl(null).ShowControl();
            return true;
        }

        private bool buildingButtonClick(GameObject go)
        {
            Controls.get<BuildingShopControl>().ShowControl();
            return true;
        }

        private bool shopButtonClick(GameObject go)
        {
            Controls.get<TreasureControl>().ShowControl();
            return true;
        }

        private bool cityButtonClick(GameObject go)
        {
            // Returns to the player's own city in normal mode, and only when currently on the map.
            if (GameController.CurrentMode == GameMode.Map)
            {
                GameController.ShowCity(GameState.selfCityId, CityMode.Normal);
            }

            return true;
        }

        private bool allMarksButtonClick(GameObject go)
        {
            Controls.get<MarksControl>().SetParentControl(null).ShowControl();
            return true;
        }

        private bool returnButtonClick(GameObject go)
        {
            // CellCoordinates packs both axes into one number: x is the value modulo 10000 and y
            // is the integer quotient. For example, 1230456 becomes (456, 123).
            Vector2 centerPoint = new Vector2(GameState.selfCity.CellCoordinates % 10000,
                GameState.selfCity.CellCoordinates / 10000);
            GlobalMapController.getInstance().MoveGlobalMapToTile(centerPoint, 0.001f);
            // Unlike the other handlers, this one returns false.
            return false;
        }

        public override void UpdatePosition()
        {
            // Re-anchors the panel to the top and right screen edges each time positions are
            // updated.
            MoveToTop(0f, 650);
            MoveToRight(0f);
            base.UpdatePosition();
        }

        /// <summary>
        /// Activates the gift icon, marks it shown and plays its tween forward; the tweener is
        /// looked up once and then reused.
        /// </summary>
        private void ShowAnimatedAlliancePrize()
        {
            goAllianceGiftIcon.SetActive(true);
            _alliancePrizeShowed = true;
            if (_alliancePrizeTweener == null)
            {
                _alliancePrizeTweener = goAllianceGiftIcon.GetComponent<TweenPosition>();
            }
            
            _alliancePrizeTweener.PlayForward();            
        }

        /// <summary>
        /// Clears the shown flag and plays the tween backward; the icon is not deactivated here.
        /// </summary>
        private void HideAnimatedAlliancePrize()
        {
            _alliancePrizeShowed = false;
            if (_alliancePrizeTweener == null)
            {
                _alliancePrizeTweener = goAllianceGiftIcon.GetComponent<TweenPosition>();
            }
            
            _alliancePrizeTweener.PlayReverse();            
        }

        /// <summary>
        /// Removes earlier finish callbacks before adding the new one, so only this callback runs
        /// when the forward tween ends.
        /// </summary>
        private void AnimateNotifyIcon(TweenPosition tweener, EventDelegate.Callback callback)
        {
            tweener.ClearOnFinished();
            tweener.SetOnFinished(callback);
            tweener.PlayForward();
        }
    }
}
