/*
 * Renders one daily quest as a card in one of two modes: a finished card that shows only its
 * rewards, or a processing card that shows the quest description, a rarity frame and, depending on
 * timing, a running progress bar with countdown, a start button or a blocked start button. Both
 * setup methods first hide the mode-specific objects through resetCard, record the mode in
 * _cardType, and then rebuild the award list in the grid that mode selects. The parent control has
 * to be set before either setup method, because award items read the parent's UIPanel depth.
 * Button handlers send award, start and acceleration requests for the stored quest.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.popups;
using UnityEngine;
using Object = UnityEngine.Object;

namespace dalbelix.ui.daily_quests
{
  /// <summary>
  /// Ежедневные задания: карточка одного квеста.
  /// </summary>
  public class DailyQuestCard : Control
  {
    #region Inspector

    [SerializeField] private ManagedLabel  lblQuestNameLabel;
    [SerializeField] private GameObject    goFinishCard;
    [SerializeField] private GameObject    goFinishedGrid;
    [SerializeField] private GameObject    goCard;
    [SerializeField] private GameObject    goAcceleratePanel;
    [SerializeField] private GameObject    goTimeToFinishLabel;
    [SerializeField] private GameObject    goProgressBarPanel;
    [SerializeField] private GameObject    goCommon;
    [SerializeField] private GameObject    goUncommon;
    [SerializeField] private GameObject    goRare;
    [SerializeField] private GameObject    goLegendary;
    [SerializeField] private GameObject    goHeroic;
    [SerializeField] private GameObject    goTimeLabel;
    [SerializeField] private GameObject    goStartButton;
    [SerializeField] private GameObject    goStartBlockedButton;
    [SerializeField] private GameObject    goProcesingGrid;
    #endregion

    /// <summary>
    /// Values stored in _cardType; fillAwards uses them to pick the finished or processing award
    /// grid and also passes them on to each award item.
    /// </summary>
    public const int CARD_TYPE_FINISHED   = 1;
    public const int CARD_TYPE_PROCESSING = 2;

    // Данные
    private UserDailyQuest             _quest;
    private int                        _category;
    private UserDailyQuestAward        _secondAward;
    private UserDailyQuestAward        _thirdAward;
    private int                        _cardType;
    /// <summary>
    /// Reassigned by clearGrid and fillAwards, so it holds whichever grid was touched last rather
    /// than one fixed grid.
    /// </summary>
    private UIGrid                     _grid;
    private Control                    _parentControl;

    public override ControlType getType() {
      return ControlType.SliderCard;
    }

    /// <summary>
    /// Показ карточки завершённого квеста.
    /// </summary>
    /// <param name="quest">Завершённый квест.</param>
    public DailyQuestCard SetFinishCard(UserDailyQuest quest) {
      _quest = quest;
      // resetCard turns the main card back on, so the finished view has to be switched on after
      // it, and _cardType must be set before fillAwards reads it.
      resetCard();
      goFinishCard.SetActive(true);
      goCard.SetActive(false);
      _cardType = CARD_TYPE_FINISHED;
      fillAwards();
      return this;
    }

    public DailyQuestCard SetParentControl(Control parent) {
      _parentControl = parent;
      return this;
    }

    /// <summary>
    /// Показ карточки в обычном режиме.
    /// </summary>
    /// <param name="quest">Показываемый квест.</param>
    public DailyQuestCard SetCard(UserDailyQuest quest, int category, bool hasProgress) {
      _quest   = quest;
      _category = category;
      resetCard();
      _cardType = CARD_TYPE_PROCESSING;

      lblQuestNameLabel.setServerString(GameStateStatic.dailyQuestsDict[_quest.DquestId].Description);

      // Three states: a finish time still in the future means the quest is running; otherwise
      // hasProgress, which the caller sets once this or an earlier quest in its list has a nonzero
      // finish time, gives a blocked start button; otherwise the quest can be started.
      if (_quest.FinishTime > GameState.currentServerTime) {
        goProgressBarPanel.SetActive(true);
        goAcceleratePanel.SetActive(true);

        // Example: StartTime 1000, FinishTime 1600 and server time 1250 give full 600 and passed
        // 250 (truncated to whole seconds), so the bar starts at 250 of 600 and the countdown at
        // 350.
        float full = _quest.FinishTime - _quest.StartTime;
        float passed = (int)(GameState.currentServerTime - _quest.StartTime);

        goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
        goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;

        goTimeToFinishLabel.GetComponent<KHAWUICountDown>().time = (full - passed);
        goTimeToFinishLabel.GetComponent<KHAWUICountDown>().start();
        // The countdown is handed the parent control to update when it finishes, but only when a
        // parent has been set.
        if(_parentControl != null) goTimeToFinishLabel.GetComponent<KHAWUICountDown>().setUpdateControlOnFinish(_parentControl);

        goProgressBarPanel.GetComponent<KHAWUIProgress>().start();

        goTimeLabel.SetActive(false);
      } else if (hasProgress) {
        goTimeLabel.SetActive(true);
        goStartBlockedButton.SetActive(true);
      } else {
        goTimeLabel.SetActive(true);
        goStartButton.SetActive(true);
      }
      
      // Runs after the branch so the rarity frame and awards are filled in every state.
      fillCard();
      SetControlChanged();

      return this;
    }

    /// <summary>
    /// Hides every rarity frame, both start buttons and the timer panels and shows the main card,
    /// so a reused card keeps nothing from its previous quest; goTimeLabel is left alone here
    /// because each branch of SetCard sets it.
    /// </summary>
    private void resetCard() {
      goFinishCard.SetActive(false);
      goCard.SetActive(true);

      goCommon.SetActive(false);
      goUncommon.SetActive(false);
      goRare.SetActive(false);
      goLegendary.SetActive(false);
      goHeroic.SetActive(false);
      
      goStartButton.SetActive(false);      
      goStartBlockedButton.SetActive(false);
      goAcceleratePanel.SetActive(false);
      goProgressBarPanel.SetActive(false);
    }

    /// <summary>
    /// Заполнение карточки.
    /// </summary>
    private void fillCard() {
      // FType picks one of five frames in groups of three: 1, 6 and 11 show common, 2, 7 and 12
      // uncommon, and so on up to 5, 10 and 15 for heroic, which matches (FType - 1) mod 5. Any
      // other value leaves all frames hidden, as resetCard left them.
      switch (GameStateStatic.dailyQuestsDict[_quest.DquestId].FType) {
        case 1:
        case 6:
        case 11: {
          goCommon.SetActive(true);
          break;
        }
        case 2:
        case 7:
        case 12: {
          goUncommon.SetActive(true);
          break;
        }
        case 3:
        case 8:
        case 13: {
          goRare.SetActive(true);
          break;
        }
        case 4:
        case 9:
        case 14: {
          goLegendary.SetActive(true);
          break;
        }
        case 5:
        case 10:
        case 15: {
          goHeroic.SetActive(true);
          break;
        }
      }

      fillAwards();
    }

    /// <summary>
    /// hideInactive is off during the walk so GetChildList also returns hidden children and every
    /// child control gets removed; it is turned back on before the grid is cleared.
    /// </summary>
    private void clearGrid(GameObject go) {
      _grid = go.GetComponent<UIGrid>();
      _grid.hideInactive = false;
      var childArray = _grid.GetChildList();
      foreach(Transform child in childArray) {
        Control control = child.GetComponent<Control>();
        if (control != null) {
          control.RemoveControl();
        }
      }
      _grid.hideInactive = true;
      _grid.clear();
    }

    /// <summary>
    /// Заполнение наград.
    /// </summary>
    private void fillAwards() {
      // Both grids are emptied whatever the mode, so a reused card switched between finished and
      // processing keeps no stale items in the other grid.
      clearGrid(goFinishedGrid);
      clearGrid(goProcesingGrid);

      var awards = new List<UserDailyQuestAward>();
      // Hero experience always comes first, followed by the quest's own awards in the order
      // GetAwards returns them.
      awards.Add(new UserDailyQuestAward("exp", _quest.HeroExp));
      awards.AddRange(_quest.GetAwards());

      _grid = (_cardType == CARD_TYPE_FINISHED) ? goFinishedGrid.GetComponent<UIGrid>() : goProcesingGrid.GetComponent<UIGrid>();
      foreach (var award in awards) {
        Controls.get<DailyQuestAwardItemCard>(_grid.gameObject)
          .SetAwardItem(award, _cardType, _parentControl.GetComponent<UIPanel>().depth).ShowControl();
      }
      _grid.Reposition();
    }

    private string getTimeLabelText(ManagedLabel mLabel) {
      return _quest.Duration.ToString();
    }

    private bool takeRewardButtonClick(GameObject go) {
      return Action_WRAPPER_GET_DAILY_QUEST_AWARD.create(_quest.Id);
    }

    private bool startButtonClick(GameObject go) {
      // Dropping this category's auto-start time makes DailyQuestsControl.UpdateTopProgress treat
      // the category as having no timer and hide its progress bar.
      if(UserDailyQuestHelper.dailyQuestAutoStartTimeDict.ContainsKey(_category) == true) {
        UserDailyQuestHelper.dailyQuestAutoStartTimeDict.Remove(_category);
      }

      WrapperHelper.wrapperRequest(713, _quest.Id.ToString());
      return true;
    }

    private bool accelerateButtonClick(GameObject go) {
      // Ids below 1 are rejected without opening the acceleration control.
      if (_quest.Id < 1) {
        return false;
      }
      Controls.get<AccelerationControl>(null).SetParentControl(this).SetQueue(9, _quest.Id).ShowControl();
      return true;
    }
  }
}
