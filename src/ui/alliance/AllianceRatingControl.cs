/*
 * Shows the alliance rating in pages of 20 rows. Selecting a tab maps the number at the end of the
 * tab's object name to a rating type, requests that rating and goes back to page 1. ShowControl
 * hands this control to GameState.rating and HideControl detaches it. UpdateControl copies the
 * records of the rating's first page into _topRecords, works out the page count and fills the
 * grid, reusing row cards by index. The arrow handlers move currentPage within 1 to maxPage. A
 * dialog window opens for one selected record and is closed on any tab or page change.
 */
using System;
using System.Collections.Generic;
using dalbelix.action;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.rating;
using UnityEngine;

namespace dalbelix.ui.alliance
{
    public class AllianceRatingControl : Control
    {
        [SerializeField] private GameObject goGrid;
        [SerializeField] private GameObject goDialogWindow;

        [SerializeField] private GameObject goScrollView;

        /// <summary>
        /// Top offset passed to ResizeScrollViewOnMobiles in ShowControl.
        /// </summary>
        private const int SCROLL_TOP_OFFSET = 212;

        /// <summary>
        /// Base local Y of the dialog window; SetDialogWindow adds the clicked row's offset to it.
        /// </summary>
        private const float dialogWindowPosY = 604f;

        public UIToggle[] tabs;

        private UIToggle currentTab;

        #region Paging

        #region CONSTANTS

        /// <summary>
        /// Rows per page; FillTable also uses it as the upper bound when hiding leftover cards.
        /// </summary>
        private const int PAGE_SIZE = 20;

        #endregion

        private int currentPage;
        private int maxPage;

        private int responsePageId;
        private int responseLastPageId;

        #endregion

        private int ratingType;

        /// <summary>
        /// -1 means no record is selected and the dialog window is closed.
        /// </summary>
        private int _recordAllianceId = -1;

        private UIGrid _uiGrid;

        private List<RatingRecord> _topRecords = new List<RatingRecord>();

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public void onSelectTab(UIToggle toggle)
        {
            if (toggle.value)
            {
                _recordAllianceId = -1;
                goDialogWindow.SetActive(false);
                int tabOrder = -1;
                // Tab object names must hold an underscore followed by a number from 1 to the tab
                // count, because tabs[tabOrder - 1] is indexed below; a name of "Tab_3" gives 3.
                int.TryParse(toggle.gameObject.name.Split(new[] { '_' }, 2)[1], out tabOrder);
                Debug.Log($"On Select tab #{tabOrder}");
                // A tab number outside 1 to 4 keeps the previous rating type.
                switch (tabOrder)
                {
                    case 1:
                        ratingType = 7;
                        break;
                    case 2:
                        ratingType = 4;
                        break;
                    case 3:
                        ratingType = 5;
                        break;
                    case 4:
                        ratingType = 6;
                        break;
                    default:
                        break;
                }

                // SetCurrentPageRecords later reads only page 0 of the rating, matching the single
                // page index in this request.
                MyConn.GetRating(this.ratingType, 1000, new int[] { 0 });
                currentPage = 1;
                // Remembered so that ShowControl can select this tab again on the next show.
                currentTab = tabs[tabOrder - 1];
                goScrollView.GetComponent<UIScrollView>().ResetPosition();
            }
        }

        public override void ShowControl()
        {
            _uiGrid = goGrid.GetComponent<UIGrid>();
            this._recordAllianceId = -1;
            // Reselects the remembered tab; before any tab has been chosen or reset, nothing is
            // selected here.
            if (currentTab != null)
            {
                currentTab.startsActive = true;
                currentTab.value = true;
            }

            base.ShowControl();
            GameState.rating.SetUpdateControl(this);

            // Both sub-panels take the control's depth, so they draw at the same level as the
            // control.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goDialogWindow.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());
            ControlManager.AddPanel(goDialogWindow.GetComponent<UIPanel>());

            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
        }

        public override void HideControl()
        {
            GameState.rating.DisableUpdateControl();
            base.HideControl();
        }

        private void SetCurrentPageRecords()
        {
            _topRecords.Clear();
            var topPage = GameState.rating.Value.Pages(0).GetValueOrDefault();

            for (int i = 0; i < topPage.RecordsLength; i++)
            {
                var record = topPage.Records(i).GetValueOrDefault();
                _topRecords.Add(record);
            }

            // 45 records give 45 / 20 = 2.25, rounded up to 3 pages; no records give 0 pages.
            maxPage = Mathf.CeilToInt(_topRecords.Count / (float) PAGE_SIZE);
        }

        /// <summary>
        /// Clicking the same record again closes the window; clicking another record moves the
        /// window to that row and opens it.
        /// </summary>
        public void SetDialogWindow(int recordUserId, float posY)
        {
            if (this._recordAllianceId == recordUserId)
            {
                this._recordAllianceId = -1;
                this.goDialogWindow.SetActive(false);
            }
            else
            {
                _recordAllianceId = recordUserId;
                // The Y offset is added to the base value: a row offset of -150 places the window
                // at 604 - 150 = 454.
                this.goDialogWindow.transform.localPosition = new Vector3(goDialogWindow.transform.position.x, dialogWindowPosY + posY);
                this.goDialogWindow.SetActive(true);
            }
        }

        public override void ResetControl()
        {
            // The tab numbered 1 becomes currentTab, so the next ShowControl opens the first tab.
            foreach (var tab in tabs)
            {
                if (null == tab) { continue; }
                int tabOrder = -1;
                int.TryParse(tab.gameObject.name.Split(new[] { '_' }, 2)[1], out tabOrder);
                if (tabOrder == 1)
                {
                    this.currentTab = tab;
                }
                tab.ResetControl();
                tab.transform.GetComponent<UIToggledObjects>().ResetControl();
            }
            base.ResetControl();
        }

        private void FillTable()
        {

            int idx = 0;
            int recordsCounter = _topRecords.Count;
            // Page 3 of 45 records gives start 40 and end min(60, 45) = 45, so records 40 to 44
            // are shown with ranks 41 to 45. The Max keeps a page of 0 at start 0.
            int start = Mathf.Max(currentPage - 1, 0) * PAGE_SIZE;
            int end = Mathf.Min(start + PAGE_SIZE, recordsCounter);
            for (int r = start; r < end; r++)
            {
                var record = _topRecords[r];
                // Existing row cards are reused by index, and a new card is created only when the
                // grid lacks one. Rank is the record's position in the whole list plus one.
                if (_uiGrid.GetChild(idx) == null)
                {
                    Controls.get<RatingUserRecordCard>(goGrid).SetParentControl(this).SetAllianceRecord(record, r + 1).ShowControl();
                }
                else
                {
                    _uiGrid.GetChild(idx).GetComponent<RatingUserRecordCard>().SetAllianceRecord(record, r + 1).ShowControl();
                }

                idx++;
            }

            // Cards left over from a fuller page are hidden; with 5 rows shown, cards 5 to 19 are
            // hidden. The loop stops at the first index that has no card.
            for (int i = idx; i < PAGE_SIZE; i++)
            {
                if (_uiGrid.GetChild(i) == null)
                {
                    break;
                }
                else
                {
                    _uiGrid.GetChild(i).gameObject.SetActive(false);
                }
            }

            _uiGrid.Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
            this.SetControlChanged();
        }

        public override void UpdateControl()
        {
            _topRecords.Clear();
            SetCurrentPageRecords();
            FillTable();
        }

        #region Control navigation

        /// <summary>
        /// Shows the current page number; FillTable calls SetControlChanged after every page
        /// change.
        /// </summary>
        protected virtual string getPageLabelText(ManagedLabel mLabel)
        {
            return currentPage.ToString();
        }

        /// <summary>
        /// Each arrow closes the dialog first, even when the page does not change; at the edge it
        /// returns false.
        /// </summary>
        private bool arrowPreviousClick(GameObject go)
        {
            _recordAllianceId = -1;
            goDialogWindow.SetActive(false);
            if (currentPage <= 1)
            {
                return false;
            }

            currentPage--;
            FillTable();
            return true;
        }

        private bool arrowNextClick(GameObject go)
        {
            _recordAllianceId = -1;
            goDialogWindow.SetActive(false);
            if (currentPage >= maxPage)
            {
                return false;
            }

            currentPage++;
            FillTable();
            return true;
        }

        private bool arrowBeginClick(GameObject go)
        {
            _recordAllianceId = -1;
            goDialogWindow.SetActive(false);
            if (currentPage <= 1)
            {
                return false;
            }

            currentPage = 1;
            FillTable();
            return true;
        }

        private bool arrowEndClick(GameObject go)
        {
            _recordAllianceId = -1;
            goDialogWindow.SetActive(false);
            if (currentPage >= maxPage)
            {
                return false;
            }

            currentPage = maxPage;
            FillTable();
            return true;
        }

        /// <summary>
        /// Opens the info control for the selected alliance. SetDialogWindow with the same Id then
        /// resets the selection to -1, before this control hides.
        /// </summary>
        private bool profileButtonClick(GameObject go)
        {
            Controls.get<AllianceInfoControl>().SetParentControl(this).SetClan(this._recordAllianceId).ShowControl();
            this.SetDialogWindow(_recordAllianceId, 0);
            this.goDialogWindow.SetActive(false);
            this.HideControl();
            return true;
        }

        #endregion
    }
}
