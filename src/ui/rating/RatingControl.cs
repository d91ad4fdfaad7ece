/*
 * Shows a leaderboard of up to MAX_RECORDS entries from GameState.rating, plus a separate card for
 * the current user's own record. Selecting a tab requests a rating type from the server.
 * ShowControl registers the control with GameState.rating, and HideControl disables that link.
 * UpdateControl and UpdateAllianceInfo both rebuild the record list and refill the grid; only
 * UpdateControl resets the scroll. Clicking a record opens a dialog whose profile, write and
 * invite buttons act on the user in _recordUserId.
 */
using System.Collections.Generic;

using UnityEngine;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.controllers;
using dalbelix.communication;
using dalbelix.ui.mail;
using dalbelix.ui.player_profile;

namespace dalbelix.ui.rating
{
    public class RatingControl : Control
    {
        [SerializeField]
        private GameObject goGrid;
        [SerializeField]
        private GameObject goDialogWindow;
        [SerializeField]
        private GameObject goWriteButton;
        [SerializeField]
        private GameObject goInviteButton;
        [SerializeField]
        private GameObject goScrollView;

        [SerializeField]
        private GameObject dialogWindow;

        /// <summary>
        /// Card outside the grid that always shows the current user's own rank and record.
        /// </summary>
        public RatingUserRecordCard _currentUserTopCard;

        /// <summary>
        /// Both the size of one page and the limit on rows shown from the first rating page.
        /// </summary>
        private const int MAX_RECORDS = 100;

        /// <summary>
        /// Top offset passed to ResizeScrollViewOnMobiles.
        /// </summary>
        private const int SCROLL_TOP_OFFSET = 320;

        private List<RatingRecord> _topRecords = new List<RatingRecord>();

        private RatingRecord _currentUserRecord;
        public UIToggle[] tabs;

        const int PAGE_SIZE = 100;

        const float DIALOG_WINDOW_POSITION_TOP = -46f;
        const int DIALOG_WINDOW_ARROW_POSITION_TOP = 310;
        const int DIALOG_WINDOW_ARROW_POSITION_BOTTOM = 500;

        /// <summary>
        /// Tab restored on the next ShowControl. ResetControl sets it to the toggle whose name ends
        /// in 1.
        /// </summary>
        UIToggle currentTab;

        int currentPage = 0;
        int maxPage = 0;

        int responsePageId = 0;
        int responseLastPageId = 0;

        int ratingType = 0;

        /// <summary>
        /// User id of the record whose dialog is open; -1 means no dialog is open.
        /// </summary>
        private int _recordUserId = -1;

        UIGrid _uiGrid;

        public RatingControl() : base() { }

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        /// <summary>
        /// Only toggles being switched on act. The tab number is the text after the first
        /// underscore in the toggle's name, so a toggle named "tab_3" gives 3 and requests rating
        /// type 1. A suffix that fails to parse gives 0, which matches no case and keeps the
        /// previous ratingType.
        /// </summary>
        public void onSelectTab(UIToggle toggle) {
            if (toggle.value) {
                this._recordUserId = -1;
                goDialogWindow.SetActive(false);

                int Id = -1;
                int.TryParse(toggle.gameObject.name.Split(new[] { '_' }, 2)[1], out Id);
                Debug.Log($"On Select tab #{Id}");

                switch (Id) {
                    case 1: ratingType = 3; break;
                    case 2: ratingType = 0; break;
                    case 3: ratingType = 1; break;
                    case 4: ratingType = 2; break;
                }

                // A new rating request always restarts at page 1 with the scroll reset. The grid
                // is refilled later, when the rating data arrives.
                MyConn.GetRating(ratingType, 100, new int[] { 0 });
                currentPage = 1;
                goScrollView.GetComponent<UIScrollView>().ResetPosition();
            }
        }

        /// <summary>
        /// Remembers the grid, closes any open dialog and subscribes to clan invite and member
        /// changes. It then re-selects the remembered tab and links the control to GameState.rating
        /// updates.
        /// </summary>
        public override void ShowControl()
        {
            _uiGrid = goGrid.GetComponent<UIGrid>();
            this._recordUserId = -1;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateAllianceInfo");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateAllianceInfo");
            MyConn.GetData(DALBELIXDataSources.ClanMember, GameState.selfClanId);

            if (this.currentTab != null) {
                this.currentTab.startsActive = true;
                this.currentTab.value = true;
            }
                

            base.ShowControl();

            GameState.rating.SetUpdateControl(this);

            // The scroll and dialog panels take this control's panel depth and are registered with
            // ControlManager, so they draw at the same layer as the control.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goDialogWindow.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goDialogWindow.GetComponent<UIPanel>(), false);

            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
        }

        /// <summary>
        /// Updates are unlinked before hiding, and ResetControl then resets the tabs for the next
        /// showing.
        /// </summary>
        public override void HideControl()
        {
            GameState.rating.DisableUpdateControl();
            base.HideControl();
            ResetControl();
        }

        /// <summary>
        /// Resets each non-null tab and its toggled objects, and remembers tab 1 as currentTab. Tab
        /// names use the same underscore suffix rule as onSelectTab.
        /// </summary>
        public override void ResetControl() {
            foreach (UIToggle toggle in tabs) {
                if (null == toggle) continue;
                int Id = -1;
                int.TryParse(toggle.gameObject.name.Split(new[] { '_' }, 2)[1], out Id);

                if (Id == 1) currentTab = toggle;
                toggle.ResetControl();
                toggle.transform.GetComponent<UIToggledObjects>().ResetControl();
            }
            base.ResetControl();
        }

        /// <summary>
        /// Copies all records of rating page 0 into _topRecords and picks the current user's
        /// record. CurrentPosition is zero-based here: position 4 takes index 4 and FillTable shows
        /// it as rank 5. When neither branch applies, _currentUserRecord keeps its previous value.
        /// </summary>
        void SetCurrentPageRecords()
        {
            _topRecords.Clear();

            RatingPage page = GameState.rating.Value.Pages(0).GetValueOrDefault();
            {
                for (int i = 0; i < page.RecordsLength; i++)
                {
                    RatingRecord ratingRecord = page.Records(i).GetValueOrDefault();
                    _topRecords.Add(ratingRecord);
                }
            }

            // Examples of the values this produces: 40 records give ceil(0.4) = 1, 0 records give
            // 0, and 100 or more records give 1.
            maxPage = (MAX_RECORDS > _topRecords.Count) ? Mathf.CeilToInt((float)_topRecords.Count / (float)MAX_RECORDS) : Mathf.CeilToInt(1);

            // если есть пользователь в ТОПе, то забираем из ТОПа
            if (GameState.rating.Value.CurrentPosition < MAX_RECORDS && GameState.rating.Value.CurrentPosition < _topRecords.Count)
            {
                _currentUserRecord = _topRecords[GameState.rating.Value.CurrentPosition];
            }
            // если нет, то берем из массива пользователя
            else
            {
                RatingPage currentUserPage = GameState.rating.Value.Pages(1).GetValueOrDefault();
                {
                    if (currentUserPage.PageId > 0 && currentUserPage.RecordsLength > 0)
                    {
                        _currentUserRecord = currentUserPage.Records(0).GetValueOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the grid for currentPage. Indexes run from (currentPage - 1) * MAX_RECORDS and
        /// stop at min(MAX_RECORDS, record count) - 1. Existing grid children are reused, and
        /// leftover ones are deactivated.
        /// </summary>
        private void FillTable(bool needRepositionScroll = false)
        {
            int childCounter = 0;
            int maxFetchSize = MAX_RECORDS < _topRecords.Count ? MAX_RECORDS : _topRecords.Count;


            // Page 1 covers indexes 0 to 99; the displayed rank is the index plus one.
            for (int i = this.currentPage * MAX_RECORDS - MAX_RECORDS; i < this.currentPage * MAX_RECORDS; i++)
            {
                if (i > maxFetchSize - 1) break;

                RatingRecord record = _topRecords[i];

                // A new card is spawned only when no child exists at that slot; otherwise the
                // existing card is given the new record.
                if (_uiGrid.GetChild(childCounter) == null) {
                    goGrid.get<RatingUserRecordCard>()
                        .SetParentControl(this).SetUserRecord(record, i + 1).ShowControl();
                } else {
                    _uiGrid.GetChild(childCounter).GetComponent<RatingUserRecordCard>()
                        .SetUserRecord(record, i + 1).ShowControl();
                }

                childCounter++;
            }

            // The user's own card uses CurrentPosition + 1 as its rank, whichever source supplied
            // the record.
            this._currentUserTopCard.SetUserRecord(_currentUserRecord,
                GameState.rating.Value.CurrentPosition + 1);

            this._currentUserTopCard.ShowControl();

            // hide rest items
            for (int i = childCounter; i < MAX_RECORDS; i++)
            {
                // Children past the filled count are deactivated, so rows from a longer earlier
                // list don't remain visible.
                if (_uiGrid.GetChild(i) == null) {
                    break;
                } else {
                    _uiGrid.GetChild(i).gameObject.SetActive(false);
                }
            }

            _uiGrid.Reposition();

            // Only UpdateControl passes true, so clan updates refresh rows without moving the
            // scroll.
            if (needRepositionScroll)
            {
                goScrollView.GetComponent<UIScrollView>().ResetPosition();
            }

            SetControlChanged();
        }

        /// <summary>
        /// Called by name from the ClanInvite and ClanMember subscriptions made in ShowControl.
        /// </summary>
        public void UpdateAllianceInfo()
        {
            SetCurrentPageRecords();
            FillTable();
        }

        public override void UpdateControl() {
            SetCurrentPageRecords();
            FillTable(true);
        }

        /// <summary>
        /// Toggles the action dialog for a record: the same user id again closes it, and any other
        /// id opens it for that user. Invite is enabled only for an officer whose target is not
        /// already a member of their own clan. Write is disabled for the user's own record.
        /// </summary>
        public void SetDialogWindow(int recordUserId, float posY)
        {
            if (this._recordUserId == recordUserId)
            {
                this._recordUserId = -1;
                goDialogWindow.SetActive(false);
            }
            else
            {
                this._recordUserId = recordUserId;

				bool isClanMemberActive = false;
				// The target counts as an active clan member only when a clan member record exists
				// for them (positive Id) and its ClanId equals the player's own clan.
				if (ClanHelper.getClanMemberByUserId(this._recordUserId).Id > 0) {
					if (ClanHelper.getClanMemberByUserId(this._recordUserId).ClanId == GameState.selfClanId) {
						isClanMemberActive = true;
					}
				}

                KHAWUIHelper.SetButtonState(GameState.selfClanMember.hasOfficerRights() && !isClanMemberActive, goInviteButton, 1f);
                KHAWUIHelper.SetButtonState(GameState.selfUserId != this._recordUserId, goWriteButton, 1f);

                // Deactivating before activating re-runs the dialog's enable even when it was
                // already open for another record.
                goDialogWindow.SetActive(false);
                goDialogWindow.SetActive(true);

                goDialogWindow.transform.localPosition = new Vector2(goDialogWindow.transform.position.x, DIALOG_WINDOW_POSITION_TOP + posY);

                // The window follows the row at posY - 46. Its arrow goes to the top offset (310)
                // when 500 + posY is not negative, otherwise to 500. Example: posY -200 gives the
                // arrow at 310, and posY -600 gives 500 with the window at -646.
                if (DIALOG_WINDOW_ARROW_POSITION_BOTTOM + posY >= 0)
                {
                    dialogWindow.transform.localPosition = new Vector2(0, DIALOG_WINDOW_ARROW_POSITION_TOP);
                }
                else
                {
                    dialogWindow.transform.localPosition = new Vector2(0, DIALOG_WINDOW_ARROW_POSITION_BOTTOM);
                }
            }
        }

        private string getPageLabelText(ManagedLabel mLabel)
        {
            return this.currentPage.ToString();
        }

        /// <summary>
        /// Every paging arrow first closes the dialog, even when it then returns false because the
        /// page is already at the limit.
        /// </summary>
        private bool arrowPreviousClick(GameObject go) {
            this._recordUserId = -1;
            goDialogWindow.SetActive(false);

            if (this.currentPage <= 1) {
                return false;
            }

            currentPage--;

            this.FillTable();

            return true;
        }

        private bool arrowNextClick(GameObject go) {
            this._recordUserId = -1;
            goDialogWindow.SetActive(false);

            if (this.currentPage >= this.maxPage) {
                return false;
            }

            currentPage++;

            this.FillTable();

            return true;
        }

        private bool arrowBeginClick(GameObject go) {
            this._recordUserId = -1;
            goDialogWindow.SetActive(false);

            if (this.currentPage <= 1) {
                return false;
            }

            currentPage = 1;

            this.FillTable();

            return true;
        }

        private bool arrowEndClick(GameObject go) {
            this._recordUserId = -1;
            goDialogWindow.SetActive(false);

            if (this.currentPage >= this.maxPage) {
                return false;
            }

            currentPage = this.maxPage;

            this.FillTable();

            return true;
        }

        /// <summary>
        /// Opens the player's own profile or the selected user's profile. Calling SetDialogWindow
        /// with the same id then closes the dialog and resets _recordUserId to -1.
        /// </summary>
        private bool profileButtonClick(GameObject go)
        {
            if (GameState.selfUserId == this._recordUserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else
            {
                Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(this._recordUserId).ShowControl();
            }
            SetDialogWindow(this._recordUserId, 0);

            return true;
        }

        private bool writeButtonClick(GameObject go)
        {
            Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(this._recordUserId).ShowControl();

            // Same id as the open dialog, so this call closes it.
            SetDialogWindow(this._recordUserId, 0);
            return true;
        }

        /// <summary>
        /// Shows the INVITE key when no invite from the player's clan to this user exists (Id below
        /// 1), otherwise DENY.
        /// </summary>
        protected string getInviteButtonText(ManagedLabel mLabel)
        {
            if (ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, this._recordUserId).Id < 1)
            {
                return Localization.Get("INVITE");
            }

            return Localization.Get("DENY");
        }

        private bool inviteButtonClick(GameObject go)
        {
            if (GameState.selfClanMember.hasOfficerRights())
            {
                ClanInvite invite = ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, this._recordUserId);

                // An existing invite sends request 159 with the invite id and the player's id;
                // otherwise request 145 goes out with the clan id and the target user id.
                // Non-officers send nothing.
                if (invite.Id > 0)
                {
                    WrapperHelper.wrapperRequest(159, invite.Id.ToString(), GameState.selfUserId.ToString());
                }
                else
                {
                    WrapperHelper.wrapperRequest(145, GameState.selfClanId.ToString(), this._recordUserId.ToString());
                }
            }

            this.goDialogWindow.SetActive(false);
            // With the same id as the open dialog, this resets _recordUserId to -1 and leaves the
            // dialog closed.
            this.SetDialogWindow(this._recordUserId, 0);

            return false;
        }
    }
}
