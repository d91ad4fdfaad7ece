/*
 * Shows one clan's list of players in three tabs: members, join requests and invites. Call SetClan
 * before ShowControl, because ShowControl requests the members of the stored clan id. ShowControl
 * registers UpdateControl as the callback for the ClanMember, User and ClanInvite data sources.
 * UpdateControl collects the user ids for the current tab from ClanHelper and asks the server for
 * any user not yet in GameState.usersList. Once none are missing, it fills the grid with one
 * AllianceSquadCard per user. ShowDialogWindow sets _recordUserId, and every dialog button handler
 * acts on that user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.mail;
using dalbelix.ui.player_profile;
using dalbelix.ui.tutorial;
using UnityEngine;
using dalbelix.communication.action;
using dalbelix.communication;
using dalbelix.ui.popups;


namespace dalbelix.ui.alliance {
    /// <summary>
    /// Serialized fields are wired in the Unity inspector; the tabs array and the button click
    /// handlers depend on names and bindings set up there.
    /// </summary>
    class AllianceSquadControl : Control {

        /////////////////////////
        /////                 //// CONTROL MEMBERS
        ///////////////////////

        [SerializeField]
        private UISprite spriteControlCloseButton;
        [SerializeField]
        private GameObject goTabsMyAlliance;
        [SerializeField]
        private GameObject goRequestCountIcon;
        [SerializeField]
        private GameObject goInviteCountIcon;
        [SerializeField]
        private GameObject goTabsEnemyAlliance;
        [SerializeField]
        private GameObject goGrid;

        /// <summary>
        /// Tab ids are parsed from the text after the first underscore in each tab toggle's
        /// GameObject name; for example, a name ending in "_2" selects the request tab.
        /// </summary>
        public const int TAB_TYPE_SQUAD_MEMBER = 1;
        public const int TAB_TYPE_REQUEST = 2;
        public const int TAB_TYPE_INVITE = 3;

        [SerializeField]
        private GameObject goDialogWindows;

        // SQUAD MEMBER TAB.>
        [SerializeField]
        private GameObject goSquadOfficerDialogWindow;
        [SerializeField]
        private GameObject goIncreaseRangButton;
        [SerializeField]
        private GameObject goDecreaseRangButton;
        [SerializeField]
        private GameObject goChangeStatusButton;
        [SerializeField]
        private GameObject goWriteButton;
        [SerializeField]
        private GameObject goExcludeButton;
        [SerializeField]
        private GameObject goGiveLeaderButton;
        // NORMAL MEMBER
        [SerializeField]
        private GameObject goSquadMemberDialogWindow;
        [SerializeField]
        private GameObject goMessageAllyButton;
        // SQUAD MEMBER TAB.<

        // INVITE TAB.>
        [SerializeField]
        private GameObject goInviteDialogWindow;
        [SerializeField]
        private GameObject goInviteWriteMessageToUserButton;
        [SerializeField]
        private GameObject goInviteDenyButton;
        // INVITE TAB.<

        // REQUEST TAB.>
        [SerializeField]
        private GameObject goRequestDialogWindow;
        [SerializeField]
        private GameObject goRequestWriteMessageToUserButton;
        [SerializeField]
        private GameObject goRequestDenyButton;
        [SerializeField]
        private GameObject goRequestAcceptButton;
        // REQUEST TAB.<

        private const float dialogWindowPosY = 736f;
        private const float squadOfficerDialogWindowPosY = 541f;
        private const float squadMemberDialogWindowPosY = 80f;
        private const float inviteDialogWindowPosY = 173f;
        private const float requestDialogWindowPosY = 264f;

        [SerializeField]
        private GameObject goScrollView;
        /// <summary>
        /// Passed to ResizeScrollViewOnMobiles in ShowControl.
        /// </summary>
        private const int SCROLL_TOP_OFFSET = 210;

        /////////////////////////
        /////                 //// MEMBERS
        ///////////////////////

        private Control _parentControl;
        /// <summary>
        /// Each toggle's name must contain an underscore, because Split(...)[1] throws
        /// IndexOutOfRangeException when the name has none.
        /// </summary>
        public UIToggle[] tabs;
        private UIToggle currentTab;

        /// <summary>
        /// Page state read by the arrow handlers and the page label; ShowControl and onSelectTab
        /// set _currentPage back to 0.
        /// </summary>
        private int _maxItemsOnPage = 20;
        private int _currentPage = 1;
        private int _maxPages = 1;

        private int _currentTabId;
        /// <summary>
        /// The user whose dialog window is open, or -1 when none is open; every button handler
        /// below acts on this id.
        /// </summary>
        private int _recordUserId = -1;

        /// <summary>
        /// _currentClanId is the clan being viewed, set by SetClan. _myClanId is the player's own
        /// clan id at ShowControl time, used to close the control once the player no longer has a
        /// clan.
        /// </summary>
        private int _currentClanId;
        private int _myClanId;

        private UIGrid _grid;

        /// <summary>
        /// _usersList holds the current tab's users in display order, and each user's position plus
        /// one is the number handed to their card.
        /// </summary>
        private List<ClanMember> _clanMembers = new List<ClanMember>();
        private List<User> _usersList = new List<User>();
        private List<User> _usersOnCurrentPage = new List<User>();

        /// <summary>
        /// A new count that differs from the last count plays the badge's ping-pong animation once.
        /// </summary>
        private int _requestNewCount;
        private int _requestLastCount;
        private int _inviteNewCount;
        private int _inviteLastCount;

        private TweenPosition _requestTweener;
        private TweenPosition _inviteTweener;

        /////////////////////////
        /////                 //// CONTROL METHODS
        ///////////////////////

        public override ControlType getType() {
            return ControlType.Interface;
        }

        /// <summary>
        /// Stores the clan id and requests that clan's users from the server, returning this so the
        /// call can be chained with SetParentControl and ShowControl.
        /// </summary>
        public AllianceSquadControl SetClan(int clanId) {
            _currentClanId = clanId;
            MyConn.GetUsersByClanId(_currentClanId);
            return this;
        }

        public AllianceSquadControl SetParentControl(Control control) {
            _parentControl = control;
            return this;
        }

        /// <summary>
        /// The toggle reports both switching on and switching off, but only the tab turning on
        /// closes the dialog, parses its id and rebuilds the list.
        /// </summary>
        public void onSelectTab(UIToggle toggle) {
            if (toggle.value) {
                HideDialogWindow();
                _currentTabId = -1;
                // TryParse writes 0 when parsing fails, overwriting the -1. Id 0 matches no case
                // in UpdateControl, so the grid ends up empty.
                int.TryParse(toggle.gameObject.name.Split(new char[] { '_' }, 2)[1], out _currentTabId);
                Debug.Log(string.Format("On Select tab #{0}", _currentTabId));
                _currentPage = 0;
                UpdateControl();
            }
        }

        /// <summary>
        /// Takes a fresh tab group number so these toggles switch only among themselves, then
        /// starts on the member tab.
        /// </summary>
        public override void ShowControl() {
            _myClanId = GameState.selfClanId;
            tabGroups++;
            foreach (UIToggle tab in tabs) {
                tab.group = tabGroups;
            }

            _currentTabId = 1;
            _currentPage = 0;

            // Apply Data Subsciptions
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
            MyConn.GetClanMembersByClanId(_currentClanId);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateControl");

            _requestTweener = goRequestCountIcon.GetComponent<TweenPosition>();
            _inviteTweener = goInviteCountIcon.GetComponent<TweenPosition>();

            // Only the new counts are cleared. The last counts keep their values from the previous
            // showing, so a badge animates on the first update only if its count has changed since
            // then.
            _requestNewCount = 0;
            goRequestCountIcon.SetActive(false);
            _inviteNewCount = 0;
            goInviteCountIcon.SetActive(false);

            base.ShowControl();
            // The scroll view and dialog panels copy this control's panel depth, read after
            // base.ShowControl has run, and are then registered with ControlManager.
            goScrollView.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth;
            goDialogWindows.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goDialogWindows.GetComponent<UIPanel>(), false);
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
            // The grid is filled before ResetPosition so the scroll view resets against the new
            // content.
            UpdateControl();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        public override void UpdateControl() {
            // Closes the control when the player had a clan when it opened but has none now.
            if (_myClanId > 0 && GameState.selfClanId < 1) {
                HideControl();
                return;
            }

            var missingUsers = new List<int>();
            var gridUsers = new List<int>();

            // Own clan shows the tab set with request and invite badges; any other clan shows the
            // other tab set.
            goTabsMyAlliance.SetActive(_currentClanId == GameState.selfClanId);
            goTabsEnemyAlliance.SetActive(!(_currentClanId == GameState.selfClanId));

            if (_currentClanId == GameState.selfClanId) { // Users can only see their own invitation and requests

                // Requests count
                _requestNewCount = ClanHelper.getRequestsToClanListByClanId(_currentClanId).Count;
                goRequestCountIcon.SetActive(_requestNewCount > 0);

                // Requests animation
                if (_requestNewCount != _requestLastCount) {
                    KHAWUIHelper.AnimatePingPongTweenerOnce(_requestTweener);
                }
                _requestLastCount = _requestNewCount;

                // Invites count
                _inviteNewCount = ClanHelper.getInvitesToClanListByClanId(_currentClanId).Count;
                goInviteCountIcon.SetActive(_inviteNewCount > 0);

                // Invites animation
                if (_inviteNewCount != _inviteLastCount) {
                    KHAWUIHelper.AnimatePingPongTweenerOnce(_inviteTweener);
                }
                _inviteLastCount = _inviteNewCount;

            }

            // The list is rebuilt on every update. Requests and invites are ordered by Time,
            // oldest first, while members are re-sorted further down.
            _usersList.Clear();
            switch (_currentTabId) {
                case 1:
                    _clanMembers = ClanHelper.getClanMembersListByClanId(_currentClanId);
                    gridUsers = _clanMembers.Select(x => x.UserId).ToList();
                    break;
                case 2:
                    var requestList = ClanHelper.getRequestsToClanListByClanId(_currentClanId)
                        .OrderBy(x => x.Time).ToList();
                    gridUsers = requestList
                        .Select(x => x.UserId)
                        .ToList();
                    break;
                case 3:
                    var inviteList =
                        ClanHelper.getInvitesToClanListByClanId(_currentClanId)
                            .OrderBy(x => x.Time)
                            .ToList();
                    gridUsers = inviteList.Select(x => x.UserId).ToList();
                    break;
            }

            // Ids not found in GameState.usersList are collected as missing. For tabs 2 and 3, a
            // user already in the list is removed and added again at the end. The member tab adds
            // nothing here.
            foreach (var userId in gridUsers) {
                int userIndex = GameState.usersList.FindIndex(x => x.Id == userId);
                if (userIndex < 0) {
                    missingUsers.Add(userId);
                } else if (_currentTabId != 1) {
                    var user = getUserById(userId);
                    if (_usersList.Exists(x => x.Id == user.Id)) {
                        _usersList.Remove(user);
                    }
                    _usersList.Add(user);
                }
            }

            // While users are missing, the grid is left as it was and the method returns after
            // requesting them. The redraw happens in a later UpdateControl call, such as one from
            // the User subscription.
            if (missingUsers.Count() > 0) {
                MyConn.GetData(DALBELIXDataSources.User, missingUsers.ToArray());
            } else {
                if (_currentTabId == 1) {
                    // Members are sorted by Rang, highest first, then by Power. Ranks 5, 5 and 2
                    // with powers 100, 300 and 900 give 5/300, 5/100, 2/900. getUserById runs here
                    // only after the check above found every member in GameState.usersList.
                    _clanMembers = _clanMembers
                        .OrderByDescending(x => x.Rang).ThenByDescending(x => getUserById(x.UserId).Power).ToList();
                    gridUsers = _clanMembers.Select(x => x.UserId).ToList();
                    foreach (var userId in gridUsers) {
                        int userIndex = GameState.usersList.FindIndex(x => x.Id == userId);
                        if (userIndex >= 0) {
                            var user = getUserById(userId);
                            if (_usersList.Exists(x => x.Id == user.Id)) {
                                _usersList.Remove(user);
                            }
                            _usersList.Add(user);
                        }
                    }
                }
                // The rebuilt list is drawn, then the base update runs and the control is marked
                // changed.
                fillGrid();
                base.UpdateControl();
                SetControlChanged();
            }
        }

        /// <summary>
        /// Takes the users for the page, removes the old cards, and creates one card per user with
        /// the tab id and the user's 1-based position in _usersList. Reposition then lays the cards
        /// out.
        /// </summary>
        private void fillGrid() {
            chooseUsersOnCurrentPage();
            // clearGrid also assigns _grid, so it has to run before _grid is used below.
            clearGrid();
            foreach (var user in _usersOnCurrentPage) {
                Controls.get<AllianceSquadCard>(_grid.gameObject)
                    .SetParentControl(this)
                    .SetCard(user, _currentTabId, _usersList.IndexOf(user) + 1).ShowControl();
            }
            _grid.Reposition();
        }

        private void clearGrid() {
            // Clear grid
            _grid = goGrid.GetComponent<UIGrid>();
            // With hideInactive off, GetChildList also returns inactive children, so those cards
            // are hidden and removed too. The flag is turned back on before the grid is cleared.
            _grid.hideInactive = false;
            List<Transform> transforms = _grid.GetChildList();
            foreach (var t in transforms) {
                Control control = t.GetComponent<Control>();
                if (control != null) {
                    control.HideControl();
                    control.RemoveControl();
                }
            }
            _grid.hideInactive = true;
            _grid.clear();
        }

        /// <summary>
        /// Closes the dialog and removes the cards before hiding, then resets the tabs so the next
        /// showing starts on the member tab.
        /// </summary>
        public override void HideControl() {
            HideDialogWindow();
            clearGrid();
            base.HideControl();
            ResetControl();
        }

        /// <summary>
        /// Null entries are skipped. Each toggle and its toggled objects are reset, and only the
        /// member tab is marked as starting active and switched on.
        /// </summary>
        public override void ResetControl() {
            foreach (UIToggle tab in tabs) {
                if (null == tab)
                    continue;
                tab.ResetControl();
                tab.GetComponent<UIToggledObjects>().ResetControl();
                int tabId = -1;
                int.TryParse(tab.gameObject.name.Split(new char[] { '_' }, 2)[1], out tabId);
                if (tabId == TAB_TYPE_SQUAD_MEMBER) {
                    tab.startsActive = true;
                    tab.value = true;
                }
            }
            base.ResetControl();
        }

        /// <summary>
        /// Setting -1 means the next ShowDialogWindow call opens a window for any user.
        /// </summary>
        public void HideDialogWindow() {
            _recordUserId = -1;
            goDialogWindows.SetActive(false);
            goSquadMemberDialogWindow.SetActive(false);
            goSquadOfficerDialogWindow.SetActive(false);
            goRequestDialogWindow.SetActive(false);
            goInviteDialogWindow.SetActive(false);
        }

        /// <summary>
        /// Acts as a toggle: a second call for the same user closes the window. Otherwise it picks
        /// the sub-window for the current tab, enables its buttons from the player's own clan
        /// rights, and moves the container to dialogWindowPosY + posY.
        /// </summary>
        public void ShowDialogWindow(int userId, float posY) {
            if (_recordUserId != userId) {
                _recordUserId = userId;
                goDialogWindows.SetActive(true);
                ClanMember selfClanMember = GameState.selfClanMember;
                switch (_currentTabId) {
                        // INVITE TAB.>
                    case TAB_TYPE_INVITE:
                        if (dialogWindowPosY + posY >= 0f) {
                            goInviteDialogWindow.transform.localPosition = new Vector3(0f, -32f, 0f);
                        } else {
                            goInviteDialogWindow.transform.localPosition = new Vector3(0f, inviteDialogWindowPosY, 0f);
                        }
                        goInviteDialogWindow.SetActive(true);
                        KHAWUIHelper.SetButtonState(selfClanMember.hasOfficerRights(), goInviteDenyButton);
                        break;
                        // INVITE TAB.<
                    
                        // REQUEST TAB.>
                    case TAB_TYPE_REQUEST:
                        if (dialogWindowPosY + posY >= 0f) {
                            goRequestDialogWindow.transform.localPosition = new Vector3(0f, -32f, 0f);
                        } else {
                            goRequestDialogWindow.transform.localPosition = new Vector3(0f, requestDialogWindowPosY, 0f);
                        }
                        goRequestDialogWindow.SetActive(true);
                        KHAWUIHelper.SetButtonState(selfClanMember.hasOfficerRights(), goRequestAcceptButton);
                        KHAWUIHelper.SetButtonState(selfClanMember.hasOfficerRights(), goRequestDenyButton);
                        break;
                        // REQUEST TAB.<

                        // SQUAD MEMBER TAB.>
                    case TAB_TYPE_SQUAD_MEMBER:
                        // The officer window appears only when viewing the player's own clan with
                        // officer rights; in every other case the plain member window is shown.
                        if (_currentClanId == GameState.selfClanId && selfClanMember.hasOfficerRights()) {
                            if (dialogWindowPosY + posY >= 0f) {
                                goSquadOfficerDialogWindow.transform.localPosition = new Vector3(0f, -32f, 0f);
                            } else {
                                goSquadOfficerDialogWindow.transform.localPosition = new Vector3(0f, squadOfficerDialogWindowPosY, 0f);
                            }
                            
                            var selectedMember = ClanHelper.getClanMemberByUserId(_recordUserId);
                            
                            goSquadOfficerDialogWindow.SetActive(true);
                            // Exclude is enabled only for another user of lower rank, and only
                            // when the player has lieutenant rights.
                            KHAWUIHelper.SetButtonState(_recordUserId != GameState.selfUserId &&
                                                        selfClanMember.Rang > selectedMember.Rang &&
                                                        selfClanMember.hasLieutenantRights(), goExcludeButton);
                            KHAWUIHelper.SetButtonState(_recordUserId != GameState.selfUserId, goWriteButton);
                            // Promote needs a lead of at least two ranks and a target below 9.
                            // With own rank 6, a target of rank 4 can be promoted (6 > 5), but a
                            // target of rank 5 cannot.
                            KHAWUIHelper.SetButtonState(_recordUserId != GameState.selfUserId &&
                            	                            selfClanMember.Rang > selectedMember.Rang + 1 && 
                                                            selectedMember.Rang < 9, 
                                                            goIncreaseRangButton);
                            // Demote needs a higher own rank and a target above rank 1.
                            // Give-leader needs the clan leader and someone other than the player.
                            KHAWUIHelper.SetButtonState(_recordUserId != GameState.selfUserId &&
                            	                            selfClanMember.Rang > selectedMember.Rang &&
                            	                            selectedMember.Rang > 1, 
                            	                            goDecreaseRangButton);
                            KHAWUIHelper.SetButtonState(selfClanMember.isClanLeader() && 
                                                            _recordUserId != GameState.selfUserId, 
                                                            goGiveLeaderButton);
                            // Status change needs lieutenant rights and either a lower-ranked
                            // target or the player's own entry.
                            KHAWUIHelper.SetButtonState(
                                selfClanMember.hasLieutenantRights()
                                && (selfClanMember.Rang > selectedMember.Rang || _recordUserId == GameState.selfUserId),
                                goChangeStatusButton);
                        } else {
                            if (dialogWindowPosY + posY >= 0f) {
                                goSquadMemberDialogWindow.transform.localPosition = new Vector3(0f, -32f, 0f);
                            } else {
                                goSquadMemberDialogWindow.transform.localPosition = new Vector3(0f, squadMemberDialogWindowPosY, 0f);
                            }
                            goSquadMemberDialogWindow.SetActive(true);
                            KHAWUIHelper.SetButtonState(_recordUserId != GameState.selfUserId, goMessageAllyButton);
                        }
                        break;
                        // SQUAD MEMBER TAB.<
                }
                // Keeps the container's x, sets y to dialogWindowPosY plus the caller's posY, and
                // sets z to 0.
                goDialogWindows.transform.localPosition = new Vector3(goDialogWindows.transform.localPosition.x, dialogWindowPosY + posY);
            } else {
                HideDialogWindow();
            }
        }

        /// <summary>
        /// Copies all of _usersList; neither _currentPage nor _maxItemsOnPage is read here.
        /// </summary>
        private void chooseUsersOnCurrentPage() {
            _usersOnCurrentPage.Clear();
            _usersOnCurrentPage.AddRange(_usersList);
        }

        /// <summary>
        /// Label text callbacks; the ManagedLabel argument is not used.
        /// </summary>
        private string getPageLabelText(ManagedLabel mLabel) {
            return _currentPage.ToString();
        }

        private string getRequestCountLabelText(ManagedLabel mLabel) {
            return _requestNewCount.ToString();
        }

        private string getInviteCountLabelText(ManagedLabel mLabel) {
            return _inviteNewCount.ToString();
        }

        /// <summary>
        /// Each arrow handler returns true only when it moves to a different page through SetPage.
        /// </summary>
        protected bool arrowPreviousClick(GameObject go) {
            if (_currentPage > 1) {
                SetPage(_currentPage - 1);
                return true;
            }
            return false;
        }

        protected bool arrowNextClick(GameObject go) {
            if (_currentPage < _maxPages) {
                SetPage(_currentPage + 1);
                return true;
            }
            return false;
        }

        protected bool arrowBeginClick(GameObject go) {
            if (_currentPage != 1) {
                SetPage(1);
                return true;
            }
            return false;
        }

        protected bool arrowEndClick(GameObject go) {
            if (_currentPage != _maxPages) {
                SetPage(_maxPages);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the page, redraws the grid and marks the control changed.
        /// </summary>
        public void SetPage(int page) {
            _currentPage = page;
            fillGrid();
            SetControlChanged();
        }

        /// <summary>
        /// Reads the selected member again and sends rank plus one, capped at 10: rank 9 sends 10,
        /// rank 10 sends nothing. The dialog stays open.
        /// </summary>
        private bool increaseRangButtonClick(GameObject go) {
            var selectedMember = ClanHelper.getClanMemberByUserId(_recordUserId);
            if (selectedMember.Rang + 1 <= 10) {
                Action_WRAPPER_CLAN_SET_ROLE.create(selectedMember.ClanId, _recordUserId, selectedMember.Rang + 1);
            }
            return true;
        }

        /// <summary>
        /// Sends rank minus one only when the result is at least 1, so a rank-1 member is left
        /// unchanged.
        /// </summary>
        private bool decreaseRangButtonClick(GameObject go) {
            var selectedMember = ClanHelper.getClanMemberByUserId(_recordUserId);
            if (selectedMember.Rang - 1 >= 1) {
                Action_WRAPPER_CLAN_SET_ROLE.create(selectedMember.ClanId, _recordUserId, selectedMember.Rang - 1);
            }
            return true;
        }

        private bool writeButtonClick(GameObject go) {
            writeMessageToUser(_recordUserId);
            return true;
        }

        /// <summary>
        /// Sends the exclude action with 0 as its second argument, then closes the dialog.
        /// </summary>
        private bool excludeButtonClick(GameObject go) {
            Action_WRAPPER_CLAN_USER_EXCLUDE.create(_recordUserId, 0);
            HideDialogWindow();
            return true;
        }

        /// <summary>
        /// Opens a confirmation assistant whose localized text includes the target's login. The
        /// leader change goes through the action set on the assistant, not directly from here.
        /// </summary>
        private bool giveLeaderButtonClick(GameObject go) {
            AssistantSmallControl assistantControl = Controls.get<AssistantSmallControl>(null);
            assistantControl.Set(2, string.Format(Localization.Get("ARE_YOU_SHURE_TO_CHANGE_LEADER"), getUserById(_recordUserId).Login), Localization.Get("OK"), null);
            assistantControl.SetAction(3, _recordUserId, null).ShowControl();
            return true;
        }

        /// <summary>
        /// Toggles BattleRole: 1 becomes 2, and any other value becomes 1. The clan id, user id and
        /// new status are sent as strings.
        /// </summary>
        private bool changeStatusButtonClick(GameObject go) {
            var selectedMember = ClanHelper.getClanMemberByUserId(_recordUserId);
            var status = selectedMember.BattleRole == 1 ? 2 : 1;
            WrapperHelper.wrapperRequest(155, selectedMember.ClanId.ToString(), _recordUserId.ToString(), status.ToString());
            HideDialogWindow();
            return true;
        }
        
        private bool openProfileButtonClick(GameObject go) {
            openUserProfile(_recordUserId);
            return true;
        }

        private bool allyProfileButtonClick(GameObject go) {
            openUserProfile(_recordUserId);
            return true;
        }

        private bool messageAllyButtonClick(GameObject go) {
            writeMessageToUser(_recordUserId);
            return true;
        }

        private bool inviteUserProfileButtonClick(GameObject go) {
            openUserProfile(_recordUserId);
            return true;
        }

        private bool inviteWriteMessageToUserButtonClick(GameObject go) {
            writeMessageToUser(_recordUserId);
            return true;
        }

        /// <summary>
        /// Looks up the invite from the player's own clan to the selected user and sends the
        /// request only when the found invite has a positive Id. The dialog closes either way.
        /// </summary>
        private bool inviteDenyButtonClick(GameObject go) {
            var inviteClanUser = ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, _recordUserId);
            if (inviteClanUser.Id > 0) {
                WrapperHelper.wrapperRequest(159, inviteClanUser.Id.ToString(), GameState.selfUserId.ToString());
            }
            HideDialogWindow();
            return true;
        }

        private bool requestUserProfileButtonClick(GameObject go) {
            openUserProfile(_recordUserId);
            return true;
        }

        private bool requestWriteMessageToUserButtonClick(GameObject go) {
            writeMessageToUser(_recordUserId);
            return true;
        }

        /// <summary>
        /// Uses the same invite lookup and request as inviteDenyButtonClick.
        /// </summary>
        private bool requestDenyButtonClick(GameObject go) {
            var inviteClanUser = ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, _recordUserId);
            if (inviteClanUser.Id > 0) {
                WrapperHelper.wrapperRequest(159, inviteClanUser.Id.ToString(), GameState.selfUserId.ToString());
            }
            HideDialogWindow();
            return true;
        }

        /// <summary>
        /// Accepts using the user record, sending the player's own clan id with the user's id and
        /// login when the Id is positive.
        /// </summary>
        private bool requestAcceptButtonClick(GameObject go) {
            var requestClanUser = getUserById(_recordUserId);
            if (requestClanUser.Id > 0) {
                Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST.create(GameState.selfClanId, requestClanUser.Id, requestClanUser.Login);
            }
            HideDialogWindow();
            return true;
        }

        /// <summary>
        /// The player's own id opens their own profile over this control. Any other id opens the
        /// enemy profile for _recordUserId and hides this control. The dialog closes in both cases.
        /// </summary>
        private void openUserProfile(int userProfileId) {
            if (userProfileId == GameState.selfUserId) {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
            }
            else {
                Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_recordUserId).ShowControl();
                HideControl();
            }
            HideDialogWindow();
        }

        /// <summary>
        /// Opens the mail dialog for _recordUserId, with this control as its parent.
        /// </summary>
        private void writeMessageToUser(int userId) {
            Controls.get<MailUserDialogControl>(null).SetParentControl(this).SetUser(_recordUserId).ShowControl();
            HideDialogWindow();
        }
        
        protected override bool controlBackButtonClick(GameObject go) {
            // Re-shows the parent only when its exact type is AllianceInfoControl and it is
            // inactive, then runs the base back action.
            if(_parentControl != null && _parentControl.GetType() == typeof(AllianceInfoControl) && !_parentControl.isActiveAndEnabled) {
                _parentControl.ShowControl();
            }
            base.controlBackButtonClick(go);
            return true;
        }
    }
}
