/*
 * Shows the alliance prize progress and the player's clan prizes as a 1-based list of pages, 7
 * cards per page. ShowControl subscribes to Clan and ClanPrizeUserPrizes data and then runs
 * UpdateControl. UpdateControl closes the window when the player has no clan; otherwise it shows
 * or hides the delete-expired button, copies the prizes sorted by id, counts the pages, and
 * rebuilds both the info block and the grid. The paging handlers only change _currentPage and
 * rebuild the grid through SetPage.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using System.Linq;
using System.Collections.Generic;
using System;
using synelix.subscription;
using dalbelix.data.model;
using dalbelix.communication.action;
using dalbelix.communication;

namespace dalbelix.ui.alliance {

    internal class AllianceGiftControl : Control {

        [SerializeField]
        private UISprite spriteControlCloseButton = null;

        [SerializeField]
        private GameObject goProgressBar = null;

        [SerializeField]
        private GameObject goGiftsGrid = null;

        [SerializeField]
        private GameObject goDeleteAllExpiredButton = null;

        private const int SCROLL_TOP_OFFSET = 334;

        private Control _parentControl = null;
        private UIProgressBar _progressBar;

        /// <summary>
        /// Prize level being worked toward, the clan's points, and the threshold of that level;
        /// fillAllianceGiftsInfoBlock sets all three.
        /// </summary>
        private int _alliancePrizeLevel;
        private int _currentLevelPoints;
        private int _maxPointsOnCurrentPrizeLevel;

        private int _maxItemsOnPage = 7;
        private int _currentPage = 1;
        /// <summary>
        /// ceil(count / 7): 15 prizes give 3 pages, and no prizes give 0.
        /// </summary>
        private int _maxPages = 1;

        private List<ClanPrizeUserPrizes> clanPrizes = new List<ClanPrizeUserPrizes>();
        /// <summary>
        /// The slice of clanPrizes for _currentPage, with one card built for each entry in cards.
        /// </summary>
        private List<ClanPrizeUserPrizes> clanPrizesOnCurrentPage = new List<ClanPrizeUserPrizes>();
        private List<Control> cards = new List<Control>();

        public AllianceGiftControl() : base() { }

        public override ControlType getType() {
            return ControlType.Interface;
        }

        public override void ShowControl() {
            // Takes the clan id from the user record before subscribing, so the subscriptions and
            // getClan refer to the current clan.
            _clanId = GameState.selfUser.ClanId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, GameState.selfClanId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanPrizeUserPrizes, 0, "UpdateControl");

            base.ShowControl();

            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);

            UpdateControl();
        }

        public override void UpdateControl() {

            // Leaving the clan while the window is open closes it.
            if (GameState.selfClanId < 1)
            {
                HideControl();
                return;
            }

            // The delete-all button shows only when at least one prize has expired.
            if (GameState.clanPrizeUserPrizesList.Count > 0)
            {
                if (GameState.clanPrizeUserPrizesList.Any(x => x.IsGiftExpired()))
                {
                    goDeleteAllExpiredButton.SetActive(true);
                }
                else
                {
                    goDeleteAllExpiredButton.SetActive(false);
                }
            }
            else
            {
                goDeleteAllExpiredButton.SetActive(false);
            }

            clanPrizes.Clear();
            clanPrizes.AddRange(GameState.clanPrizeUserPrizesList);
            // Sorting by id keeps the page order stable between updates.
            clanPrizes = clanPrizes.OrderBy(r => r.Id).ToList();
            
            _maxPages = Mathf.CeilToInt((float)clanPrizes.Count / _maxItemsOnPage);

            fillAllianceGiftsInfoBlock();
            fillAllianceGiftsGridBlock();
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();

            base.UpdateControl();
        }

        private void choosePrizesOnCurrentPage()
        {
            clanPrizesOnCurrentPage.Clear();
            foreach (var itm in clanPrizes)
            {
                // Keeps items whose index lies in [7*(page-1), 7*page); page 2 takes indices 7 to
                // 13.
                if(clanPrizes.IndexOf(itm) < _maxItemsOnPage * _currentPage
                    && clanPrizes.IndexOf(itm) >= (_maxItemsOnPage * _currentPage) - _maxItemsOnPage)
                {
                    clanPrizesOnCurrentPage.Add(itm);
                }
            }
        }

        /// <summary>
        /// Finds the prize level with the lowest id whose point threshold is still at or above the
        /// clan's points.
        /// </summary>
        private void fillAllianceGiftsInfoBlock()
        {
            _currentLevelPoints = getClan().PrizePoints;
            _maxPointsOnCurrentPrizeLevel = -1;
            _alliancePrizeLevel = -1;

            int maxPoints = -1;
            int maxLevel = -1;

            foreach (var itm in GameStateStatic.clanPrizeLevelPointsDict.Values)
            {
                int itmPoints = itm.Points;
                // Equal points count as that level, so 250 points against a 250 threshold stays on
                // that level.
                if (_currentLevelPoints <= itmPoints)
                {
                    if (_alliancePrizeLevel == -1 || _alliancePrizeLevel > itm.Id)
                    {
                        _maxPointsOnCurrentPrizeLevel = itmPoints;
                        _alliancePrizeLevel = itm.Id;
                    }
                }
                maxPoints = Mathf.Max(maxPoints, itm.Points);
                maxLevel = Mathf.Max(maxLevel, itm.Id);
            }

            // With points beyond every threshold, it falls back to the highest level id and the
            // highest threshold.
            if(_alliancePrizeLevel == -1)
            {
                _alliancePrizeLevel = maxLevel;
                _maxPointsOnCurrentPrizeLevel = maxPoints;
            }
            
            _progressBar = goProgressBar.GetComponent<UIProgressBar>();
            // Fills the bar with points divided by the threshold. Levels 1:100, 2:250 and 3:500
            // with 180 points give level 2, a fill of 0.72 and the label "180/250".
            _progressBar.Set(_currentLevelPoints / (float)_maxPointsOnCurrentPrizeLevel, true);

            SetControlChanged();
        }

        private void fillAllianceGiftsGridBlock()
        {
            choosePrizesOnCurrentPage();

            // Old cards are removed before new ones are built, so the grid never mixes pages.
            clearGiftGrid();

            foreach (var gift in clanPrizesOnCurrentPage)
            {
                var rec = Controls.get<AllianceGiftCard>(goGiftsGrid).SetGift(gift);
                rec.ShowControl();
                cards.Add(rec);
            }
            // Lays the table out again after the cards are added.
            goGiftsGrid.GetComponent<UITable>().Reposition();
        }

        private void clearGiftGrid()
        {
            foreach (var prize in cards)
            {
                prize.HideControl();
                prize.RemoveControl();
            }
            cards.Clear();
        }

        /// <summary>
        /// Removes the cards before hiding so none stay in the table.
        /// </summary>
        public override void HideControl()
        {
            clearGiftGrid();
            base.HideControl();
        }

        public AllianceGiftControl SetParentControl(Control control)
        {
            _parentControl = control;
            return this;
        }

        protected string getPageLabelText(ManagedLabel mLabel)
        {
            return _currentPage.ToString();
        }

        /// <summary>
        /// "-1" asks for every expired prize at once, instead of the single id a card sends.
        /// </summary>
        protected bool deleteAllExpiredButtonClick(GameObject go)
        {
            WrapperHelper.wrapperRequest(3074, "-1");
            return true;
        }

        /// <summary>
        /// Each arrow returns false and does nothing when it is already at its limit.
        /// </summary>
        protected bool arrowPreviousClick(GameObject go)
        {
            if (_currentPage > 1)
            {
                SetPage(_currentPage - 1);
                return true;
            }

            return false;
        }

        protected bool arrowNextClick(GameObject go)
        {
            if (_currentPage < _maxPages)
            {
                SetPage(_currentPage + 1);
                return true;
            }

            return false;
        }

        protected bool arrowBeginClick(GameObject go)
        {
            if (_currentPage != 1)
            {
                SetPage(1);
                return true;
            }

            return false;
        }

        protected bool arrowEndClick(GameObject go)
        {
            if (_currentPage != _maxPages)
            {
                SetPage(_maxPages);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does not check the page number; callers keep it between 1 and _maxPages.
        /// </summary>
        public void SetPage(int page)
        {
            _currentPage = page;
            fillAllianceGiftsGridBlock();
            SetControlChanged();
        }

        /// <summary>
        /// Shows the localized level caption followed by the level number, for example "caption:
        /// 2".
        /// </summary>
        private string getClanPrizeLevelLabelText(ManagedLabel mLabel)
        {
            return string.Format("{0}: {1}", Localization.Get("CLAN_PRIZE_LEVEL"), _alliancePrizeLevel);   
        }

        private string getProgressLabelText(ManagedLabel mLabel)
        {
            return string.Format("{0}/{1}", _currentLevelPoints, _maxPointsOnCurrentPrizeLevel);
        }
    }
}
