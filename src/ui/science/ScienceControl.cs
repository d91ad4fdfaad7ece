/*
 * Drives a tabbed research screen. On first show it groups every science in the static catalogue
 * by tab, then by university level, then by row position, and each tab fill turns one tab's groups
 * into rows of ScienceLevelCard controls. Toggling a card stores the selected science and the
 * level to research next, then opens or refreshes the ScienceInfoWindow on the first registered
 * child control. The user's researched sciences are reloaded into userSciences on show, on update
 * and in GetUserScience; lookups go from type to an index in the city science list, then to a
 * catalogue entry. The private label-text and click methods read the selection, the city stores
 * and the head of the science queue to produce texts, colors, and start, finish or acceleration
 * actions.
 */
using synelix.subscription;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.communication.action;
using dalbelix.data;
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.data.model;
using dalbelix.components.impl;
using dalbelix.quest;
using dalbelix.ui.acceleration;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.science
{
    /// <summary>
    /// Tab screen whose grids hold science level rows. The selection state below is shared between
    /// the toggle handler, the label getters and the click handlers.
    /// </summary>
    public class ScienceControl: TabsInterfaceWithUIGridContent
    {
        [SerializeField] private ManagedLabel lblProgressScienceNameLabel;
        [SerializeField] private UISprite spriteControlCloseButton;
        [SerializeField] private GameObject goScrollView1;
        [SerializeField] private GameObject goScrollView2;
        [SerializeField] private GameObject goScrollView3;
        [SerializeField] private GameObject goScrollView4;
        [SerializeField] private GameObject goDivider;
        [SerializeField] private GameObject goTitleDivider;
        [SerializeField] private GameObject goResearchPanel;
        [SerializeField] private GameObject goBlockedPanel;
        [SerializeField] private GameObject goGridRestrictions;
        [SerializeField] private GameObject goProcessPanel;
        [SerializeField] private GameObject goProgressBarPanel;
        [SerializeField] private GameObject goProgressTimeLabel;
        [SerializeField] private GameObject goAccelerationButton;
        [SerializeField] private GameObject goFinishButton;
        [SerializeField] private GameObject goScienceResearchedPanel;
        [SerializeField] private GameObject goEmptyPanel;
        
        /// <summary>
        /// Top offset passed to ResizeScrollViewOnMobiles for each of the four tab scroll views.
        /// </summary>
        private const int SCROLL_TOP_OFFSET = 100;
        /// <summary>
        /// Nested as GroupType, then UniversityLevel, then position y, then the sciences in that
        /// row. Stays null until the first ShowControl builds it, and FillGridWithData reorders it
        /// in place.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, List<Science>>>> sciences;
        /// <summary>
        /// Science of the last toggled card. The getters treat an Id below 1 as no selection and
        /// return null.
        /// </summary>
        private Science _selectedCard = Defaults.Science;
        /// <summary>
        /// Level whose costs and time are shown and started. It is the card's next level once the
        /// card's own level is researched, otherwise the card itself.
        /// </summary>
        private Science _scienceNextLevel = Defaults.Science;
        /// <summary>
        /// Head of the city science queue, cached by the title and description getters. The
        /// acceleration and finish clicks use its Id.
        /// </summary>
        private CityQueueScience _processScience = Defaults.CityQueueScience;
        private int _currentTab;
        private UIGrid _currentGrid;
        /// <summary>
        /// Color for cost labels whose cost exceeds what the city or user holds.
        /// </summary>
        private Color32 COLOR_RED = new Color32(255, 0, 10, 255);
        
        private List<Control> restrictionCards = new List<Control>();
        /// <summary>
        /// Maps a science FType to an index in GameState.citySciencesList. Every reload replaces
        /// the whole map, so stale types never survive.
        /// </summary>
        private Dictionary<int, int> userSciences = new Dictionary<int, int>();
        
        private bool _run;
        private long _researchTime;
        /// <summary>
        /// Science id requested through SetScience. Above 0 it picks the tab on show and
        /// pre-selects cards during fills. It is reset to 0 once the detail window opens.
        /// </summary>
        private int _unitId;
        /// <summary>
        /// True from the end of ShowControl until HideControl. Card toggles only open details while
        /// it is set.
        /// </summary>
        private bool _isInterfaceOpened = false;
        /// <summary>
        /// True while the detail window opened by a toggle is showing. It decides between opening
        /// the window and refreshing it.
        /// </summary>
        private bool _isInterfaceDetailOpened = false;

        private Control parentControl;

        public ScienceControl()
        {
            // Only ScienceCard toggles are handled. Other controls fall through without changing
            // the selection.
            OnToggleControl = (control) =>
            {
                if (control is ScienceCard)
                {
                    ScienceCard Card = control as ScienceCard;
                    if (Card != null)
                    {
                        _selectedCard = Card.getScience();
                        // Example: the card is level 3 and the user's record of that type is level
                        // 3 or more, so the next level is shown; if the record is level 2, the
                        // card itself is the level to research.
                        _scienceNextLevel = IsScienceResearched(_selectedCard.FType, _selectedCard.Level) ? _selectedCard.NextLevel() : _selectedCard;
                        
                        if (_isInterfaceOpened)
                        {
                            if (!_isInterfaceDetailOpened)
                            {
                                // -1 tells the info window that the user holds no science of this
                                // type.
                                int userScienceId = -1;
                                if (userSciences.ContainsKey(_selectedCard.FType))
                                {
                                    userScienceId = userSciences[_selectedCard.FType];
                                }
                                
                                // Registered control 0 is expected to carry a ScienceInfoWindow
                                // component.
                                getRegisteredControls()[0].GetComponent<ScienceInfoWindow>().SetParentControl(this)
                                    .SetScience(_selectedCard, userScienceId).ShowControl();

                                _isInterfaceDetailOpened = true;
                                
                                // Clears the requested id so later grid fills stop pre-selecting
                                // that science.
                                _unitId = 0;
                            }
                            else
                            {
                                getRegisteredControls()[0].GetComponent<ScienceInfoWindow>().UpdateControl();
                            }
                            
                        }
                        
                        Debug.Log($"{getName()} ScienceCard selected at {control.gameObject.name}");
                    }
                }
            };
        }
        
        public override ControlType getType()
        {
            return ControlType.Interface;
        }
        
        /// <summary>
        /// Fluent setter. Call it before ShowControl so the tab switch and the detail opening there
        /// can use the id.
        /// </summary>
        public ScienceControl SetScience(int scienceId)
        {
            _unitId = scienceId;
            
            return this;
        }

        /// <summary>
        /// Scrolls the scroll view that holds the current grid to the card's game object, looked up
        /// by name, after a delay. It needs _currentGrid to be set by a fill or by SelectCardInGrid
        /// first.
        /// </summary>
        public void SetSelectedCard(ScienceLevelCard selectedCard)
        {
            QuestHelper.scrollSliderToElementDelayed(getName(), _currentGrid.transform.parent.gameObject.name,
                selectedCard.gameObject.name);
        }

        /// <summary>
        /// Builds one card per row of the tab's sciences. A tab with no catalogue entries leaves
        /// the grid untouched and shows no scroll view.
        /// </summary>
        protected override void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
            _currentTab = tabId;
            _currentGrid = grid;
 
            if (sciences.ContainsKey(_currentTab))
            {
                // Rebuilding the map from the sorted pairs puts university levels in ascending
                // order, because the loop below relies on the dictionary enumerating in insertion
                // order.
                sciences[_currentTab] = sciences[_currentTab].OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key,
                    pair => pair.Value);
                
                // The keys are copied so the loop can replace entries without enumerating the
                // collection it changes.
                List<int> keys = new List<int>(sciences[_currentTab].Keys);
                foreach (int key in keys)
                {
                    // A level with a single row is already in order and is skipped.
                    if (sciences[_currentTab][key].Keys.Count > 1)
                    {
                        sciences[_currentTab][key] = sciences[_currentTab][key].OrderBy(pair => pair.Key)
                            .ToDictionary(pair => pair.Key, pair => pair.Value);
                    }
                }
            
                // Increments the inherited tabGroups counter, so all cards of this fill share a
                // group number that no earlier fill used.
                int terminalIndex = ++tabGroups;
                // UIToggle.current is saved here and restored after the loop, so creating cards
                // leaves the toggle being processed as it was.
                UIToggle lastActive = UIToggle.current;
                
                // i counts cards across the whole tab; j counts rows within one university level
                // and restarts at 1.
                int i = 0;
                foreach (KeyValuePair<int, Dictionary<int, List<Science>>> pairs in sciences[_currentTab])
                {
                    bool isFirst = true;
                    bool lastInRow = false;
                    int j = 1;
                    foreach (KeyValuePair<int, List<Science>> pair in sciences[_currentTab][pairs.Key])
                    {
                        // Before the tutorial ends only three cards appear. The break leaves only
                        // the inner loop, but i stays at 3 or more, so every later level breaks on
                        // its first row.
                        if (i >= 3 && !QuestHelper.isTutorialFinished())
                        {
                            break;
                        }
                
                        // Example: a level with 3 rows reaches j == 3 on its third row, which is
                        // flagged as last.
                        if (sciences[_currentTab][pairs.Key].Count == j)
                        {
                            lastInRow = true;
                        }
                        // Each card gets only the level-1 entries of its row.
                        List<Science> firstLevels = pair.Value.Where(x => x.Level == 1).ToList();
                        ScienceLevelCard card = Controls.get<ScienceLevelCard>(_currentGrid.gameObject).SetParentControl(this);
                        if (_unitId > 0)
                        {
                            card.SelectScience(_unitId);
                        }
                        else
                        {
                            card.SelectScience(0);
                        }
                        // Passes the university level, the row's first levels, the first-row and
                        // last-row flags, the shared group number, and whether this is the tab's
                        // very first card.
                        card.SetLevel(pairs.Key, firstLevels, isFirst, lastInRow, terminalIndex, i == 0);
                        isFirst = false;
                        j++;
                        i++;
                        card.ShowControl();
                    }   
                }
                UIToggle.current = lastActive;
                
                _currentGrid.Reposition();

                // Tab ids 1 to 4 map to goScrollView1 to goScrollView4. Any other id makes no
                // scroll view active.
                switch (_currentTab)
                {
                    case 1:
                        if (!goScrollView1.activeSelf)
                        {
                            goScrollView1.SetActive(true);
                        }
                        goScrollView1.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    case 2:
                        if (!goScrollView2.activeSelf)
                        {
                            goScrollView2.SetActive(true);
                        }
                        goScrollView2.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    case 3:
                        if (!goScrollView3.activeSelf)
                        {
                            goScrollView3.SetActive(true);
                        }
                        goScrollView3.GetComponent<UIScrollView>().ResetPosition();
                        break;
                    case 4:
                        if (!goScrollView4.activeSelf)
                        {
                            goScrollView4.SetActive(true);
                        }
                        goScrollView4.GetComponent<UIScrollView>().ResetPosition();
                        break;
                }
            }
            
        }

        /// <summary>
        /// Only records the tab and grid, so UpdateControl and SetSelectedCard act on the grid now
        /// shown.
        /// </summary>
        protected override void SelectCardInGrid(int tabId, UIGrid grid)
        {
            _currentTab = tabId;
            _currentGrid = grid;
        }

        protected override void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page)
        {
            //Нет подстраниц
        }

        /// <summary>
        /// Goes from type to the user's city science record, then to its catalogue level. Example:
        /// an owned level of 2 gives true for levels 1 and 2 and false for 3. A type with no record
        /// gives false.
        /// </summary>
        public bool IsScienceResearched(int type, int level)
        {
            if (userSciences.ContainsKey(type))
            {
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[userSciences[type]].ScienceId].Level >= level)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Returns the catalogue entry for the user's current level of the type, or
        /// Defaults.Science when the user has none.
        /// </summary>
        public Science getScienceByType(int type)
        {
            if (userSciences.ContainsKey(type))
            {
                return GameStateStatic.sciencesDict[GameState.citySciencesList[userSciences[type]].ScienceId];
            }

            return Defaults.Science;
        }

        public override void ShowControl()
        {
            // Always targets the player's own user and city.
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            
            // The named UpdateControl method is subscribed to city building and city science
            // changes for this city. The queue subscription below uses 0 in place of the city id.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, CityId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityQueueScience, 0, "UpdateControl");
            
            // The catalogue grouping is built once per instance and reused on later shows.
            if(sciences == null)
            {
                sciences = new Dictionary<int, Dictionary<int, Dictionary<int, List<Science>>>>();
                foreach (Science science in GameStateStatic.sciencesDict.Values)
                {
                    int type = science.GroupType; //вкладка
                    int level = science.UniversityLevel; //группа - уровень университета
                    if (!sciences.ContainsKey(type))
                    {
                        sciences.Add(type, new Dictionary<int, Dictionary<int, List<Science>>>());
                    }
                    if (!sciences[type].ContainsKey(level))
                    {
                        sciences[type].Add(level, new Dictionary<int, List<Science>>());
                    }
                    // Sciences are grouped into rows by the y value of GetPosition.
                    if (!sciences[type][level].ContainsKey(science.GetPosition().y))
                    {
                        sciences[type][level].Add(science.GetPosition().y, new List<Science>());
                    }
                    sciences[type][level][science.GetPosition().y].Add(science);
                }
            }
            
            // GroupType 2, 3 and 4 select tabs 1, 2 and 3. Any other group type leaves the current
            // tab as it is.
            if (_unitId > 0)
            {
                switch (GameStateStatic.sciencesDict[_unitId].GroupType)
                {
                    case 2:
                        SetTab(1);
                        break;
                    case 3:
                        SetTab(2);
                        break;
                    case 4:
                        SetTab(3);
                        break;
                }
            }
            
            userSciences.Clear();
            // The user's sciences are reloaded before base.ShowControl runs.
            userSciences = GameState.selfUser.UserSciences();
            
            base.ShowControl();
            
            // The scroll view panels are set to this control's panel depth after base.ShowControl,
            // then registered with ControlManager.
            goScrollView1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goScrollView2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goScrollView3.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goScrollView4.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            
            ControlManager.AddPanel(goScrollView1.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView2.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView3.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goScrollView4.GetComponent<UIPanel>(), false);
            
            goScrollView1.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
            goScrollView2.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
            goScrollView3.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
            goScrollView4.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
            
            // Details open here only on a show while the screen is not already open, and only for
            // a requested id.
            if (!_isInterfaceOpened)
            {
                if (_unitId > 0)
                {
                    // With a card already selected, its detail window opens using the user's
                    // record for the requested science's type. Otherwise the detail flag is
                    // cleared so the next toggle opens the window.
                    if (_selectedCard.Id > 0)
                    {
                        int userScienceId = -1;
                        if (userSciences.ContainsKey(GameStateStatic.sciencesDict[_unitId].FType))
                        {
                            userScienceId = userSciences[GameStateStatic.sciencesDict[_unitId].FType];
                        }
                                
                        getRegisteredControls()[0].GetComponent<ScienceInfoWindow>().SetParentControl(this)
                            .SetScience(_selectedCard, userScienceId).ShowControl();
                                
                        _unitId = 0;
                    }
                    else
                    {
                        _isInterfaceDetailOpened = false;
                    }
                }
            }
            
            _isInterfaceOpened = true;
        }
        
        /// <summary>
        /// Reloads the user's sciences and refreshes each card in the current grid. _currentGrid
        /// must already be set by a fill or by SelectCardInGrid.
        /// </summary>
        public override void UpdateControl()
        {
            userSciences.Clear();
            userSciences = GameState.selfUser.UserSciences();

            foreach (var child in _currentGrid.GetChildList())
            {
                child.GetComponent<ScienceLevelCard>().UpdateControl();
            }
            
            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Restriction cards and any open detail window are closed before the flags are reset
            // and the base hides this control.
            ClearRestrictionCards();
            if(getRegisteredControls()[0].isActiveAndEnabled) {
                getRegisteredControls()[0].HideControl();
            }
            
            _isInterfaceOpened = false;
            _isInterfaceDetailOpened = false;
            
            base.HideControl();
        }

        /// <summary>
        /// Clears the flag so the next card toggle opens the detail window again rather than only
        /// refreshing it.
        /// </summary>
        public void HideDetail()
        {
            _isInterfaceDetailOpened = false;
        }

        /// <summary>
        /// Reloads the user's sciences and returns the city science index for the selected card's
        /// type, or -1 when the user has none.
        /// </summary>
        public int GetUserScience()
        {
            int userScienceId = -1;
            userSciences.Clear();
            userSciences = GameState.selfUser.UserSciences();
            if (userSciences.ContainsKey(_selectedCard.FType))
            {
                userScienceId = userSciences[_selectedCard.FType];
            }
            
            return userScienceId;
        }

        /// <summary>
        /// Hides and removes every restriction card, then empties the list so none is removed
        /// twice.
        /// </summary>
        private void ClearRestrictionCards()
        {
            foreach (var control in restrictionCards)
            {
                control.HideControl();
                control.RemoveControl();
            }
            restrictionCards.Clear();
        }

        /// <summary>
        /// Fluent setter that stores the control this screen belongs to.
        /// </summary>
        public ScienceControl SetParentControl(Control control)
        {
            parentControl = control;

            return this;
        }

        /// <summary>
        /// Checks fuel, energy, metal, money and plastic in that order and fails on the first
        /// shortfall. Example: a fuel cost of 500 against 300 stored returns false. A zero cost is
        /// never a shortfall.
        /// </summary>
        private bool CheckResearchState()
        {
            // ресы не хватает
            var cost = _scienceNextLevel.GetCostFuel();
            if (cost > 0 && cost > getCity().getStoreFuel())
            {
                return false;
            }
            // энергии не хватает
            cost = _scienceNextLevel.GetCostEnergy();
            if (cost > 0 && cost > getCity().getStoreEnergy())
            {
                return false;
            }
            // кристаллов не хватает
            cost = _scienceNextLevel.GetCostMetal();
            if (cost > 0 && cost > getCity().getStoreMetal())
            {
                return false;
            }
            // денег не хватает
            cost = _scienceNextLevel.GetCostMoney();
            if (cost > 0 && cost > getCity().getStoreMoney())
            {
                return false;
            }
            // пластика не хватает
            cost = _scienceNextLevel.GetCostPlastic();
            if (cost > 0 && cost > getCity().getStorePlastic())
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// The Have getters subscribe their label to City and CityProductivity for this city, so
        /// the label can refresh, then return the stored amount as text.
        /// </summary>
        private string getFuelHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            return getCity().getStoreFuel().ToString();
        }
        
        private string getEnergyHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            return getCity().getStoreEnergy().ToString();
        }
        
        private string getMetalHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            return getCity().getStoreMetal().ToString();
        }
        
        private string getMoneyHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            return getCity().getStoreMoney().ToString();
        }
        
        private string getPlasticHaveCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            return getCity().getStorePlastic().ToString();
        }
        
        /// <summary>
        /// The Need getters subscribe like the Have getters and return null when there is no next
        /// level. They color the label red when a positive cost exceeds the store. Example: 200
        /// needed with 150 stored turns red; 200 with 200 stays white.
        /// </summary>
        private string getFuelNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = _scienceNextLevel.GetCostFuel();
            if (cost > 0 && cost > getCity().getStoreFuel())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.ToString();
        }
        
        private string getEnergyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = _scienceNextLevel.GetCostEnergy();
            if (cost > 0 && cost > getCity().getStoreEnergy())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.ToString();
        }

        private string getMetalNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            if (_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = _scienceNextLevel.GetCostMetal();
            if (cost > 0 && cost > getCity().getStoreMetal())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.ToString();
        }

        private string getMoneyNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = _scienceNextLevel.GetCostMoney();
            if (cost > 0 && cost > getCity().getStoreMoney())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.ToString();
        }
        
        private string getPlasticNeedCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = _scienceNextLevel.GetCostPlastic();
            if (cost > 0 && cost > getCity().getStorePlastic())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return cost.ToString();
        }
        
        /// <summary>
        /// Returns the next level's research time as text, with no subscription, or null without a
        /// next level.
        /// </summary>
        private string getTimeLabelText(ManagedLabel mLabel)
        {
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            return _scienceNextLevel.GetResearchingTime().ToString();
        }
        
        /// <summary>
        /// Subscribes to the user so the label can follow changes to Money. The gold cost comes
        /// from the city's dynamic pricing for the next level; it is red only when positive and
        /// above Money.
        /// </summary>
        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, UserId);
            if(_scienceNextLevel.Id < 1)
            {
                return null;
            }
            var cost = getCity().getDynamicCostGold(_scienceNextLevel);
            if (cost > 0)
            {
                if (cost > getUser().Money)
                {
                    mLabel.lbl.color = COLOR_RED;
                }
                else
                {
                    mLabel.lbl.color = Color.white;
                }            
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return DALBELIXHelper.getFormattedNumber(cost);
        }
        
        /// <summary>
        /// A running queue entry takes precedence: the title then shows the level being studied,
        /// not the selection.
        /// </summary>
        private string getTitleLabelText(ManagedLabel mLabel)
        {
            if (GameState.cityQueueSciencesList.Count > 0)
            {
                // A head entry whose finish time minus start time is 1 or less is ignored, and the
                // selected card decides the title.
                if (GameState.cityQueueSciencesList[0].FinishTime - GameState.cityQueueSciencesList[0].StartTime > 1)
                {
                    _processScience = GameState.cityQueueSciencesList[0];
                    return (Localization.Get("STUDY") + " " +
                            GameStateStatic.sciencesDict[_processScience.ScienceId].Level + " " +
                            Localization.Get("LVL"));
                }
            }
            if(_selectedCard.Id < 1)
            {
                return null;
            }
            // Example: the user holds level 3 of the card's type, the card is level 3 and the
            // maximum is 5, so the title asks to study level 4. At the maximum level the title
            // shows STUDIED.
            if (IsScienceResearched(_selectedCard.FType, _selectedCard.Level))
            {
                if (_selectedCard.Level == _selectedCard.GetMaxLevel())
                {
                    return Localization.Get("STUDIED");
                }
                return Localization.Get("STUDY") + " " + (_selectedCard.Level + 1) + " " + Localization.Get("LVL");
            }
            return Localization.Get("STUDY") + " " + _selectedCard.Level + " " + Localization.Get("LVL");
        }
        
        private string getNameLabelText(ManagedLabel mLabel)
        {
            if(_selectedCard.Id < 1)
            {
                return null;
            }
            return _selectedCard.GetName();
        }
        
        /// <summary>
        /// Tries four cases in order: a last-level card, the running queue entry, an unresearched
        /// card, then a researched card with its next level.
        /// </summary>
        private string getDescriptionLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id > 0)
            {
                if (_selectedCard.NextLevel().Id < 1)
                {
                    // A card with no next level shows its own description when the queue is empty
                    // or the card is researched.
                    if (GameState.cityQueueSciencesList.Count < 1 || _selectedCard.IsResearched())
                    {
                        return _selectedCard.GetDescription();
                    }
                }
            }
            
            if (GameState.cityQueueSciencesList.Count > 0)
            {
                if (GameState.cityQueueSciencesList[0].FinishTime - GameState.cityQueueSciencesList[0].StartTime > 1)
                {
                    _processScience = GameState.cityQueueSciencesList[0];
                    string description = GameStateStatic.sciencesDict[_processScience.ScienceId].GetDescription();
                    // A SubstLength above 0 means the description takes a value, so the current
                    // level's value is appended from the previous level's first substitution and
                    // description parameter.
                    if (GameStateStatic.sciencesDict[_processScience.ScienceId].Description.GetValueOrDefault().SubstLength > 0)
                    {
                        if (GameStateStatic.sciencesDict[_processScience.ScienceId].PreviousLevel().Id > 0)
                        {
                            description = string.Format(description + " (" + Localization.Get("CURRENT_LEVEL") + ": {0}{1}", GameStateStatic.sciencesDict[_processScience.ScienceId].PreviousLevel().Description.GetValueOrDefault().Subst(0), GameStateStatic.sciencesDict[_processScience.ScienceId].PreviousLevel().GetScienceDescriptionParam());
                        }
                    }
                    
                    return description;
                }
                
            }
            
            if (_selectedCard.Id < 1)
            {
                return null;
            }
            
            // While the selected level is not researched, its own description is shown.
            if (!IsScienceResearched(_selectedCard.FType, _selectedCard.Level))
            {
                return _selectedCard.GetDescription();
            }
            
            // For a researched level, the next level's description is shown, followed by the
            // current level's value from the selected card.
            string descriptionOfNextLevel = _selectedCard.NextLevel().GetDescription();
            if (_selectedCard.Description.GetValueOrDefault().SubstLength > 0)
            {
                descriptionOfNextLevel = string.Format(descriptionOfNextLevel + " (" + Localization.Get("CURRENT_LEVEL") + ": {0}{1}", _selectedCard.Description.GetValueOrDefault().Subst(0), _selectedCard.GetScienceDescriptionParam());
            }

            return descriptionOfNextLevel;
        }
        
        private string getLevelCountText(ManagedLabel mLabel)
        {
            if(_selectedCard.Id < 1)
            {
                return null;
            }
            return _selectedCard.Level.ToString();
        }
        
        /// <summary>
        /// Returns false with an empty queue. Otherwise it opens acceleration for queue kind 2 and
        /// the cached _processScience entry, which the title and description getters set.
        /// </summary>
        private bool accelerationButtonClick(GameObject go)
        {
            if (GameState.cityQueueSciencesList.Count < 1)
            {
                return false;
            }
            
            Control control = Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(2, _processScience.Id);
            
            control.ShowControl();

            return true;
        }
        
        /// <summary>
        /// Returns false when no card is selected. Otherwise it sends the finish action for the
        /// cached queue entry and returns its result.
        /// </summary>
        private bool finishButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            return Action_WRAPPER_SCIENCE_FINISH.create(_processScience.Id);
        }
        
        /// <summary>
        /// If the user already holds a level above the selected card, it only refreshes. Example:
        /// the user owns 4 and the card is 3. With enough resources it starts research at the
        /// university building with mode 0; otherwise it points the player to the treasury.
        /// </summary>
        private bool researchButtonClick(GameObject go)
        {
            if (userSciences.ContainsKey(_selectedCard.FType))
            {
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[userSciences[_selectedCard.FType]].ScienceId].Level > _selectedCard.Level)
                {
                    UpdateControl();
                    return true;
                }
            }
            if (CheckResearchState())
            {
                return Action_WRAPPER_SCIENCE_START.create(BuildingHelper.getMyCityBuildingByType(CommonConstants.BuildingType.UNIVERSITY).Id, _scienceNextLevel.Id, 0);
            }
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>().SetCategory(2)).ShowControl();
            return true;
        }
        
        /// <summary>
        /// Same level check as researchButtonClick, but it pays in gold. When the dynamic gold cost
        /// is within the user's Money it starts with mode 1; otherwise it offers the bank.
        /// </summary>
        private bool buyButtonClick(GameObject go)
        {
            if(_scienceNextLevel.Id < 1)
            {
                return false;
            }
            
            
            if (userSciences.ContainsKey(_selectedCard.FType))
            {
                if (GameStateStatic.sciencesDict[GameState.citySciencesList[userSciences[_selectedCard.FType]].ScienceId].Level > _selectedCard.Level)
                {
                    UpdateControl();
                    return true;
                }
            }
            
            var cost = getCity().getDynamicCostGold(_scienceNextLevel);
            if (cost <= getUser().Money)
            {
                return Action_WRAPPER_SCIENCE_START.create(BuildingHelper.getMyCityBuildingByType(CommonConstants.BuildingType.UNIVERSITY).Id, _scienceNextLevel.Id, 1);
            }
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this)).ShowControl();
            return true;
        }
        
        /// <summary>
        /// Back closes an open detail window first and closes the screen only when no detail window
        /// is showing. It always reports the click as handled.
        /// </summary>
        protected override bool controlBackButtonClick(GameObject go) {
            if(getRegisteredControls()[0].isActiveAndEnabled) {
                getRegisteredControls()[0].HideControl();
            }
            else {
                HideControl ();
            }
            return true;
        }
    }
}
