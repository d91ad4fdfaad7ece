/*
 * Hosts the daily quests window: three tabs whose content FillQuests rebuilds into one UITable of
 * reused DailyQuestCard items, followed by a refresh card. ShowControl subscribes to quest,
 * last-update and premium item data with UpdateControl as the callback, and aligns the scroll and
 * progress panels with the window's own depth. Tab switches and data updates both gate the
 * alliance tab on clan membership and the VIP tab on an active VIP before refilling the current
 * category. An auto-start countdown above the list changes the scroll view's offset, and label
 * getters report per-tab counts of unstarted quests and the premium item's cost and stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.ui.popups;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.alliance;
using dalbelix.ui.Mobile.daily_quests;
using UnityEngine;
using synelix.ui;
using Object = UnityEngine.Object;

namespace dalbelix.ui.daily_quests
{
  /// <summary>
  /// Ежедневные задания: набор вкладок с карточками.
  /// </summary>
  public class DailyQuestsControl : TabsInterfaceWithUIGridContent
  {
    #region Inspector
    [SerializeField] private UISprite          spriteUpdateIcon;
    [SerializeField] private GameObject        goProgressPanel;
    [SerializeField] private GameObject        goProgressBG;
    [SerializeField] private GameObject        goTimeLabel;
    [SerializeField] private GameObject        goPrivateQuestCountIcon;
    [SerializeField] private GameObject        goClanQuestCountIcon;
    [SerializeField] private GameObject        goVIPQuestCountIcon;
    [SerializeField] private GameObject        goScrollView;
    [SerializeField] private GameObject        goGrid;
    [SerializeField] private GameObject        goUpdateTimeLabel;
    [SerializeField] private GameObject        goUpdateButton;
    [SerializeField] private GameObject        goBuyButton;
    [SerializeField] private GameObject        goUpdateQuestsDividerPanel;

    #endregion

    /// <summary>
    /// Tab ids double as quest categories: FillQuests compares them with each quest's Type2 and
    /// passes them to the refresh card and the auto-start lookup.
    /// </summary>
    public const int TAB_USUAL_QUESTS     = 1;
    public const int TAB_ALLIANCE_QUESTS  = 2;
    public const int TAB_VIP_QUESTS       = 3;

    private int                                 _currentTab = TAB_USUAL_QUESTS;
    private UITable                             _grid;
    private PremiumItems                        _premiumItem = Defaults.PremiumItems;
    private DailyQuestsRefreshCard              _refreshCard;
    /// <summary>
    /// Scroll view offsets: the tabs alone use 85, and a visible auto-start bar adds 125, for 210
    /// in total.
    /// </summary>
    private const int                           TABS_SCROLL_OFFSET = 85;
    private const int                           PROGRESS_SCROLL_OFFSET = 125;
    /// <summary>
    /// Remembers the previous ResizeScrollView offset so FillQuests resets the scroll position only
    /// when the offset changes.
    /// </summary>
    private int                                 lastOffset = 0;
    private UIToggle                            _currentToggle;

    public static Color32 COLOR_RED = new Color32(255, 0, 10, 255);

    private int     premiumId;
    private int     premiumItemCount;
    private int     privateQuestCount  = 0;
    private int     clanQuestCount     = 0;
    private int     vipQuestCount      = 0;

    public override ControlType getType() {
      return ControlType.Interface;
    }

    public override void ShowControl() {
      _userId = GameState.selfUserId;
      
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserDailyQuest, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserDailyQuestLastUpdate, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserPremiumItems, 0, "UpdateControl");
      base.ShowControl();
      // The scroll and progress panels take the window's depth before they are registered with
      // ControlManager.
      goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goProgressPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());
      ControlManager.AddPanel(goProgressPanel.GetComponent<UIPanel>(), true);
      ControlManager.AddSorting();
      _grid = goGrid.GetComponent<UITable>();
    }

    public override void UpdateControl() {
      // An alliance tab without a clan opens the alliance creation window and hides this one; a
      // VIP tab without an active VIP shows a notice and leaves the list as it is; only otherwise
      // is the category refilled.
      if (_currentTab == TAB_ALLIANCE_QUESTS && getUser().ClanId < 1) {
        OpenAllianceWindow();
      } else if (_currentTab == TAB_VIP_QUESTS && !GameState.selfUser.getCurrentVip().isVipActive(GameState.selfUser.getVipInfo().ExpireDate)) {
        Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("VIP_DAILY_QUESTS_INACTIVE"), Localization.Get("OK"), null).ShowControl();
      } else {
        FillQuests(_currentTab);
      }
      base.UpdateControl();
    }

    public override void HideControl() {
      base.HideControl();
    }

    /// <summary>
    /// Runs on tab selection. A blocked VIP tab is undone: the clicked tab is set back and its
    /// toggled objects flipped, the previously current toggle is selected again through onSelectTab
    /// and its ActiveTab label is shown, so _currentTab and the list stay unchanged.
    /// </summary>
    protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup) {
      if (tabId == TAB_ALLIANCE_QUESTS) {
        if (getUser().ClanId < 1) {
          OpenAllianceWindow();
          return;
        }
      }
      if (tabId == TAB_VIP_QUESTS) {
        if (!GameState.selfUser.getCurrentVip().isVipActive(GameState.selfUser.getVipInfo().ExpireDate)) {
          Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("VIP_DAILY_QUESTS_INACTIVE"), Localization.Get("OK"), null).ShowControl();

          _lastSelectedTab.Set(false, true);
          _lastSelectedTab.GetComponent<KHAWUIToggledObjects>().Toggle();

          _currentToggle.value = true;
          onSelectTab(_currentToggle);

          GameObject ActiveTab = KHAWUIHelper.getControlChildByName(_currentToggle.gameObject, "ActiveTab");
          GameObject Label = KHAWUIHelper.getControlChildByName(ActiveTab, "Label");
          Label.SetActive(true);
          return;
        }
      }
      // Updated only after both checks pass, so _currentToggle names the last tab that actually
      // showed quests and can be restored by the VIP check.
      _currentTab = tabId;
      _currentToggle = _lastSelectedTab;
      FillQuests(_currentTab);
      goScrollView.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Runs the same checks and refill as FillGridWithData, reached when a card is selected in a
    /// tab's grid.
    /// </summary>
    protected override void SelectCardInGrid(int tabId, UIGrid grid) {
      if (tabId == TAB_ALLIANCE_QUESTS) {
        if (getUser().ClanId < 1) {
          OpenAllianceWindow();
          return;
        }
      }
      if (tabId == TAB_VIP_QUESTS) {
        if (!GameState.selfUser.getCurrentVip().isVipActive(GameState.selfUser.getVipInfo().ExpireDate)) {
          Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("VIP_DAILY_QUESTS_INACTIVE"), Localization.Get("OK"), null).ShowControl();

          _lastSelectedTab.Set(false, true);
          _lastSelectedTab.GetComponent<KHAWUIToggledObjects>().Toggle();

          _currentToggle.value = true;
          onSelectTab(_currentToggle);

          GameObject ActiveTab = KHAWUIHelper.getControlChildByName(_currentToggle.gameObject, "ActiveTab");
          GameObject Label = KHAWUIHelper.getControlChildByName(ActiveTab, "Label");
          Label.SetActive(true);
          return;
        }
      }
      _currentTab = tabId;
      _currentToggle = _lastSelectedTab;
      FillQuests(_currentTab);
      goScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page) {
      // no paging needed
    }

    /// <summary>
    /// Показывает квесты по категории.
    /// </summary>
    /// <param name="category">Категория.</param>
    private void FillQuests(int category) {
      // The top bar is updated first because ResizeScrollView reads whether it ended up visible.
      UpdateTopProgress(category);
      if (_grid == null) {
        _grid = goGrid.GetComponent<UITable>();
      }

      KHAWUIHelper.ClearTable(_grid);
      bool needResetScroll = ResizeScrollView();
 
      // Проверяем является ли эта группа заданий неактуальной
      if(GameState.userDailyQuestLastUpdatesList.Any(x => ((x.FType == category) && (x.UserId == GameState.selfUserId)))) {
        int timeLeft = (int)(GameState.userDailyQuestLastUpdatesList.First(x => ((x.FType == category) && (x.UserId == GameState.selfUserId))).LastUpdate + 
            18000 - GameState.currentServerTime);
        if (timeLeft <= 0)
        {
          UserDailyQuestHelper.getUserDailyQuests(_currentTab, false);
        }
      }
 
      int childIndex = 0;
      bool hasProgress = false;
      // Only quests with WasGet 0 are shown and counted, and sorting by finish time fixes the card
      // order.
      List<UserDailyQuest> questWasNotGet = GameState.userDailyQuestsList.Where(x => x.WasGet == 0).ToList();
      questWasNotGet.Sort(UserDailyQuestHelper.CompareUserDailyQuestsByFinishTime);
      UpdateCounters(questWasNotGet);

      foreach (UserDailyQuest quest in questWasNotGet) {
        // Quests from other categories are skipped before childIndex advances, so childIndex
        // counts only this tab's cards.
        if (GameStateStatic.dailyQuestsDict[quest.DquestId].Type2 != category) {
          continue;
        }

        childIndex++;

        DailyQuestCard card;
        // Existing grid children are reused by position; a new card is created only when the grid
        // holds fewer children than this quest's position.
        if (_grid.GetChildList().Count < childIndex) {
          card = Controls.get<DailyQuestCard>(_grid.gameObject);
        } else {
          card = _grid.GetChildList()[childIndex - 1].GetComponent<DailyQuestCard>();
        }

        if (quest.IsFinished() == true) {
          card.SetParentControl(this).SetFinishCard(quest);
        } else {
          // hasProgress is never reset inside the loop, so once one unfinished quest has a nonzero
          // finish time, every later unfinished quest gets a blocked start button unless it is
          // running itself.
          if (quest.FinishTime > 0)
          {
            hasProgress = true;
          }
          card.SetParentControl(this).SetCard(quest, category, hasProgress);
        }

        card.ShowControl();
      }

      // Children beyond the cards used for this tab are hidden rather than removed, so they stay
      // available for reuse.
      for (int i = childIndex; i < _grid.GetChildList().Count; i++) {
        _grid.GetChildList()[i].GetComponent<DailyQuestCard>().HideControl();
      }

      switch(category) {
        case TAB_USUAL_QUESTS: premiumId = 1664; break;
        case TAB_ALLIANCE_QUESTS: premiumId = 1665; break;
        case TAB_VIP_QUESTS: premiumId = 1666; break;
      }

      // The refresh card is added to the same grid after the quest cards, and Reposition lays
      // everything out once.
      _refreshCard = Controls.get<DailyQuestsRefreshCard>(_grid.gameObject).SetCard(category);
      _refreshCard.setParentControl(this);
      _refreshCard.ShowControl();
      _grid.Reposition();

      // The scroll position is reset only when ResizeScrollView reported a changed offset.
      if (needResetScroll == true) {
        goScrollView.GetComponent<UIScrollView>().ResetPosition();
      }
    }

    /// <summary>
    /// Counts cover unstarted quests (FinishTime below 1) from the whole list, not just the current
    /// tab; the clan and VIP counts are forced to 0 without a clan or an active VIP, which also
    /// hides their icons.
    /// </summary>
    private void UpdateCounters(List<UserDailyQuest> dailyQuests) {
      // Счетчик частных квестов
      privateQuestCount = dailyQuests.Where(x => (GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 1) && (x.FinishTime < 1)).ToList().Count;

      // Счетчик общих квестов
      if (GameState.selfClanId > 0) {
        clanQuestCount = dailyQuests.Where(x => (GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 2) && (x.FinishTime < 1)).ToList().Count;
      } else {
        clanQuestCount = 0;
      }

      // Счетчик VIP квестов
      if (GameState.selfUser.getCurrentVip().isVipActive(GameState.selfUser.getVipInfo().ExpireDate)) {
        vipQuestCount  = dailyQuests.Where(x => (GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 3) && (x.FinishTime < 1)).ToList().Count;
      } else {
        vipQuestCount  = 0;
      }

      if ( privateQuestCount > 0 ) {
        goPrivateQuestCountIcon.SetActive(true);
      } else {
        goPrivateQuestCountIcon.SetActive(false);
      }

      if ( clanQuestCount > 0 ) {
        goClanQuestCountIcon.SetActive(true);
      } else {
        goClanQuestCountIcon.SetActive(false);
      }

      if ( vipQuestCount > 0 ) {
        goVIPQuestCountIcon.SetActive(true);
      } else {
        goVIPQuestCountIcon.SetActive(false);
      }
    }

    /// <summary>
    /// Обновляем время до автостарта квеста.
    /// </summary>
    public void UpdateTopProgress(int category) {
      // The entry holds an absolute server time: a missing or non-positive value means no timer,
      // and an expired entry is set to -1 so later calls take the first branch.
      long finishTime = (UserDailyQuestHelper.dailyQuestAutoStartTimeDict.ContainsKey(category) == true) ? UserDailyQuestHelper.dailyQuestAutoStartTimeDict[category] : -1;
      if(finishTime <= 0) {
        goProgressBG.SetActive(false);
        return;
      } else if (GameState.currentServerTime >= finishTime) {
        UserDailyQuestHelper.dailyQuestAutoStartTimeDict[category] = -1;
        goProgressBG.SetActive(false);
        return;
      }

      goProgressBG.SetActive(true);

      // The bar always spans 60 seconds: with 20 seconds left, passed is 60 - 20 = 40 and the
      // label counts down from 20.
      float full = 60f;
      float passed = full - (finishTime - ((long) GameState.currentServerTime));

      goProgressBG.GetComponent<KHAWUIProgress>().full = 60;
      goProgressBG.GetComponent<KHAWUIProgress>().passed = passed;

      goTimeLabel.GetComponent<KHAWUICountDown>().time = goProgressBG.GetComponent<KHAWUIProgress>().full - goProgressBG.GetComponent<KHAWUIProgress>().passed;
      goTimeLabel.GetComponent<KHAWUICountDown>().start();

      goProgressBG.GetComponent<KHAWUIProgress>().start();
      goProgressBG.GetComponent<KHAWUIProgress>().turnOffonFinish = true;
    }

    private void OpenAllianceWindow() {
      Controls.get<AllianceCreateControl>(null).ShowControl();
      HideControl();
    }

    /// <summary>
    /// Example: with the bar shown the offset is 85 + 125 = 210, and a previous offset of 85 makes
    /// the result true.
    /// </summary>
    private bool ResizeScrollView() {
      int offset = TABS_SCROLL_OFFSET;
      if(goProgressBG.activeSelf == true) {
        offset += PROGRESS_SCROLL_OFFSET;
      }

      goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(offset);

      bool changed = (offset == lastOffset) ? false : true;
      lastOffset = offset;
      return changed;
    }

    private string getHaveLabelText(ManagedLabel mLabel) {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserPremiumItems);
      premiumItemCount = _premiumItem.GetItemsCount();
      return string.Format(Localization.Get("YOU_HAVE"), premiumItemCount);
    }
    private string getCostLabelText(ManagedLabel mLabel) {
      // The price turns red only when it is positive and above the user's money; in every other
      // case it is white.
      if ((_premiumItem.CrystalPrice > 0)) {
        if (_premiumItem.CrystalPrice > getUser().Money) {
          mLabel.lbl.color = COLOR_RED;
        } else {
          mLabel.lbl.color = Color.white;
        }
      } else {
        mLabel.lbl.color = Color.white;
      }
      return _premiumItem.CrystalPrice.ToString();
    }

    private string getPrivateQuestCountLabelText(ManagedLabel mLabel) {
      return privateQuestCount.ToString();
    }

    private string getClanQuestCountLabelText(ManagedLabel mLabel) {
      return clanQuestCount.ToString();
    }

    private string getVIPQuestCountLabelText(ManagedLabel mLabel) {
      return vipQuestCount.ToString();
    }

    private bool updateButtonClick(GameObject go) {
      // Действие которое будет выполняться при нажатии на кнопку обновления

      return Action_WRAPPER_DAILY_QUEST_DROP_COOLDOWN.create(_currentTab);
    }

    private bool buyButtonClick(GameObject go) {
      // Ids below 1 stop the purchase. With enough money the buy action runs; otherwise a notice
      // offers the bank, and the handler still returns true.
      if (_premiumItem.Id < 1) {
        return false;
      }
      if (_premiumItem.CrystalPrice <= getUser().Money) {
        return Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(_premiumItem.Id, CityId, false);
      } else {
        Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<dalbelix.ui.bank.BankControl>(null).SetParentControl(this)).ShowControl();
      }
      return true;
    }
  }
}
