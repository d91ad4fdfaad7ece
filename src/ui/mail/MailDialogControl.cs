using System.Collections.Generic;
using System.Linq;
using com.synelix.json;
using com.synelix.proto;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.mail
{
    /// <summary>
    /// The mail window. Tab 1 lists the conversations (the administration's first, then the
    /// players' by unread count and time) and ends with the card that deletes them all; tabs 2, 3
    /// and 4 list the attack, defence and resource reports, newest first. A report type found in
    /// two categories is filed under the first, as the mail badge counts it.
    /// </summary>
    public class MailDialogControl : TabsInterfaceWithUIGridContent
    {
        private const int TAB_DIALOGS = 1;

        private static readonly List<int>[] ReportTypes = new List<int>[]
        {
            new List<int>() { 2, 4, 5, 7, 9, 26, 19, 25, 24, 23, 11, 12, 14 },
            new List<int>() { 4, 7, 10, 13 },
            new List<int>() { 3, 18 }
        };

        private UIGrid _grid;
        private int _tabId;

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.MailLast, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.BinaryUserReport, 0, "UpdateControl");
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            if (_grid != null) FillGrid();
            base.UpdateControl();
        }

        protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
            _tabId = tabId;
            _grid = grid;
            FillGrid();
        }

        protected override void SelectCardInGrid(int tabId, UIGrid grid)
        {
            FillGridWithData(tabId, grid, tabGroups);
        }

        /// <summary>
        /// The lists are not paged: every page is the whole list.
        /// </summary>
        protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
        {
            FillGridWithData(tabId, grid, tabGroup);
        }

        /// <summary>
        /// Deletes every conversation listed on the dialogs tab, rejecting the invites of its
        /// players, as deleting one conversation does.
        /// </summary>
        public void DeleteAll()
        {
            var dialogs = getDialogs();
            if (dialogs.Count == 0) return;
            var data = new JSONObject();
            var delArray = new JSONArray();
            foreach (var mailLast in dialogs)
            {
                var userId = mailLast.OpponentUserId();
                delArray.pushObject(new JSONObject().putString("id", userId.ToString()));
                if (userId < 0) delArray.pushObject(new JSONObject().putString("id", (-2).ToString()));
                else GameState.selfUser.RejectAllInvitesFromUser(userId);
            }
            data.putArray("data", delArray);
            WrapperHelper.wrapperRequest(95, data.ToString());
        }

        private void FillGrid()
        {
            _grid.clear();
            if (_tabId == TAB_DIALOGS)
            {
                var dialogs = getDialogs();
                foreach (var mailLast in dialogs)
                {
                    Controls.get<MailDialogCard>(_grid.gameObject).SetMails(mailLast).ShowControl();
                }
                if (dialogs.Count > 0)
                {
                    Controls.get<MailDeleteAllCard>(_grid.gameObject).SetParentControl(this).ShowControl();
                }
            }
            else if (_tabId > TAB_DIALOGS && _tabId - TAB_DIALOGS <= ReportTypes.Length)
            {
                foreach (var report in getReports(_tabId - TAB_DIALOGS - 1))
                {
                    Controls.get<MailReportCard>(_grid.gameObject).SetReport(report).ShowControl();
                }
            }
            _grid.Reposition();
            SetControlChanged();
        }

        private static List<MailLast> getDialogs()
        {
            var dialogs = GameState.mailLastsList.Where(x =>
                (x.UserId1 == -2 || x.UserId2 == -2) &&
                (x.UserId1 == GameState.selfUserId && x.UserDel1 == 0 || x.UserId2 == GameState.selfUserId && x.UserDel2 == 0)).Take(1).ToList();
            dialogs.AddRange(MailLastExt.LastMessageCountWithoutAdmin());
            return dialogs;
        }

        private static List<UserReportRecord> getReports(int category)
        {
            return GameState.userReports.Values.Where(x => x.Deleted != 1 &&
                ReportTypes[category].Contains(x.Type) &&
                !ReportTypes.Take(category).Any(types => types.Contains(x.Type)))
                .OrderByDescending(x => x.Time).ToList();
        }
    }
}
