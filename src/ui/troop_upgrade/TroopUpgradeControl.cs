/*
 * Drives a troop-upgrade screen: it lists upgradeable troops as toggle cards, and when a card is
 * toggled it works out the attack and defence upgrade state, restrictions and any running
 * research, then shows exactly one of five bottom panels. ShowControl builds and sorts the troop
 * list and subscribes to city data, then UpdateControl picks a page and SetPage fills the grid and
 * can reopen a preselected troop. The toggle handler writes the shared fields (_selectedCard,
 * upgradeAtk, upgradeDef, upgradeCost, upgradeProcess, level strings) that the label getters and
 * button handlers read later. Label getters compare upgrade costs with city stock; buttons start
 * research, open acceleration, or send the player to the treasury.
 */
using synelix.subscription;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.building_info;
using dalbelix.ui.loading_wheel;
using dalbelix.ui.popups;
using dalbelix.ui.scroll_view;
using dalbelix.ui.troop_shop;
using dalbelix.ui.treasury;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.ui.acceleration;

namespace dalbelix.ui.troop_upgrade
{
	/// <summary>
	/// Интерфейс Модернизации Войск
	/// </summary>
	public class TroopUpgradeControl : Control
	{
		// ссылка на контрол префаба отображения информации о юните
		private UnitDetailsWindow UnitDetail;
		
		// ссылки на параметры модернизирумой единицы юнита
		private TroopUpgrade upgradeAtk = Defaults.TroopUpgrade;
		/// <summary>
		/// Like upgradeAtk above, holds the next defence upgrade after a toggle, or the current one
		/// when it is already the last; the defence button sends its Id to start research.
		/// </summary>
		private TroopUpgrade upgradeDef = Defaults.TroopUpgrade;
		
		// уровень текущей прокачки атаки в виде строки
		private string attackLevelInfo;
		
		// уровень текущей прокачки защиты в виде строки
		private string defenctLevelInfo;

		/// <summary>
		/// Процесс улучшения войск
		/// </summary>
		private TroopUpgrade upgradeProcess = Defaults.TroopUpgrade;
		
		/// <summary>
		/// Здание, в котором идёт процесс улучшения войск
		/// </summary>
		private CityBuilding _upgradeProcessBuilding = Defaults.CityBuilding;
		
		/// <summary>
		/// Стоимость прокачки текущего юнита
		/// </summary>
		private TroopUpgradeCost upgradeCost = Defaults.TroopUpgradeCost;
		
		/// <summary>
		/// Модель текущего выбранного юнита
		/// </summary>
		private Troop _selectedCard = Defaults.Troop;
		
		/// <summary>
		/// Troop that should come back selected, set by SetTroop or by a card toggle; UpdateControl
		/// and SetPage look it up by Id while _unitSelected is true.
		/// </summary>
		private dalbelix.data.model.Troop _selectedUpgradeCard;
		/// <summary>
		/// Cleared by SetPage when it is called for a new page and by HideControl, so a
		/// preselection survives only a refresh of the current page.
		/// </summary>
		private Boolean _unitSelected;
		/// <summary>
		/// Makes the back button close the unit details window first, instead of hiding the whole
		/// control.
		/// </summary>
		private Boolean detailInfoOpened;
		/// <summary>
		/// Текущая страница прогресса
		/// </summary>
		private int _currentPage = 1;
		
		/// <summary>
		/// Количество страниц
		/// </summary>
		private int _maxPages = 1;
		
		/// <summary>
		/// Список юнитов
		/// </summary>
		private List<Troop> troops = new List<Troop>();
		
		private const int TABS_HEIGHT = 120;
		private const int BLOCKED_PANEL_HEX_BG_HEIGHT = 430;
		
		/// <summary>
		/// Типов прокачки: 1 - атака, 2 - защита
		/// </summary>
		private int _upgradeType = 1;
		
		/// <summary>
		/// Y position given to the restriction grid when it holds more than one card; a single card
		/// sits at 0.
		/// </summary>
		private const int RESTRICTIONS_POS = 67;

		/// <summary>
		/// Offset passed to ResizeScrollViewOnMobiles when the control is shown.
		/// </summary>
		private const int TABS_SCROLL_OFFSET = 100;
		
		/// <summary>
		/// Label color for a resource cost that is larger than the city's stock.
		/// </summary>
		private Color32 COLOR_RED = new Color32(255, 0, 10, 255);
		
		[SerializeField] private dalbelix.components.ManagedLabel lblProgressUnitNameLabel;
		[SerializeField] private UISprite spriteControlCloseButton;
		
		[SerializeField] private GameObject goTabsWarAcademy;
		[SerializeField] private GameObject goGrid;
		
		/// <summary>
		/// Панель покупки войск
		/// </summary>
		[SerializeField] private GameObject goBuyPanel;
		/// <summary>
		/// Панель максимального уровня прокачки
		/// </summary>
		[SerializeField] private GameObject goUpgradeMaxLevelPanel;
		/// <summary>
		/// Панель постройки боевых академий
		/// </summary>
		[SerializeField] private GameObject goBuildWarAcademyPanel;
		/// <summary>
		/// Панель
		/// </summary>
		[SerializeField] private GameObject goProcessPanel;
		/// <summary>
		/// Панель с прогрессбаром
		/// </summary>
		[SerializeField] private GameObject goProgressBarPanel;
		/// <summary>
		/// Панель с таймером для прогрессбара
		/// </summary>
		[SerializeField] private GameObject goProgressTimeLabel;
		/// <summary>
		/// Панель блокировки
		/// </summary>
		[SerializeField] private GameObject goBlockedPanel;
		/// <summary>
		/// Грид для рестрикшенов
		/// </summary>
		[SerializeField] private GameObject goGridRestrictions;
		[SerializeField] private GameObject goArrowsBlock;
		/// <summary>
		/// Shown only while the unit details window is open, see OpenDetailInfo and
		/// CloseDetailInfo.
		/// </summary>
		[SerializeField] private GameObject goBottomPanels;
		/// <summary>
		/// Полоса прокачки атаки
		/// </summary>
		[SerializeField] private GameObject goAttackUpgradePanel;
		/// <summary>
		/// Полоса прокачки защиты
		/// </summary>
		[SerializeField] private GameObject goDefenceUpgradePanel;
		
		/// <summary>
		/// Фон соты для синей полосы
		/// </summary>
		[SerializeField] private GameObject goBlueBG;
		/// <summary>
		/// Фон соты для красной полосы
		/// </summary>
		[SerializeField] private GameObject goRedBG;

		Control parentControl;
		
		/// <summary>
		/// The constructor only registers the toggle handler; all per-troop state is computed when
		/// a card is toggled, not when the control is shown.
		/// </summary>
		public TroopUpgradeControl()
		{
			OnToggleControl = control =>
			{
				// Only UnitBuyCard toggles are handled; toggles from any other control leave the
				// state untouched.
				if (control is UnitBuyCard)
				{
					var card = control as UnitBuyCard;

					if (null != card)
					{
						_selectedCard = card.getUnit();
						_selectedUpgradeCard = _selectedCard;
						_unitSelected = true;

						// All five panels are hidden first because each branch of the chain below
						// turns exactly one of them back on.
						goBuyPanel.SetActive(false);
						goProcessPanel.SetActive(false);
						goBlockedPanel.SetActive(false);
						goUpgradeMaxLevelPanel.SetActive(false);
						goBuildWarAcademyPanel.SetActive(false);
						
						
					// testLevel is the sum of the current attack and defence levels, used to pick
					// the cost row for level testLevel + 1; e.g. attack 2 and defence 1 look up
					// Level 4.
					int testLevel = 0;
					int attackLevel = 0;
					int defenceLevel = 0;
					Research upgrAtk = ResearchHelper.GetUnitUpgradeResearch(_selectedCard.Id, 1);
					// Id < 1 means no attack upgrade is researched yet: the level panel is hidden,
					// attackLevel stays 0, and a second lookup with an extra argument of 1
					// supplies upgradeAtk if one exists.
					if (upgrAtk.Id < 1)
					{
						attackLevelInfo = string.Empty;
						goAttackUpgradePanel.SetActive(false);
						upgrAtk = ResearchHelper.GetUnitUpgradeResearch(_selectedCard.Id, 1, 1);
						if (upgrAtk.Id > 0)
						{
							upgradeAtk = upgrAtk.GetUpgrade();
						}
					}
					else
					{
						upgradeAtk = upgrAtk.GetUpgrade();
						attackLevel = upgradeAtk.UpgradeLevel;
						testLevel += attackLevel;
						attackLevelInfo = upgradeAtk.UpgradeLevel + " (+" + DALBELIXHelper.PercentsAsString(upgradeAtk.GetCurrentUpgradeBonus()) + ")";
						goAttackUpgradePanel.SetActive(true);

						// Unless the current upgrade is the last one, both upgradeAtk and upgrAtk
						// move one step ahead, so the restrictions checked below and the research
						// started by the button belong to the next level; attackLevel was read
						// before this step.
						if (!upgrAtk.GetUpgrade().IsLastUpgrade())
						{
							upgradeAtk = upgrAtk.GetUpgrade().GetNextUpgrade();
							upgrAtk = upgradeAtk.GetUnitUpgradeResearch();
						}
					}
					
					
					Research upgrDef = ResearchHelper.GetUnitUpgradeResearch(_selectedCard.Id, 2);
					// Same logic as the attack block, for defence; the level string and panel are
					// cleared when nothing is researched yet.
					if (upgrDef.Id < 1)
					{
						defenctLevelInfo = string.Empty;
						goDefenceUpgradePanel.SetActive(false);
						upgrDef = ResearchHelper.GetUnitUpgradeResearch(_selectedCard.Id, 2, 1);
						if (upgrDef.Id > 0)
						{
							upgradeDef = upgrDef.GetUpgrade();
						}
					}
					else
					{
						upgradeDef = upgrDef.GetUpgrade();
						defenceLevel = upgradeDef.UpgradeLevel;
						testLevel += defenceLevel;
						goDefenceUpgradePanel.SetActive(true);
						defenctLevelInfo = upgradeDef.UpgradeLevel + " (+" + DALBELIXHelper.PercentsAsString(upgradeDef.GetCurrentUpgradeBonus()) + ")";
						
						if (!upgrDef.GetUpgrade().IsLastUpgrade())
						{
							upgradeDef = upgrDef.GetUpgrade().GetNextUpgrade();
							upgrDef = upgradeDef.GetUnitUpgradeResearch();
						}
					}
					// Collects restrictions from the next attack research, the next defence
					// research and the unit/building-level check, skipping any entry whose Value
					// and FType pair is already in the list.
					var lisResTmp = new List<ResearchRestriction>();
					if(upgrAtk.Id > 0)
						lisResTmp.AddRange(upgrAtk.CheckRestrictions());
					if (upgrDef.Id > 0)
					{
						foreach (var item in upgrDef.CheckRestrictions())
						{
							var res = lisResTmp.Where(x => x.Value == item.Value && x.FType == item.FType).ToList();
							if (res == null || res.Count == 0)
								lisResTmp.Add(item);
						}
					}

					if (_selectedCard.GetNeededResearchRestrictionByUnitAndBuildingLevelCount() > 0)
					{
						foreach (var item in _selectedCard.CheckResearchRestrictionByUnitAndBuildingLevel())
						{
							var res = lisResTmp.Where(x => x.Value == item.Value && x.FType == item.FType).ToList();
							if (res == null || res.Count == 0)
								lisResTmp.Add(item);
						}
					}
					
					// Max only when every existing upgrade kind has reached its own max level.
					var isMaxLevel = (upgradeAtk.Id < 1 || attackLevel >= upgradeAtk.GetMaxUpgradeLevel())
						&& (upgradeDef.Id < 1 || defenceLevel >= upgradeDef.GetMaxUpgradeLevel());

					Boolean HaveRestrictions = lisResTmp != null && lisResTmp.Count > 0;

					
					// Looks for buildings of the player's own city with a running research; only
					// the first match is used, and its research Data is the key into
					// troopUpgradesDict.
					var curBuildings = getCity().buildingsValues();
					var upgradeProcessBuildings = curBuildings.Where(x => x.CityId == GameState.selfCityId && x.ResearchId > 0).ToList();		// прокачка, которая отображается
					CityBuilding selectedBuilding = Defaults.CityBuilding;
					// With no running research, upgradeProcess is reset so the process branch
					// below cannot fire on stale data; the process found need not belong to the
					// selected troop, its own TroopId names it.
					if (upgradeProcessBuildings.Count < 1)
						upgradeProcess = Defaults.TroopUpgrade;
					
					
					foreach (var upg in upgradeProcessBuildings)
					{
						upgradeProcess = GameStateStatic.troopUpgradesDict[GameStateStatic.researchsDict[upg.ResearchId].Data];
					    selectedBuilding = upg;
					    break;
					}


					// Branch priority: missing building of type 27, then max level, then a running
					// research, then restrictions, otherwise the buy panel.
					if (getCity().getBuildingInCityByType(27).Id < 1)	                                                                     // отображение отсутствия академии
					{
						goBlueBG.SetActive(false);
						goRedBG.SetActive(true);
						
						goBuildWarAcademyPanel.SetActive(true);
					}
					else if (isMaxLevel)																			         // если достигнут максимальный уровень прокачки
					{
						goBlueBG.SetActive(true);
						goRedBG.SetActive(false);
						
						goUpgradeMaxLevelPanel.SetActive(true);
					}
					else if (upgradeProcess.Id > 0 && selectedBuilding.Id > 0)
					{
						lblProgressUnitNameLabel.setServerString(GameStateStatic.troopsDict[upgradeProcess.TroopId].Name);
						_upgradeType = upgradeProcess.UpgradeType;
						
						// Progress bar and countdown restart only when the research id or finish
						// time differs from the cached building; e.g. start 1000, finish 1600,
						// server time 1150 gives full 600, passed 150, countdown 450.
						if(_upgradeProcessBuilding.ResearchId != selectedBuilding.ResearchId || _upgradeProcessBuilding.ResearchFinish != selectedBuilding.ResearchFinish)
						{
						    _upgradeProcessBuilding = selectedBuilding;
						    var full = (float)(_upgradeProcessBuilding.ResearchFinish - _upgradeProcessBuilding.ResearchStart);
						    var passed = (int)(GameState.currentServerTime - _upgradeProcessBuilding.ResearchStart );
						    goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
						    goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;
						    goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
						    goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
						    goProgressBarPanel.GetComponent<KHAWUIProgress>().start();
						}

						goBlueBG.SetActive(true);
						goRedBG.SetActive(false);
						
						goProcessPanel.SetActive(true);
					}
					else if(HaveRestrictions)
					{
					    // Old restriction cards are hidden and removed before the new set is
					    // added, so toggling between troops does not stack cards.
					    var tmpCards = new List<RestrictionCard>();
					    foreach (Transform t in goGridRestrictions.GetComponent<UIGrid>().GetChildList())
					    {
    					    t.GetComponent<Control>().HideControl();
    					    t.GetComponent<Control>().RemoveControl();
						}
						

						foreach (var r in lisResTmp)
						{
							var restrCard = Controls.get<RestrictionCard>(goGridRestrictions).SetRestriction(r.FType, r.Value, 0);
							restrCard.ShowControl();
							tmpCards.Add(restrCard);
						}
						
						goGridRestrictions.GetComponent<UIGrid>().Reposition();
						
						goBlockedPanel.SetActive(true);
						
						goBlueBG.SetActive(false);
						goRedBG.SetActive(true);

						// One card stays centred at 0; two or more shift the grid to
						// RESTRICTIONS_POS.
						goGridRestrictions.transform.localPosition = new Vector3(0, tmpCards.Count > 1 ? RESTRICTIONS_POS : 0);
						
					}
					else
					{
						goBlueBG.SetActive(true);
						goRedBG.SetActive(false);
						
						// When no cost row matches this troop and level testLevel + 1, upgradeCost
						// keeps whatever value it had before.
						if (GameStateStatic.troopUpgradeCostsDict.Values.Any(x => x.TroopId == _selectedCard.Id && x.Level == testLevel + 1))
						{
							upgradeCost = GameStateStatic.troopUpgradeCostsDict.Values.First(x => x.TroopId == _selectedCard.Id && x.Level == testLevel + 1);
						}
						
						goBuyPanel.SetActive(true);
					}
					SetControlChanged();
				}
			}
		};
		}
		
		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		public TroopUpgradeControl SetTroop(dalbelix.data.model.Troop troop)
		{
			_selectedUpgradeCard = troop;
			_unitSelected = true;

			return this;
		}
		
		public TroopUpgradeControl SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		/// <summary>
		/// All bottom panels start hidden; one appears only after a card toggle.
		/// </summary>
		public override void ShowControl()
		{
			goBottomPanels.SetActive(false);
			goBuyPanel.SetActive(false);
			goProcessPanel.SetActive(false);
			goBlockedPanel.SetActive(false);
			goUpgradeMaxLevelPanel.SetActive(false);
			goBuildWarAcademyPanel.SetActive(false);
			
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			
			// The three subscriptions are registered with the method name UpdateControl for
			// CityResearch, CityBuilding and CityScience.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityResearch, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");

			// получение списка всех юнитов
			troops.Clear();
			// Keeps troops whose Id is in the upgrade order and that are neither zombies nor
			// traps; the list is rebuilt on every show.
			foreach (var value in GameStateStatic.troopsDict.Values)
			{
				if (!TroopHelper.getUpgradeOrder().Contains(value.Id))			continue;
				if (value.IsZombie == 1)													            { continue; }
				if (value.IsTrap == 1)																		   { continue; }
				
				troops.Add(value);
			}

			// Troops in the sorting order get their index as key; others get 1000 and so come
			// after them, in dictionary order since OrderBy is stable.
			troops = troops.OrderBy(r => 
                    {
                        if (TroopHelper.getSortingOrder().Contains(r.Id))
                            return TroopHelper.getSortingOrder().IndexOf(r.Id);
                        else
                            return 1000;
                    }).ToList();

			base.ShowControl();

			// The details window is searched for once among registered controls and cached; if
			// several match, the last one wins.
			if (UnitDetail == null)
			{
				foreach (var item in getRegisteredControls())
				{
					if (item.GetComponent<UnitDetailsWindow>())
					{
						UnitDetail = item.GetComponent<UnitDetailsWindow>();
					}
				}
			}
			
			MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_SCROLL_OFFSET);
		    MainScrollView.GetComponent<UIScrollView>().ResetPosition();
			
			// Called last so the troop list and the details window reference are ready when
			// SetPage runs.
			UpdateControl();
		}
		
	    /// <summary>
	    /// Обновление страницы выбранным юнитом
	    /// </summary>
	    public override void UpdateControl()
	    {
			// With a preselected troop, its index gives the page as ceil((i + 1) / 4): index 5
			// gives 6 / 4 = 1.5, so page 2. If the troop is not in the list, no page is set.
			if(_unitSelected)
			{
				for (int i = 0; i < troops.Count; i++)
				{
					if (troops[i].Id == _selectedUpgradeCard.Id)
					{
						// NewPage false keeps _unitSelected true so SetPage can toggle the card
						// and open its info.
						SetPage(Mathf.CeilToInt((i + 1) / 4f), false);
						break;
					}
				}
			}
			else 
			{
		    	// Default argument NewPage true, so any selection flag is cleared.
		    	SetPage(1);	
			}
			
			base.UpdateControl();
	    }
	    
	    public override void HideControl()
	    {
			// Restriction cards are removed on hide, and the selection is reset so the next show
			// starts with no troop selected.
			foreach (Transform t in goGridRestrictions.GetComponent<UIGrid>().GetChildList())
			{
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl();
			}
			
			_selectedCard = Defaults.Troop;
			_selectedUpgradeCard = Defaults.Troop;
		    _unitSelected = false;
		    CloseDetailInfo();
			
			base.HideControl();
	    }

	    /// <summary>
	    /// Stores the page and recomputes _maxPages as ceil(count / 4), e.g. 9 troops give 3 pages;
	    /// the loop then fills one card for every troop in the list.
	    /// </summary>
	    public void SetPage(int page, Boolean NewPage = true)
	    {
	    	if(NewPage)
				_unitSelected = false;
				
	    	// A new tab group number each call, so cards created now get a fresh toggle group.
	    	tabGroups++;
		    _currentPage = page;
			
			var tmpTroops = new List<Troop>();
			// A copy is consumed from the front (tmpTroops[0], then RemoveAt(0)), so the card at
			// index i always gets troops[i].
			tmpTroops.AddRange(troops);

		    _maxPages = Mathf.CeilToInt(tmpTroops.Count / 4f);
		    int cnt = tmpTroops.Count;
			
			UnitBuyCard toClick = null;
			
			for (int i = 0; i < cnt; i++)
			{
				
			    UnitBuyCard newcard = null;
			    // Grid children that already exist are reused and re-activated; only missing
			    // indices get a new card.
			    if (goGrid.GetComponent<UIGrid>().GetChildList().Count > i)
			    {
			        if(i >= cnt)
			        {
						goGrid.GetComponent<UIGrid>().GetChild(i).gameObject.SetActive(false);
					    continue;
			        }
			        else
			        {
						goGrid.GetComponent<UIGrid>().GetChild(i).gameObject.SetActive(true);
					}


			        newcard = goGrid.GetComponent<UIGrid>().GetChild(i).GetComponent<UnitBuyCard>().SetUnitUpgrade(tmpTroops[0]);
			        
			        var toggle = newcard.GetComponent<UIToggle>();				        
			        // Reused cards are set through toggle.value; only the card matching the
			        // preselected troop is switched on, and without a preselection each is
			        // switched off.
			        if(_unitSelected)
			        {
				        if(tmpTroops[0].Id == _selectedUpgradeCard.Id)
				        {
				        	toggle.value = true;
				        	toClick = newcard;
			        	}
					}
					else
					{
						toggle.value = false;
					}
			    }
			    else
			    {
			        // New cards get this control as parent and join the current tab group; their
			        // toggle state is set through startsActive.
			        newcard = Controls.get<UnitBuyCard>(goGrid.gameObject).SetParentControl(this).SetUnitUpgrade(tmpTroops[0]);
			        var _toggle = newcard.GetComponent<UIToggle>();
			        _toggle.group = Control.tabGroups;
					if(_unitSelected)
					{
						if(tmpTroops[0].Id == _selectedUpgradeCard.Id)
						{
				        	_toggle.startsActive = true;
				        	toClick = newcard;
						}
					}
					else
					{
						_toggle.startsActive = false;	    
					}				        
			    }
			    tmpTroops.RemoveAt(0);
			    newcard.ShowControl();
			}


			goGrid.GetComponent<UIGrid>().Reposition();
		    MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		    
		    
		    
			// After the grid is repositioned, the preselected troop's card opens its troop info.
			if (toClick != null)
			{
				toClick.OpenTroopInfo();
			}

	    }
	    
	    #region Информация по старому колу

		/// <summary>
		/// Returns false at the first resource whose cost is positive and larger than stock, e.g.
		/// fuel cost 500 with 300 stored; zero costs never block.
		/// </summary>
		private bool CheckHireState()
		{
			var cost = TroopUpgradeCostExt.GetCostFuel(upgradeCost);
			if (cost > 0 && cost > getCity().getStoreFuel())
				return false;
			
			cost = TroopUpgradeCostExt.GetCostEnergy(upgradeCost);
			if (cost > 0 && cost > getCity().getStoreEnergy())
				return false;
			
			cost = TroopUpgradeCostExt.GetCostMetal(upgradeCost);
			if (cost > 0 && cost > getCity().getStoreMetal())
				return false;

			cost = TroopUpgradeCostExt.GetCostMoney(upgradeCost);
			if (cost > 0 && cost > getCity().getStoreMoney())
				return false;

			cost = TroopUpgradeCostExt.GetCostPlastic(upgradeCost);
			if (cost > 0 && cost > getCity().getStorePlastic())
				return false;
			return true;
		}



		private string getPageLabelText(ManagedLabel mLabel)
 	    {
         	return _currentPage.ToString();
     	}

		/// <summary>
		/// The page arrows return true only when the page changes; each goes through SetPage with
		/// NewPage true, which clears any preselection.
		/// </summary>
		private bool arrowPreviousClick(GameObject go)
		{
		    if (_currentPage > 1)
		    {
		        SetPage(_currentPage - 1);
		        return true;
		    }

		    return false;
		}

		private bool arrowNextClick(GameObject go)
		{
		    if (_currentPage < _maxPages)
		    {
		        SetPage(_currentPage + 1);
		        return true;
		    }

		    return false;
		}

		private bool arrowBeginClick(GameObject go)
		{
		    if (_currentPage != 1)
		    {
		        SetPage(1);
		        return true;
		    }

		    return false;
		}

		private bool arrowEndClick(GameObject go)
		{
		    // Compares against _maxPages as last computed by SetPage.
		    if (_currentPage != _maxPages)
		    {
		        SetPage(_maxPages);
		        return true;
		    }

		    return false;
		}

		/// <summary>
		/// Each call re-registers the label for City and CityProductivity updates of CityId, then
		/// returns the current fuel stock; the four getters below repeat this for energy, metal,
		/// money and plastic.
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
		/// Returns null until a troop is selected and a cost row is loaded; turns the label red
		/// when a positive cost exceeds stock, white otherwise. The four getters below repeat this
		/// for the other resources.
		/// </summary>
		private string getFuelNeedCountText(ManagedLabel mLabel)
		{
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
		    if (_selectedCard.Id < 1)
		        return null;

		    if (upgradeCost.Id < 1)
		        return null;
		    var cost = TroopUpgradeCostExt.GetCostFuel(upgradeCost);
		    if (cost > 0 && cost > getCity().getStoreFuel())
				mLabel.lbl.color = COLOR_RED;
		    else
				mLabel.lbl.color = Color.white;		
		    return cost.ToString();
		}

		private string getEnergyNeedCountText(ManagedLabel mLabel)
		{
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
		    if (_selectedCard.Id < 1)
		        return null;

		    if (upgradeCost.Id < 1)
		        return null;
		    var cost = TroopUpgradeCostExt.GetCostEnergy(upgradeCost);
		    if (cost > 0 && cost > getCity().getStoreEnergy())
				mLabel.lbl.color = COLOR_RED;
		    else
				mLabel.lbl.color = Color.white;		

		    return cost.ToString();
		}

		private string getMetalNeedCountText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
			if (_selectedCard.Id < 1)
				return null;
			
			if (upgradeCost.Id < 1)
				return null;
			var cost = TroopUpgradeCostExt.GetCostMetal(upgradeCost);
			if (cost > 0 && cost > getCity().getStoreMetal())
				mLabel.lbl.color = COLOR_RED;
			else
				mLabel.lbl.color = Color.white;		
			
			return cost.ToString();
		}

		private string getMoneyNeedCountText(ManagedLabel mLabel)
		{
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
		    DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
		    if (_selectedCard.Id < 1)
		        return null;

		    if (upgradeCost.Id < 1)
		        return null;
		    var cost = TroopUpgradeCostExt.GetCostMoney(upgradeCost);
		    if (cost > 0 && cost > getCity().getStoreMoney())
				mLabel.lbl.color = COLOR_RED;
		    else
				mLabel.lbl.color = Color.white;		
		    
		    return cost.ToString();
		}

		private string getPlasticNeedCountText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, CityId);
			if (_selectedCard.Id < 1)
				return null;
			
			if (upgradeCost.Id < 1)
				return null;
			var cost = TroopUpgradeCostExt.GetCostPlastic(upgradeCost);
			if (cost > 0 && cost > getCity().getStorePlastic())
				mLabel.lbl.color = COLOR_RED;
			else
				mLabel.lbl.color = Color.white;		
			
			return cost.ToString();
		}

		/// <summary>
		/// Builds "cost/stock" with both values passed through AsQuantityString; when the cost is
		/// positive and larger than stock, the stock part is wrapped in [ED1C24]...[-] color tags.
		/// The four getters below repeat this for the other resources.
		/// </summary>
		private string getFuelCountText(ManagedLabel mLabel)
		{
		    if (_selectedCard.Id < 1)
		        return null;

		    // Unlike the need-count getters, this one does not check upgradeCost.Id, so it formats
		    // whatever upgradeCost currently holds.
		    long income = TroopUpgradeCostExt.GetCostFuel(upgradeCost);
		    long store = getCity().getStoreFuel();
		    string colorStore = income > 0 && income > getCity().getStoreFuel() ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(store)}[-]" : $"{DALBELIXHelper.AsQuantityString(store)}";
		    return $"{DALBELIXHelper.AsQuantityString(income)}/{colorStore}";
		}

		private string getEnergyCountText(ManagedLabel mLabel)
		{
		    if (_selectedCard.Id < 1)
		        return null;

		    long income = TroopUpgradeCostExt.GetCostEnergy(upgradeCost);
		    long store = getCity().getStoreEnergy();
		    string colorStore = income > 0 && income > getCity().getStoreEnergy() ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(store)}[-]" : $"{DALBELIXHelper.AsQuantityString(store)}";
		    return $"{DALBELIXHelper.AsQuantityString(income)}/{colorStore}";
		}

		private string getMetalCountText(ManagedLabel mLabel)
		{
			if (_selectedCard.Id < 1)
				return null;
			
			long income = TroopUpgradeCostExt.GetCostMetal(upgradeCost);
			long store = getCity().getStoreMetal();
			string colorStore = income > 0 && income > getCity().getStoreMetal() ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(store)}[-]" : $"{DALBELIXHelper.AsQuantityString(store)}";
			return $"{DALBELIXHelper.AsQuantityString(income)}/{colorStore}";
		}

		private string getMoneyCountText(ManagedLabel mLabel)
		{
		    if (_selectedCard.Id < 1)
		        return null;

		    long income = TroopUpgradeCostExt.GetCostMoney(upgradeCost);
		    long store = getCity().getStoreMoney();
		    string colorStore = income > 0 && income > getCity().getStoreMoney() ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(store)}[-]" : $"{DALBELIXHelper.AsQuantityString(store)}";
		    return $"{DALBELIXHelper.AsQuantityString(income)}/{colorStore}";
		}

		private string getPlasticCountText(ManagedLabel mLabel)
		{
			if (_selectedCard.Id < 1)
				return null;
			
			long income = TroopUpgradeCostExt.GetCostPlastic(upgradeCost);
			long store = getCity().getStorePlastic();
			string colorStore = income > 0 && income > getCity().getStorePlastic() ? $"[ED1C24]{DALBELIXHelper.AsQuantityString(store)}[-]" : $"{DALBELIXHelper.AsQuantityString(store)}";
			return $"{DALBELIXHelper.AsQuantityString(income)}/{colorStore}";
		}
		
		/// <summary>
		/// Text set by the toggle handler: level plus bonus percent, or empty when no attack
		/// upgrade is researched.
		/// </summary>
		private string getAttackLabelText(ManagedLabel mLabel)
		{
			return attackLevelInfo;
		}
		
		private string getDefenceLabelText(ManagedLabel mLabel)
		{
			return defenctLevelInfo;
		}

		/// <summary>
		/// Returning true in both cases marks the back press as handled.
		/// </summary>
		protected override Boolean controlBackButtonClick(GameObject go)
		{
		    if(detailInfoOpened)
		    	CloseDetailInfo();
		    else
		    	HideControl();

		    return true;
		}

		private string getTimeLabelText(ManagedLabel mLabel)
		{
		    if (_selectedCard.Id < 1)
		        return null;

		    if (upgradeCost.Id < 1)
		        return null;

		    var totalTime = TroopUpgradeCostExt.GetTime(upgradeCost);

		    return totalTime.ToString();
		}

		/// <summary>
		/// Names the troop of the running research, not the selected card, with attack or defence
		/// chosen by _upgradeType (1 means attack) and the level being reached.
		/// </summary>
		private string getRecruitmentLabelText(ManagedLabel mLabel)
		{			
			if (_selectedCard.Id < 1)
				return null;

			if (upgradeProcess.Id < 1)
				return null;

			var resName = _upgradeType == 1 ? Localization.Get("ATTACK") : Localization.Get("DEFENCE");
            return string.Format(Localization.Get("UPGRADE_TO_LEVEL"), TroopExt.GetName(TroopHelper.getTroopById(upgradeProcess.TroopId)) ,  resName + " " + upgradeProcess.UpgradeLevel);
		}

		/// <summary>
		/// When every resource is affordable, returns the result of creating the research-start
		/// action for the troop's building with upgradeAtk.Id; otherwise shows the assistant popup
		/// pointing to the treasury and returns true.
		/// </summary>
		private bool upgradeAttackButtonClick(GameObject go)
		{
		    if (_selectedCard.Id < 1)
		        return false;

		    if (CheckHireState())
			    return Action_WRAPPER_RESEARCH_START.create(CityExt.getCityBuildingByTroop(getCity(), _selectedCard).Id, upgradeAtk.Id);
		    
		    Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>(null).SetCategory(3)).ShowControl();

		    return true;
		}

		/// <summary>
		/// Same flow as the attack button, using upgradeDef.Id.
		/// </summary>
		bool upgradeDefenceButtonClick(GameObject go)
		{
		    if (_selectedCard.Id < 1)
		        return false;

		    if (CheckHireState())
			    return Action_WRAPPER_RESEARCH_START.create(CityExt.getCityBuildingByTroop(getCity(), _selectedCard).Id, upgradeDef.Id);
		    
		    Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>(null).SetCategory(3)).ShowControl();
		    return true;
		}

		private bool hireAccelerationButtonClick(GameObject go)
		{			
		    if (_selectedCard.Id < 1)
		        return false;

			// Uses _upgradeProcessBuilding, which is set only when the toggle handler found a
			// running research with a new id or finish time.
			Controls.get<AccelerationControl>(null).SetParentControl(this).SetQueue(12, _upgradeProcessBuilding.Id).ShowControl();

		    return true;
		}

		private bool tabInfoClick(GameObject go)
		{
			// Opens the war academy's building info and hides this control.
			Controls.get<BuildingInfoControl>(null).SetBuilding(getCity().getCityBuildingByType(CommonConstants.BuildingType.WAR_ACADEMY), 1).ShowControl();
			HideControl();
			return true;
		}
		
		/// <summary>
		/// Does nothing when no details window was found in ShowControl; otherwise swaps the troop
		/// grid for the details view and resets the scroll.
		/// </summary>
		public void OpenDetailInfo(Troop troop)
		{
		    if (UnitDetail != null)
		    {
		    	detailInfoOpened = true;
		        goGrid.SetActive(false);
		        
		        UnitDetail.SetParentControl(this).SetUnitBuyCard(troop);
		        UnitDetail.ShowControl();
		        goBottomPanels.SetActive(true);
		        
				MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		    }
		}
		
		/// <summary>
		/// Restores the grid and hides the details window and bottom panels; HideControl also calls
		/// it.
		/// </summary>
		public void CloseDetailInfo()
		{
			detailInfoOpened = false;
			goGrid.SetActive(true);
		    UnitDetail.HideControl();
		    goBottomPanels.SetActive(false);
		    
			MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
		#endregion
	}
}
