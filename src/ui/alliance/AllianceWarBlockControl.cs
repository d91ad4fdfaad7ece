/*
 * Shows the player's clan's army movements in three tabs: armies sent by clan members, foreign
 * armies heading for members' main cities, and members' clan-attack armies. ShowControl subscribes
 * to data sources, builds the three army lists from GameState and requests any users, cities or
 * buildings not yet cached through MyConn. UpdateControl rebuilds the lists the same way, also
 * fetches missing clans, filters the incoming list by a user bonus and redraws. fillGrid turns the
 * list for _currentTab into grid cards and keeps _currentArmies as the record of what is shown, so
 * cards are rebuilt only when that record differs. The tab callbacks just set _currentTab and call
 * fillGrid.
 */
using synelix.subscription;
using dalbelix;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.navigation.historyOld;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.ui.troop_upgrade;
using dalbelix.ui.item_search;

namespace dalbelix.ui.alliance {
	public class AllianceWarBlockControl : TabsInterfaceWithUIGridContent {
		[SerializeField]
		private UnityEngine.GameObject goContent1;
		[SerializeField]
		private UnityEngine.GameObject goContent2;
		[SerializeField]
		private UnityEngine.GameObject goContent3;
        [SerializeField]
        private UnityEngine.GameObject goScrollView;
		[SerializeField]
		private UnityEngine.GameObject goGrid;
        /// <summary>
        /// Height passed to ResizeScrollViewOnMobiles at the end of ShowControl.
        /// </summary>
        const int SCROLL_TOP_OFFSET = 218;

		/// <summary>
		/// Selected tab, 1, 2 or 3, matching the cases in fillGrid; any other value leaves existing
		/// cards in place and only clears _newArmies and repositions the grid.
		/// </summary>
		private int _currentTab = 1;
		/// <summary>
		/// Page number per tab id, filled lazily by the arrow handlers; a tab with no entry counts
		/// as page 1.
		/// </summary>
		private Dictionary<int, int> _currentPage = new Dictionary<int, int>();
		/// <summary>
		/// Upper page bound used by arrowNextClick and arrowEndClick.
		/// </summary>
		private int _maxPages = 1;
        /// <summary>
        /// Read from the player's own city only in ShowControl; tab 2 cards are rebuilt only while
        /// it is above 0.
        /// </summary>
        private int intelligenceLevel;

		private List<ClanMember> _myClanMembers = new List<ClanMember>();
		private List<Army> _armiesFromClan = new List<Army>();
		/// <summary>
		/// Foreign armies heading for a clan member's main city; UpdateControl trims it further
		/// through removeUnderMaskArmies.
		/// </summary>
		private List<Army> _armiesAttackOnAlliance = new List<Army>();
		private List<Army> _armiesAlliance = new List<Army>();

		/// <summary>
		/// Army id to army for the cards now in the grid; compared with _newArmies to decide
		/// whether to rebuild, and cleared whenever the cards are removed.
		/// </summary>
		private Dictionary<int, Army> _currentArmies = new Dictionary<int, Army>();
		/// <summary>
		/// Scratch list, cleared and refilled by every fillGrid call.
		/// </summary>
		private List<Army> _newArmies = new List<Army>();

		/// <summary>
		/// Taken from goGrid in ShowControl, so HideControl and fillGrid need ShowControl to have
		/// run first.
		/// </summary>
		private UIGrid _currentGrid;

		const int pageSize = 20;

		private Control parentControl;

		public AllianceWarBlockControl() {
		}

		override public ControlType getType() {
			return ControlType.Interface;
		}

		override public void ShowControl() {
			_currentGrid = goGrid.GetComponent<UIGrid>();
			// Registers this control with seven data sources: clan members, armies, clans, users,
			// cities, city buildings and concealment.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Concealment);

            this._myClanMembers = ClanHelper.getClanMembersListByClanId(GameState.selfClanId);
            intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();

            // Unlike UpdateControl, every member's user record is requested here whether cached or
            // not, as long as the clan has members.
            List<int> myClanMembersUserIds = _myClanMembers.Select(x => x.UserId).ToList();
            if (myClanMembersUserIds.Count() > 0) {
                MyConn.GetData(DALBELIXDataSources.User, myClanMembersUserIds.ToArray());
            }
            
            // Only members whose user is already cached contribute a main city, so attacks on an
            // uncached member's city are left out until a later update rebuilds the list.
            List<int> myClanMembersCityIds = new List<int>();
            foreach(int userId in myClanMembersUserIds) {
                if (GameState.usersList.FindIndex(x => x.Id == userId) >= 0) {
                    myClanMembersCityIds.Add(getUserById(userId).MainCity);
                }
            }

            // Tab 1: members' armies that are not clan attacks and leave their home city,
            // excluding defence and scouting missions, stationed camp founding or field attacks,
            // and stationed armies sent as defence.
            this._armiesFromClan = GameState.armysList.Where(x => myClanMembersUserIds.Contains(x.UserId) && x.ClanAttack != 1 && x.HomeCityId != x.DestCityId && !(x.StationedCityId > 0 && x.MissionType == ArmyHelper.MISSION_TYPE_FOUND_CAMP) && !(x.StationedCityId > 0 && x.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD) && x.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE && !(x.StationedCityId > 0 && x.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE) && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING).ToList();

            // Tab 2: armies of non-members aimed at a member's main city, excluding scouting and
            // armies for which isArmyUnderConcealment is true.
            this._armiesAttackOnAlliance = GameState.armysList.Where(x => !myClanMembersUserIds.Contains(x.UserId) && myClanMembersCityIds.Contains(x.DestCityId) && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING && !x.isArmyUnderConcealment()).ToList();

            // Tab 3: members' clan-attack armies whose InitiatorArmyId is 0 and that leave their
            // home city, excluding scouting.
            this._armiesAlliance = GameState.armysList.Where(x => myClanMembersUserIds.Contains(x.UserId) && x.ClanAttack == 1 && x.InitiatorArmyId == 0 && x.HomeCityId != x.DestCityId && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING).ToList();

            // Ids to fetch; not deduplicated, so an id can appear once for each army that needs
            // it.
            List<int> userIds = new List<int>();
            List<int> cityIds = new List<int>();

            foreach(Army army in _armiesFromClan) {
                // For tabs 1 and 3 the target city's owner is needed; when the city itself is not
                // cached its owner cannot be read yet, so only the city is requested and the owner
                // is looked up on a later pass.
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0) {
                    cityIds.Add(army.DestCityId);
                    continue;
                }
                var enemyCity = getCityById(army.DestCityId);
                if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0) {
                    userIds.Add(enemyCity.UserId);
                }
            }

            // For incoming armies the user to fetch is the sender, army.UserId, so it is checked
            // whether or not the target city is cached, with no continue.
            foreach (Army army in _armiesAttackOnAlliance) {
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0) {
                    cityIds.Add(army.DestCityId);
                }

                if (GameState.usersList.FindIndex(x => x.Id == army.UserId) < 0) {
                    userIds.Add(army.UserId);
                }

                // When no building of the target city is cached, buildings of type 28 for that
                // city are requested.
                if (GameState.cityBuildingsList.FindIndex(x => x.CityId == army.DestCityId) < 0) {
                    MyConn.GetCityBuildingsByBuildingTypeAndCityId(28, army.DestCityId);
                }
            }
            
            foreach (Army army in _armiesAlliance) {
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0) {
                    cityIds.Add(army.DestCityId);
                    continue;
                }
                var enemyCity = getCityById(army.DestCityId);
                if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0) {
                    userIds.Add(enemyCity.UserId);
                }
            }

            if (userIds.Count() > 0) {
                MyConn.GetData(DALBELIXDataSources.User, userIds.ToArray());
            }

            if (cityIds.Count() > 0) {
                MyConn.GetData(DALBELIXDataSources.City, cityIds.ToArray());
            }

            // The base show runs only after the lists and data requests are set up.
            base.ShowControl();
            // Gives the scroll view panel the same depth as this control's panel before
            // registering it with ControlManager.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET);
		}

        override public void UpdateControl()
        {
            // With a clan id below 1 the view closes instead of rebuilding its lists.
            if (GameState.selfClanId < 1)
            {
                HideControl();
                return;
            }
            this._myClanMembers = ClanHelper.getClanMembersListByClanId(GameState.selfClanId);

            List<int> missingUsersList = new List<int>();

            List<int> missingCitiesList = new List<int>();

            List<int> missingClansList = new List<int>();

            List<int> myClanMembersUserIds = _myClanMembers.Select(x => x.UserId).ToList();
            List<int> myClanMembersCityIds = new List<int>();
            // Here only uncached member users are requested, and only cached ones add a main city.
            foreach (int userId in myClanMembersUserIds)
            {
                if (GameState.usersList.FindIndex(x => x.Id == userId) < 0)
                {
                    missingUsersList.Add(userId);
                }
                else
                {
                    myClanMembersCityIds.Add(getUserById(userId).MainCity);
                }
            }
            

            // Same three filters as in ShowControl, applied to the current armysList.
            this._armiesFromClan = GameState.armysList.Where(x => myClanMembersUserIds.Contains(x.UserId) && x.ClanAttack != 1 && x.HomeCityId != x.DestCityId && !(x.StationedCityId > 0 && x.MissionType == ArmyHelper.MISSION_TYPE_FOUND_CAMP) && !(x.StationedCityId > 0 && x.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD) && x.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE && !(x.StationedCityId > 0 && x.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE) && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING).ToList();

            this._armiesAttackOnAlliance = GameState.armysList.Where(x => !myClanMembersUserIds.Contains(x.UserId) && myClanMembersCityIds.Contains(x.DestCityId) && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING && !x.isArmyUnderConcealment()).ToList();

            this._armiesAlliance = GameState.armysList.Where(x => myClanMembersUserIds.Contains(x.UserId) && x.ClanAttack == 1 && x.InitiatorArmyId == 0 && x.HomeCityId != x.DestCityId && x.MissionType != ArmyHelper.MISSION_TYPE_SCOUTING).ToList();

            foreach (Army army in _armiesFromClan)
            {
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0)
                {
                    missingCitiesList.Add(army.DestCityId);
                    continue;
                }
                var enemyCity = getCityById(army.DestCityId);
                if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0)
                {
                    missingUsersList.Add(enemyCity.UserId);
                }
            }

            foreach (Army army in _armiesAttackOnAlliance)
            {
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0)
                {
                    missingCitiesList.Add(army.DestCityId);
                }

                if (GameState.usersList.FindIndex(x => x.Id == army.UserId) < 0)
                {
                    missingUsersList.Add(army.UserId);
                }
                else
                {
                    // For a cached attacker, its clan is requested when it is not in clansList;
                    // ShowControl does not do this.
                    int userClanId = getUserById(army.UserId).ClanId;
                    if (userClanId >= 0 && GameState.clansList.FindIndex(x => x.Id == userClanId) < 0)
                    {
                        missingClansList.Add(userClanId);
                    }
                }

                if (GameState.cityBuildingsList.FindIndex(x => x.CityId == army.DestCityId) < 0)
                {
                    MyConn.GetCityBuildingsByBuildingTypeAndCityId(28, army.DestCityId);
                }
            }
            
            foreach (Army army in _armiesAlliance)
            {
                if (GameState.citysList.FindIndex(x => x.Id == army.DestCityId) < 0)
                {
                    missingCitiesList.Add(army.DestCityId);
                    continue;
                }
                var enemyCity = getCityById(army.DestCityId);
                if (GameState.usersList.FindIndex(x => x.Id == enemyCity.UserId) < 0)
                {
                    missingUsersList.Add(enemyCity.UserId);
                }
            }

            // Requests are sent before fillGrid, so the grid drawn in this call uses only what is
            // already cached.
            if (missingUsersList.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.User, missingUsersList.ToArray());
            }
            if (missingClansList.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.Clan, missingClansList.ToArray());
            }
            if (missingCitiesList.Count() > 0)
            {
                MyConn.GetData(DALBELIXDataSources.City, missingCitiesList.ToArray());
            }

            // Must run before fillGrid so the filtered list is what tab 2 draws.
            if (_armiesAttackOnAlliance.Count > 0)
            {
                removeUnderMaskArmies();
            }

            fillGrid();

            base.UpdateControl();
        }

        // метод удаляет из списка атакующих наше государство армии, если они находятся под маскировкой
        void removeUnderMaskArmies()
        {
            // Copies the list and clears the field, then re-adds the armies it keeps, so the field
            // is not changed while being enumerated. An army is kept when getUserById gives an id
            // above 0 and its user has either no bonus of type 39 or one whose Stoped is not 0;
            // armies whose user lookup yields id 0 or less are dropped. Example: user A's army
            // with a type-39 bonus with Stoped 0 and user B's army with no such bonus leave only
            // B's army.
            List<Army> armiesAttackOnAlliance = new List<Army>();
            armiesAttackOnAlliance.AddRange(_armiesAttackOnAlliance);
            _armiesAttackOnAlliance.Clear();

            foreach (Army army in armiesAttackOnAlliance)
            {
                if (getUserById(army.UserId).Id > 0)
                {
                    if (GameState.userBonusList.Any(x => x.UserId == army.UserId && x.BonusType == 39))
                    {
                        UserBonus ub = GameState.userBonusList.Find(x => x.UserId == army.UserId && x.BonusType == 39);
                        Debug.Log(ub.BonusAmount.ToString());
                        if (ub.Stoped != 0)
                        {
                            _armiesAttackOnAlliance.Add(army);
                        }
                    }
                    else { _armiesAttackOnAlliance.Add(army); }

                }
            }
        }

		override public void HideControl() {
			// Clears the record and destroys every card before the base hide and ResetControl, so
			// nothing from this session stays in the grid.
			_currentArmies.Clear();
			foreach (Transform t in _currentGrid.GetComponent<UIGrid>().GetChildList()) {
				t.GetComponent<Control>().HideControl();
				t.GetComponent<Control>().RemoveControl();
			}
			base.HideControl();
			ResetControl();
		}

		public AllianceWarBlockControl SetParentControl(Control control) {
			// Only stored; returns this so calls can be chained.
			this.parentControl = control;
			return this;
		}
        
        override protected void FillGridWithData(int tabId, UIGrid grid, int tabGroup)
        {
			// The three grid callbacks ignore the passed grid, group and page and redraw
			// _currentGrid for the tab, so every page shows the same full list.
			_currentTab = tabId;
			fillGrid();
		}

		override protected void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page) {
			_currentTab = tabId;
			fillGrid();
		}


		override protected void SelectCardInGrid(int tabId, UIGrid grid) {
			_currentTab = tabId;
			fillGrid();
		}

		/// <summary>
		/// Builds _newArmies for the current tab. Cards are recreated only when
		/// armiesListsDifferForWarBlock returns true, and rows are numbered from 1.
		/// </summary>
		void fillGrid() {
			// Counts armies moved into _newArmies, then is reset and reused as the card index.
			int limit = 0;
			// Works on a copy so RemoveAt below does not alter the tab's source list.
			List<Army> armiesData = new List<Army>();
			switch(_currentTab) {
			case 1:
				armiesData.AddRange(_armiesFromClan);
				break;
			case 2:
				armiesData.AddRange(_armiesAttackOnAlliance);
				break;
			case 3:
				armiesData.AddRange(_armiesAlliance);
				break;
			}
			
			int count = armiesData.Count;
			_newArmies.Clear();
			switch(_currentTab) {
			case 1:
				// Tabs 1 and 3 move every army in order with no page cut, so limit ends equal to
				// count.
				for (; limit < count; limit++) {
					_newArmies.Add(armiesData[0]);
					armiesData.RemoveAt(0);
				}
				// When the lists differ, all cards are destroyed and recreated from _newArmies;
				// otherwise the existing cards stay as they are.
				if (ArmyHelper.armiesListsDifferForWarBlock(_currentArmies, _newArmies)) {
					foreach (Transform t in _currentGrid.GetComponent<UIGrid>().GetChildList()) {
						t.GetComponent<Control>().HideControl();
						t.GetComponent<Control>().RemoveControl();
					}
					_currentArmies.Clear();
					limit = 0;
					for (; limit < count ; limit++) {
						_currentGrid.gameObject.get<AllianceWarBlockAttackOnAlliesCard>().SetParentControl(this).SetRecord(_newArmies[limit], limit + 1).ShowControl();
						_currentArmies.Add(_newArmies[limit].Id, _newArmies[limit]);
					}
				}
				break;
			case 2:
				// Tab 2 drops clan-attack armies with InitiatorArmyId above 0 and keeps the rest
				// in order. Example: three incoming armies where the second has ClanAttack 1 and
				// InitiatorArmyId 7 leave the first and third, drawn as rows 1 and 2.
				while(armiesData.Count > 0) {
					Army a = armiesData[0];
					if (a.ClanAttack == 1 && a.InitiatorArmyId > 0) {
						armiesData.RemoveAt(0);
					} else {
						_newArmies.Add(armiesData[0]);
						armiesData.RemoveAt(0);
						limit++;
					}
				}
                // This tab loops over _newArmies.Count because dropped entries make it smaller
                // than count; with intelligenceLevel 0 no cards are removed or created.
                if(intelligenceLevel > 0 && ArmyHelper.armiesListsDifferForWarBlock(_currentArmies, _newArmies)) {
					foreach (Transform t in _currentGrid.GetComponent<UIGrid>().GetChildList()) {
						t.GetComponent<Control>().HideControl();
						t.GetComponent<Control>().RemoveControl();
					}
					_currentArmies.Clear();
					limit = 0;
					for (; limit < _newArmies.Count ; limit++) {
						_currentGrid.gameObject.get<AllianceWarBlockAlliesAttackCard>().SetParentControl(this).SetRecord(_newArmies[limit], limit + 1).ShowControl();
						_currentArmies.Add(_newArmies[limit].Id, _newArmies[limit]);
					}
				}
				break;
			case 3:
				for (; limit < count; limit++) {
					_newArmies.Add(armiesData[0]);
					armiesData.RemoveAt(0);
				}
				if (ArmyHelper.armiesListsDifferForWarBlock(_currentArmies, _newArmies)) {
					foreach (Transform t in _currentGrid.GetComponent<UIGrid>().GetChildList()) {
						t.GetComponent<Control>().HideControl();
						t.GetComponent<Control>().RemoveControl();
					}
					_currentArmies.Clear();
					limit = 0;
					for (; limit < count ; limit++) {
						// Tab 3 cards get their position through SetBg rather than as a second
						// SetRecord argument.
						_currentGrid.gameObject.get<AllianceWarBlockAllianceAttackCard>().SetParentControl(this).SetRecord(_newArmies[limit]).SetBg(limit+1).ShowControl();
						_currentArmies.Add(_newArmies[limit].Id, _newArmies[limit]);
					}
				}
				break;
			}
			// Runs on every call, even when cards were kept, so the scroll view returns to its
			// start each time.
			_currentGrid.Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		override protected string getPageLabelText(ManagedLabel mLabel) {
			// Falls back to "1" for a tab that has no stored page.
			if (!(_currentPage.ContainsKey(_currentTab))) {
				return "1";
			}
			return _currentPage[_currentTab].ToString();
		}

		/// <summary>
		/// Each arrow handler first stores page 1 for a tab seen for the first time, then calls
		/// SetPage and returns true only when the page changes; on page 1 the previous and begin
		/// arrows return false.
		/// </summary>
		override protected bool arrowPreviousClick(GameObject go) {
			if (!_currentPage.ContainsKey(_currentTab)) _currentPage[_currentTab] = 1;
			if (_currentPage[_currentTab] > 1) {
				SetPage(_currentTab, _currentPage[_currentTab]-1);
				return true;
			}
			return false;
		}

		override protected bool arrowNextClick(GameObject go) {
			if (!_currentPage.ContainsKey(_currentTab)) _currentPage[_currentTab] = 1;
			// Moves forward only while below _maxPages; with _maxPages 1 and page 1 it returns
			// false.
			if (_currentPage[_currentTab] < _maxPages) {
				SetPage(_currentTab, _currentPage[_currentTab]+1);
				return true;
			}
			return false;
		}

		override protected bool arrowBeginClick(GameObject go) {
			if (!_currentPage.ContainsKey(_currentTab)) _currentPage[_currentTab] = 1;
			if (_currentPage[_currentTab] != 1) {
				SetPage(_currentTab, 1);
				return true;
			}
			return false;
		}

		override protected bool arrowEndClick(GameObject go) {
			if (!_currentPage.ContainsKey(_currentTab)) _currentPage[_currentTab] = 1;
			// Jumps to _maxPages whenever the current page differs from it, in either direction.
			if (_currentPage[_currentTab] != _maxPages) {
				SetPage(_currentTab, _maxPages);
				return true;
			}
			return false;
		}
	}
}
