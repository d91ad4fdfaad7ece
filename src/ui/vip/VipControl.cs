/*
 * Runs the player's VIP and prestige panel. ShowControl subscribes to the user VIP info source,
 * caches the progress bars and the two card grids, and then calls UpdateControl. UpdateControl
 * reloads the current level, the next level and the user's VIP info. It then rebuilds the duration
 * timers, chooses which buttons, tables and points bar are visible, and refills the level cards.
 * Each get...Text method subscribes its label to the same source and builds its text from the
 * current user state. The button handlers open shop categories, buy prestige with crystals, or
 * send the player to the bank when crystals run short.
 */
using System;
using System.Linq;
using dalbelix.components;
using dalbelix.ui.mail;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using System.Collections.Generic;
using dalbelix.communication.action;
using dalbelix.ui.treasury;

namespace dalbelix.ui.vip
{
    public class VipControl : Control
    {
        [SerializeField]
        ManagedLabel lblPointsCountValue;
        [SerializeField]
        ManagedLabel lblUsePointsLabel;
        [SerializeField]
        ManagedLabel lblActivateLabel;
        [SerializeField]
        ManagedLabel lblNextEnter;
        [SerializeField]
        ManagedLabel lblCurrentSeries;
        [SerializeField]
        ManagedLabel lblTableTitle;
        [SerializeField]
        ManagedLabel lblCurrentLevel;
        [SerializeField]
        ManagedLabel lblAllPoints;
        [SerializeField]
        GameObject goActiveStatus;
        [SerializeField]
        GameObject goNotActiveStatus;
        [SerializeField]
        GameObject goProgressBarVipDuration;
        [SerializeField]
        GameObject goProgressTimeLabel;


        /// <summary>
        /// Fetched in ShowControl before UpdateControl runs, because setProgressBarVipDuraion calls
        /// stop on it unconditionally.
        /// </summary>
        KHAWUIProgress _progressVipDuraion;
        KHAWUICountDown _topProgressCountDown;

        [SerializeField]
        GameObject goContent;
        [SerializeField]
        GameObject goGrid;
        [SerializeField]
        GameObject goGridBottom;
        [SerializeField]
        GameObject goProgressBarVipPoints;
        [SerializeField]
        GameObject goButtonsBlock;
        [SerializeField]
        GameObject goButtonBuyVip;
        [SerializeField]
        GameObject goButtonBuyPrestige;
        [SerializeField]
        GameObject goButtonActivate;
        [SerializeField]
        GameObject goTableVerticalLong;
        [SerializeField]
        GameObject goDurationCountDown;
        [SerializeField]
        GameObject goTableVerticalShort;
        [SerializeField]
        GameObject goTimeAtLevelCountDown;
        [SerializeField]
        UISprite goProgressFill;
        [SerializeField]
        GameObject goVipCardsScroll;

        KHAWUIProgress _progressVipPoints;
        Vip _currentVip;
        Vip _nextVip;
        UserVipInfo _vipInfo;

        UIGrid _grid;
        UIGrid _gridBottom;
        /// <summary>
        /// This is a 1-based page of ten level ids. ShowControl derives it from the current level
        /// id, and _maxPages is only recomputed inside SetPage.
        /// </summary>
        int _currentPage = 1;
        int _maxPages = 1;
        /// <summary>
        /// Holds every card created by SetVipLevelsGrid or SetPage, so ClearVipCards can hide and
        /// remove them before a rebuild or when the panel closes.
        /// </summary>
        List<Control> vipCards = new List<Control>();

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            _userId = GameState.selfUserId;

            // UpdateControl is passed by name as a string, so renaming that method would also
            // require changing this argument.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");
            // Both progress components are cached before base.ShowControl and the first
            // UpdateControl, since the refresh path uses them straight away.
            _progressVipDuraion = goProgressBarVipDuration.GetComponent<KHAWUIProgress>();
            _progressVipPoints = goProgressBarVipPoints.GetComponent<KHAWUIProgress>();

            base.ShowControl();

            _grid = goGrid.GetComponent<UIGrid>();
            _gridBottom = goGridBottom.GetComponent<UIGrid>();
            // Maps the current level id to its page of ten. For example, id 23 gives ceil(2.3) =
            // 3, and id 20 gives exactly 2.
            _currentPage = Mathf.CeilToInt(UserExt.getCurrentVip(GameState.selfUser).Id / 10f);
            
            // Gives the card scroll panel the same depth as this control's panel before
            // registering it with ControlManager.
            goVipCardsScroll.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goVipCardsScroll.GetComponent<UIPanel>(), false);

            // Refreshes immediately so the first view is filled without waiting for a data change.
            UpdateControl();
        }

        public override void UpdateControl()
        {
            _vipInfo = UserExt.getVipInfo(GameState.selfUser);
            _currentVip = UserExt.getCurrentVip(GameState.selfUser);
            // _nextVip supplies the upper end of the points bar range in RecountVipPoints.
            _nextVip = VipExt.getNextLevelVIP(_currentVip);

            setProgressBarVipDuraion();

            
            // The panel has three layouts. When prestige must be bought, it shows the prestige
            // button and the long table without the points bar. At the last prestige level, it
            // shows the short table and hides the buttons block and the points bar. Otherwise it
            // shows the long table with a running points bar.
            if (VipExt.checkNeedBuyPrestige(_currentVip, _vipInfo.Points))
            {
                goButtonBuyPrestige.SetActive(true);
                goButtonBuyVip.SetActive(false);
                goProgressBarVipPoints.SetActive(false);
                goTableVerticalLong.SetActive(true);
                goTableVerticalShort.SetActive(false);
                goButtonsBlock.SetActive(true);
            }
            else
            {
                goButtonBuyPrestige.SetActive(false);
                goButtonBuyVip.SetActive(true);
                if (VipExt.isLastPestigeLevel(_currentVip))
                {
                    goTableVerticalLong.SetActive(false);
                    goButtonsBlock.SetActive(false);
                    goProgressBarVipPoints.SetActive(false);
                    goTableVerticalShort.SetActive(true);
                }
                else
                {
                    goTableVerticalLong.SetActive(true);
                    goButtonsBlock.SetActive(true);
                    goProgressBarVipPoints.SetActive(true);
                    goTableVerticalShort.SetActive(false);
                    // The points bar is only set up and started in this branch; the other two
                    // layouts leave it hidden.
                    setProgressBarVipPoints();
                    
                }
            }

            SetVipLevelsGrid();
            // Moves the scroll view back to its start after the cards have been rebuilt.
            goVipCardsScroll.GetComponent<UIScrollView>().ResetPosition();
            base.UpdateControl();
        }

        public override void HideControl()
        {
            ClearVipCards();
            base.HideControl();
        }

        /// <summary>
        /// Hides and then removes each card before emptying the list, so repeated rebuilds do not
        /// leave duplicate cards behind.
        /// </summary>
        void ClearVipCards()
        {
            foreach (var vipCard in vipCards)
            {
                vipCard.HideControl();
                vipCard.RemoveControl();
            }
            vipCards.Clear();
        }

        /// <summary>
        /// Lays out all levels in dictionary enumeration order, alternating between the two grids.
        /// Indices 0, 2 and 4 go to the top grid and indices 1, 3 and 5 go to the bottom grid. The
        /// current level id is passed to each card, and both grids are repositioned after all cards
        /// exist.
        /// </summary>
        public void SetVipLevelsGrid()
        {
            var vipList = GameStateStatic.vipsDict.Values.ToList();
            ClearVipCards();

            for (int i = 0; i < vipList.Count; i++)
            {
                VipCard vipCard;
                if (i % 2 == 0)
                {
                    vipCard = Controls.get<VipCard>(goGrid).SetParentControl(this).SetVip(vipList[i], _currentVip.Id);
                }
                else
                {
                    vipCard = Controls.get<VipCard>(goGridBottom).SetParentControl(this).SetVip(vipList[i], _currentVip.Id);
                }
                vipCard.ShowControl();
                vipCards.Add(vipCard);
            }
            _grid.Reposition();
            _gridBottom.Reposition();
        }

        /// <summary>
        /// Shows only the levels whose ids fall in the page's range; page 2 covers ids 11 to 20.
        /// The first half of the list, rounded up, goes to the top grid and the rest to the bottom
        /// grid, so 7 levels give 4 on top and 3 below. With 25 levels, _maxPages is ceil(2.5) = 3.
        /// An empty range produces no cards.
        /// </summary>
        public void SetPage(int page)
        {

          _currentPage = page;

          _maxPages = Mathf.CeilToInt(GameStateStatic.vipsDict.Count / 10f);

          var vipList = GameStateStatic.vipsDict.Values.Where(x => x.Id > (page - 1) * 10 && x.Id <= page * 10).ToList();
          
          ClearVipCards();

          int lineCount = Mathf.CeilToInt(vipList.Count / 2f);
            for (int i = 0; i < lineCount; i++)
          {
                VipCard vipCard = Controls.get<VipCard>(goGrid).SetParentControl(this).SetVip(vipList[i], _currentVip.Id);
                vipCard.ShowControl();
                vipCards.Add(vipCard);
            }
            for (int i = lineCount; i < vipList.Count; i++)
          {
                VipCard vipCard = Controls.get<VipCard>(goGridBottom).SetParentControl(this).SetVip(vipList[i], _currentVip.Id);
                vipCard.ShowControl();
                vipCards.Add(vipCard);
            }

          _grid.Reposition();
          _gridBottom.Reposition();
        }

        /// <summary>
        /// Returns true only when the page actually changed.
        /// </summary>
        bool arrowPreviousClick(GameObject go)
        {
          if (_currentPage > 1)
          {
            SetPage(_currentPage - 1);
            return true;
          }
          return false;
        }

        /// <summary>
        /// Returns true only when the page actually changed; _maxPages comes from the last SetPage
        /// call.
        /// </summary>
        bool arrowNextClick(GameObject go)
        {
          if (_currentPage < _maxPages)
          {
            SetPage(_currentPage + 1);
            return true;
          }
          return false;
        }

        /// <summary>
        /// The time-at-level counter counts forward from the seconds elapsed since LevelTimestamp.
        /// Status counts as active only when both ids are positive and isVipActive accepts
        /// ExpireDate. When a next level exists, the countdowns run down to ExpireDate. The bar
        /// spans StartDate to ExpireDate; for example, start 1000, expire 4600 and now 2800 give
        /// full 3600 and passed 1800. At the top level, the bar and countdown are hidden but the
        /// active status is still shown.
        /// </summary>
        void setProgressBarVipDuraion()
        {
            _progressVipDuraion.stop();

            // Each counter is stopped before its time is overwritten, so it restarts from the new
            // value.
            goTimeAtLevelCountDown.GetComponent<KHAWUICountDown>().stop();
            goTimeAtLevelCountDown.GetComponent<KHAWUICountDown>().time =
                (int)(GameState.currentServerTime - _vipInfo.LevelTimestamp);
            goTimeAtLevelCountDown.GetComponent<KHAWUICountDown>().startForward();

            if (_currentVip.Id > 0 && _vipInfo.Id > 0 && VipExt.isVipActive(_currentVip, _vipInfo.ExpireDate))
            {
                if (VipExt.getNextLevelVIP(_currentVip).Id > 0)
                {
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = (int)(_vipInfo.ExpireDate - GameState.currentServerTime);
                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();

                    goDurationCountDown.GetComponent<KHAWUICountDown>().stop();
                    goDurationCountDown.GetComponent<KHAWUICountDown>().time = (int)(_vipInfo.ExpireDate - GameState.currentServerTime);
                    goDurationCountDown.GetComponent<KHAWUICountDown>().start();

                    _progressVipDuraion.full = _vipInfo.ExpireDate - _vipInfo.StartDate;
                    _progressVipDuraion.passed = (int)(GameState.currentServerTime - _vipInfo.StartDate);
                    _progressVipDuraion.start();
                    goProgressBarVipDuration.SetActive(true);
                    goDurationCountDown.SetActive(true);
                }
                else
                {
                    goProgressBarVipDuration.SetActive(false);
                    goDurationCountDown.SetActive(false);
                }
                goActiveStatus.SetActive(true);
                goNotActiveStatus.SetActive(false);
            }
            else
            {
                goActiveStatus.SetActive(false);
                goProgressBarVipDuration.SetActive(false);
                goNotActiveStatus.SetActive(true);
                goDurationCountDown.SetActive(false);
            }
        }

        /// <summary>
        /// Measures points relative to the current level's threshold. With a current threshold of
        /// 100, a next threshold of 300 and a user total of 180, passed is 80 and full is 200.
        /// </summary>
        void RecountVipPoints()
        {
            int newValue = _vipInfo.Points - _currentVip.Points;
            int fullBarValue = _nextVip.Points - _currentVip.Points;

            _progressVipPoints.full = fullBarValue;
            _progressVipPoints.passed = newValue;
        }

        void setProgressBarVipPoints()
        {
            RecountVipPoints();
            _progressVipPoints.rate = 0;
            // Hooking RecountVipPoints to OnUpdate recomputes passed and full from _vipInfo
            // whenever the bar raises that event.
            _progressVipPoints.OnUpdate += RecountVipPoints;
            _progressVipPoints.start();
        }

        /// <summary>
        /// Produces the same numbers as the points bar as a "passed/full" string, such as "80/200".
        /// It also reassigns _currentVip as a side effect.
        /// </summary>
        string getPointsCountValueText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            _currentVip = UserExt.getCurrentVip(GameState.selfUser);
            int newValue = UserExt.getVipInfo(GameState.selfUser).Points - _currentVip.Points;
            int fullBarValue = VipExt.getNextLevelVIP(_currentVip).Points - _currentVip.Points;
            return newValue + "/" + fullBarValue;
        }

        string getTableTitleText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            // FType 1 selects the VIP header, and any other value selects the prestige header.
            if (UserExt.getCurrentVip(GameState.selfUser).FType == 1)
            {
                return String.Format(Localization.Get("VIP_INFO_WINDOW_HEADER"), Localization.Get("VIP_VIP"));
            }
            else
            {
                return String.Format(Localization.Get("VIP_INFO_WINDOW_HEADER"), Localization.Get("VIP_PRESTIGE"));
            }
        }

        string getCurrentLevelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            return UserExt.getCurrentVip(GameState.selfUser).Level.ToString();
        }

        string getAllPointsText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            return UserExt.getVipInfo(GameState.selfUser).Points.ToString();
        }

        string getNextEnterText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            return VipExt.getNextDayPoints(UserExt.getCurrentVip(GameState.selfUser), UserExt.getVipInfo(GameState.selfUser).LastDay).ToString();
        }

        string getCurrentSeriesText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            return UserExt.getVipInfo(GameState.selfUser).LastDay.ToString();
        }

        string getUsePointsLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);

            // Here FType 2 selects the prestige word, and any other value selects the VIP word.
            string value = UserExt.getCurrentVip(GameState.selfUser).FType == 2 ? Localization.Get("VIP_PRESTIGE") : Localization.Get("VIP_VIP");
            return String.Format(Localization.Get("VIP_USE_BUTTON"), value);
        }

        /// <summary>
        /// The format is chosen by whether the status is still active, and the status word is
        /// chosen by FType. The two choices are independent.
        /// </summary>
        string getActivateLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            _currentVip = UserExt.getCurrentVip(GameState.selfUser);
            string buttonFormat = Localization.Get("VIP_ACTIVATE_BUTTON");
            string status = Localization.Get("VIP_VIP");

            if (VipExt.isVipActive(_currentVip, UserExt.getVipInfo(GameState.selfUser).ExpireDate))
            {
                buttonFormat = Localization.Get("VIP_ADD_VIP_TIME");
            }
            if (_currentVip.FType == 2)
            {
                status = Localization.Get("VIP_PRESTIGE");
            }
            return String.Format(buttonFormat, status);
        }

        /// <summary>
        /// Reads the price of premium item type 42, the same item that buttonBuyPrestigeClick buys.
        /// Unlike the other getters, it subscribes the label to nothing.
        /// </summary>
        string getCostLabelText(ManagedLabel mLabel)
        {
            return PremiumItemHelper.getPremiumItemByType(42).CrystalPrice.ToString();
        }

        bool buttonBuyVipClick(GameObject go)
        {
            // Opens the treasury view on category 23. The prestige and activate handlers use
            // category 24.
            Controls.get<TreasureLightControl>(null).SetCategory(23).ShowControl();
            return true;
        }

        /// <summary>
        /// Rechecks whether prestige must be bought. If the item has an Id below 1, it returns
        /// false and shows nothing. If the price is at most the user's Money, it returns the result
        /// of the buy action. Otherwise it shows a not-enough-crystals prompt that leads to the
        /// bank. When prestige is not needed, it opens treasury category 24 instead.
        /// </summary>
        bool buttonBuyPrestigeClick(GameObject go)
        {
            if (VipExt.checkNeedBuyPrestige(_currentVip, _vipInfo.Points))
            {
                PremiumItems pestigePremium = PremiumItemHelper.getPremiumItemByType(42);
                if (pestigePremium.Id < 1)
                {
                    return false;
                }

                if (pestigePremium.CrystalPrice <= getUser().Money)
                {
                    return Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(pestigePremium.Id, GameState.selfCityId, false);
                }

                Controls.get<AssistantSmallControl>(null).Set(
                    2,
                    Localization.Get("NOT_ENOUGH_CRYSTALS"),
                    Localization.Get("BANK_TITLE"),
                    Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
            }
            else
            {
                Controls.get<TreasureLightControl>(null).SetCategory(24).ShowControl();
            }
            return true;
        }

        bool buttonActivateClick(GameObject go)
        {
            Controls.get<TreasureLightControl>(null).SetCategory(24).ShowControl();
            return true;
        }
    }
}
