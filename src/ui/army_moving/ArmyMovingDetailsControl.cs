/*
 * Builds a details panel for a moving army or for a trade carriage, whichever was last passed to
 * SetArmy or SetCarriage before ShowControl runs. For an army, ShowControl gathers the armies
 * linked to it through the initiator id. It subscribes to their troops, cities and research,
 * requests their owners' bonuses, and fills the table with grid, buff, bonus and member cards. For
 * a carriage it shows the carriage card and one trade card. UpdateControl hides the panel once the
 * shown object leaves the game state or its move finish time has passed. HideControl removes the
 * top card and every table card kept in the cards list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;
using dalbelix.ui.reports;

namespace dalbelix.ui.army_moving
{
  /// <summary>
  /// Army moving details control.
  /// </summary>
  public class ArmyMovingDetailsControl : Control
  {
    #region UI Ellements
    
    [SerializeField]
    UISprite spriteControlCloseButton;
    [SerializeField]
    GameObject goScrollView;
    [SerializeField]
    GameObject goTable;
    [SerializeField]
    GameObject goScrollBar;
    [SerializeField]
    GameObject goMovingCard;
    /// <summary>
    /// Offset passed to ResizeScrollViewOnMobiles when the panel is shown.
    /// </summary>
    const int SCROLL_TOP_OFFSET = 380;

    private Army _army;
    private TradeCarriage _carriage;
    private Control _card;
    private bool _reinforcement;
    
    private int intelligenceLevel;
    private Control parentControl;
    /// <summary>
    /// The shown army comes first, followed by its linked armies; the bonus code relies on index 0
    /// being the shown army.
    /// </summary>
    private List<Army> _allArmies = new List<Army>();
    #endregion UI Elements
    /// <summary>
    /// Table cards created by ShowControl, kept so ClearCards can hide and remove them together.
    /// </summary>
    List<Control> cards = new List<Control>();
    public override ControlType getType()
    {
      return ControlType.Interface;
    }

    /// <summary>
    /// Records the viewer's own city intelligence level at this moment, which later decides whether
    /// enemy bonuses are shown. Replaces the carriage with its default, so ShowControl's Id checks
    /// pick the army branch only if this army has a positive Id.
    /// </summary>
    public ArmyMovingDetailsControl SetArmy(Army army, bool reinforcement = false){
      intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
      _carriage = Defaults.TradeCarriage;
      _army = army;
      _reinforcement = reinforcement;
      return this;
    }
    /// <summary>
    /// Replaces the army with its default and clears the reinforcement flag, so ShowControl takes
    /// the carriage branch when this carriage has a positive Id.
    /// </summary>
    public ArmyMovingDetailsControl SetCarriage(TradeCarriage carriage){
      _army = Defaults.Army;
      _carriage = carriage;
      _reinforcement = false;
      return this;
    }

    public override void ShowControl()
    {
      _allArmies.Clear();
      // These four subscriptions are made on every show; the per-object subscription below depends
      // on which object has a positive Id.
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch);
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ArmyTroop);
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus);
      if (_army.Id > 0)
      {
        DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, _army.Id);
      }else if(_carriage.Id > 0)
      {
        DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeCarriage, _carriage.Id);
      }
      base.ShowControl();
      // The scroll view panel gets the same depth as this control's panel before it is registered
      // with ControlManager.
      goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
      MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);

      if (_army.Id > 0)
      {
        // An army with no active mission whose sent mission was defence gets the reinforcement
        // card. Otherwise the card depends on whether the viewer owns the army.
        if (_army.MissionType < 1 && _army.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        {
          _card = Controls.get<ArmyMovingReinforcementTroopsCard>(goMovingCard)
                              .SetArmy(_army,true);
        }else if (_army.UserId == GameState.selfUserId)
        {
          _card = Controls.get<ArmyMovingMyTroopsCard>(goMovingCard)
                              .SetParentControl(this)
                              .SetArmy(_army,true);
        }else
        {
          _card = Controls.get<ArmyMovingOtherTroopsCard>(goMovingCard)
                              .SetArmy(_army,true);
        }
        
        _card.ShowControl();
        _allArmies.Add(_army);

        List<Army> selfArmies;
        // If the army joined another one, this collects the initiator army and its other joiners,
        // excluding this army. Otherwise it collects armies that joined this one. Concealed armies
        // are removed only when the shown army belongs to someone else.
        if (_army.InitiatorArmyId > 0)
        {
          selfArmies = GameState.armysList
                               .Where(x => (x.Id==_army.InitiatorArmyId || x.InitiatorArmyId == _army.InitiatorArmyId) && !(x.Id == _army.Id)).ToList();
          if (_army.UserId != GameState.selfUserId)
          {
            selfArmies = selfArmies.Where(x => !x.isArmyUnderConcealment()).ToList();
          }
        }else
        {
          selfArmies = GameState.armysList
                               .Where(x => x.InitiatorArmyId == _army.Id).ToList();
          if (_army.UserId != GameState.selfUserId)
          {
            selfArmies = selfArmies.Where(x => !x.isArmyUnderConcealment()).ToList();
          }
        }
        if (selfArmies.Count > 0)
        {
          _allArmies.AddRange(selfArmies);
        }

        bool thisOwnerIsSameUser = false;
        List<int> UserIds = new List<int>();
        foreach(var a in _allArmies)
        {
          UserIds.Add(a.UserId);
          // Each army adds foreign-data subscriptions for its troops, its owner's cities and its
          // home city's research.
          subscribeToForeignData("army_troop","army_id",a.Id.ToString());
          subscribeToForeignData("city","user_id",a.UserId.ToString());
          subscribeToForeignData("city_research","city_id",a.HomeCityId.ToString());
          if (a.UserId == GameState.selfUserId)
          {
            thisOwnerIsSameUser = true;
          }
        }
        if (UserIds.Count > 0)
        {
          // One bonus request covers all owners; the id array may repeat a user who owns several
          // of the armies.
          MyConn.GetData(DALBELIXDataSources.UserBonus, UserIds.ToArray());
        }

        if (_army.MissionType > 0)
        {
          bool firstNotUnderConcealment = false;
          // firstNotUnderConcealment is true only for a defence mission.
          if (_army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
          {
            firstNotUnderConcealment = true;
          }
          var allArmyGrid = Controls.get<ArmyMovingAllArmyGridCard>(goTable)
                               .SetParentControl(this)
                               .SetArmies(_allArmies,thisOwnerIsSameUser,firstNotUnderConcealment);
          allArmyGrid.ShowControl();
          cards.Add(allArmyGrid);

          bool showBonus = false;
          int productionIncrease = 0;
          var allEffectBonuses = new List<List<UserBonus>>();

          //this is bonuses
          if (intelligenceLevel > 22 || thisOwnerIsSameUser)
          {
            showBonus = true;

            // Monster attacks are skipped, checked on both mission fields of the shown army only.
            if (_allArmies[0].MissionType != ArmyHelper.MISSION_TYPE_ATTACK_MONSTER && _allArmies[0].SendMissionType != ArmyHelper.MISSION_TYPE_ATTACK_MONSTER)
            {
              foreach (var a in _allArmies)
              {
                var BonusList = new List<UserBonus>();
                // Only bonuses of this army's owner are kept, whose Made time is before the
                // current server time and whose premium item shows in category 19.
                var userBonusList = GameState.userBonusList.Where(x => x.UserId == a.UserId
                                                                       && GameState.currentServerTime > x.Made
                                                                       && GameStateStatic.premiumItemsDict[x.PremiumItemId].IsShowInCategory(19)
                                            ).ToList();

                // Mission types outside these cases leave BonusList empty. It is still appended,
                // so allEffectBonuses keeps one entry per army in _allArmies order.
                switch (a.MissionType)
                {
                  case 1://attack
                  case 2://raid
                  case 5://conquest
                  case 8://quest
                  case 11://dominance
                    foreach (var b in userBonusList)
                    {
                      if (Bonus.attackBonuses.Contains(b.BonusType))
                      {
                        BonusList.Add(b);
                      }
                    }
                    break;
                  case 3://return
                  case 4://transfer
                  case 9://expedition
                    foreach (var b in userBonusList)
                    {
                      if (Bonus.defenceBonuses.Contains(b.BonusType))
                      {
                        BonusList.Add(b);
                      }
                    }
                    break;
                  case 6://battle
                    foreach (var b in userBonusList)
                    {
                      // In a battle, types 130 and 253 always count. A battle that has not started
                      // moving takes defence bonuses. A moving one takes defence bonuses when
                      // heading to the viewer's own city and attack bonuses otherwise.
                      if (b.BonusType == 130 || b.BonusType==253)
                      {
                        BonusList.Add(b);
                      }else if (a.MoveStart < 1 && Bonus.defenceBonuses.Contains(b.BonusType))
                      {
                        BonusList.Add(b);
                      }else if (a.MoveStart > 0 && a.MoveFinish > 0)
                      {
                        /*
                         * Battle is traveling
                         * Return or transfer traveling or finish
                         * */
                        if (a.DestCityId > 0 && getCityById(a.DestCityId).UserId == GameState.selfUserId)
                        {
                          /*
                           * Return or transfer traveling
                           * */
                          if (Bonus.defenceBonuses.Contains(b.BonusType))
                          {
                            BonusList.Add(b);
                          }
                        }else if (Bonus.attackBonuses.Contains(b.BonusType))
                        {
                          BonusList.Add(b);
                        }
                      }
                    }
                    break;
                }
                allEffectBonuses.Add(BonusList);
                // productionIncrease counts bonuses and does not sum their amounts. Two armies
                // with 3 and 2 matching bonuses give 5, the number passed to the buffs title card.
                productionIncrease += BonusList.Count;
              }
            }
          }
          //this is Bonus title
          var titleMission = Controls.get<ReportScoutingTitleCard>(goTable)
                                    .SetCard(Localization.Get("BUFFS"), productionIncrease,true,showBonus)
                                    .SetArmyMovingCard(_allArmies);
          titleMission.ShowControl();
          cards.Add(titleMission);

          //this is Bonus card
          if (intelligenceLevel > 22 
              || thisOwnerIsSameUser)
          {
            // Amounts of the same bonus type are summed across all armies. For example, type 10 at
            // 5 on one army and 3 on another merges to 8.
            var UserBonusesMerged = new Dictionary<int, float>();
            foreach (var a in allEffectBonuses)
            {
              foreach (var b in a)
              {
                if (UserBonusesMerged.ContainsKey(b.BonusType))
                {
                  UserBonusesMerged[b.BonusType] += b.BonusAmount;
                }else
                {
                  UserBonusesMerged.Add(b.BonusType, b.BonusAmount);
                }
              }
            }
            // The detail card is added only when at least one bonus survived the filters.
            if (UserBonusesMerged.Count > 0)
            {
              var source = Controls.get<ReportDetailCard>(goTable)
                                       .SetUserBonuses(UserBonusesMerged);
              source.ShowControl();
              cards.Add(source);
            }
          }

          //if this is a battle
          if (_allArmies.Count > 1)
          {
            var uiData = Controls.get<ReportScoutingTitleCard>(goTable)
                                .SetCard(Localization.Get("ATTACK_MEMBERS"), 0, false, false);
            uiData.ShowControl();
            cards.Add(uiData);
            
            foreach (var a in _allArmies)
            {
              var allArmyDetailsGrid = Controls.get<ArmyMovingArmiesGridCard>(goTable)
                                              .SetParentControl(this)
                                              .SetArmy(a,thisOwnerIsSameUser);
              allArmyDetailsGrid.ShowControl();
              cards.Add(allArmyDetailsGrid);
            }
          }
        }
        else
        {
          // An army with no positive mission type shows the reinforcement grid, passing the flag
          // given to SetArmy.
          var reinforcementGrid = Controls.get<ArmyMovingReinforcementCard>(goTable)
                               .SetParentControl(this)
                               .SetArmy(_army, _reinforcement);
          reinforcementGrid.ShowControl();
          cards.Add(reinforcementGrid);
        }
        
      }else if (_carriage.Id>0)
      {
        /*
         * return, transfer, sell
         */
        _card = Controls.get<ArmyMovingMyTroopsCard>(goMovingCard)
                            .SetParentControl(this)
                            .SetCarriage(_carriage,true);
        _card.ShowControl();
        
        var titleTrade = Controls.get<ArmyMovingTradeCard>(goTable).SetCarriage(_carriage);
        titleTrade.ShowControl();
        cards.Add(titleTrade);
      }

      // The table is repositioned and the scroll reset only after every card exists, so the layout
      // covers them all.
      goTable.GetComponent<UITable>().Reposition();
      goScrollView.GetComponent<UIScrollView>().ResetPosition();
      UpdateControl();
    }

    /// <summary>
    /// Runs the base update first, then decides whether the panel should close.
    /// </summary>
    public override void UpdateControl()
    {
      // The layout is refreshed below on every update, including one that has just hidden the
      // panel.
      base.UpdateControl();
      
      //when moving and cancelledd, or in moving move finish
      if ((_army.Id > 0 && !GameState.armysList.Any(x => x.Id == _army.Id))
          || (_army.StationedCityId < 1 
              && _army.MoveFinish > 0
              && _army.MoveFinish <= GameState.currentServerTime))
      {
        // The army was removed from the game state, or it is not stationed and its move finish
        // time has passed.
        HideControl();
      }else if ((_carriage.Id > 0 && !GameState.tradeCarriagesList.Any(x => x.Id == _carriage.Id))
                ||(_carriage.MoveFinish > 0 
                   && _carriage.MoveFinish <= GameState.currentServerTime))
      {
        // The carriage was removed from the game state or has reached its move finish time.
        HideControl();
      }
      goTable.GetComponent<UITable>().Reposition();
    }

    public override void HideControl()
    {
      // Clears the linked armies so the next ShowControl starts from an empty list.
      _allArmies.Clear();
      // The top card is hidden and removed separately, because it lives outside the table and is
      // not in the cards list.
      _card.HideControl();
      _card.RemoveControl();
      ClearCards();
      base.HideControl();
    }

    void ClearCards()
    {
      // Each table card is hidden before removal, then the list is emptied so a later show starts
      // fresh.
      foreach (var a in cards)
      {
        a.HideControl();
        a.RemoveControl();
      }
      cards.Clear();
    }

    public ArmyMovingDetailsControl SetParentControl(Control control)
    {
      // Stores the control and returns this, so the call can be chained like the other setters.
      parentControl = control;
      return this;
    }
  }
}
