/*
 * Runs the alliance help window with three tabs: speed up clanmates' queues, reinforce clanmates'
 * cities, and send them resources. Each tab has its own paginated grid of AllianceHelpCard rows.
 * ShowControl subscribes the window to five data sources under the UpdateControl name and then
 * calls UpdateControl. UpdateControl requests any users or capital cities that are not loaded yet
 * and returns early. Once they are loaded, it builds the list for the active tab, counts the
 * pages, and fills the grid. The arrow handlers change only the page slice through SetPage,
 * reusing the lists from the last UpdateControl.
 */
using System.Linq;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.alliance {
    class AllianceHelpControl : Control {
        [SerializeField] private UISprite spriteControlCloseButton;
        [SerializeField] private GameObject goGrid;
        [SerializeField] private GameObject goBottomPanel;
        [SerializeField] private GameObject goGridSpeedUp;
        [SerializeField] private GameObject goScrollView1;
        [SerializeField] private GameObject goScrollView;

        public const int TAB_TYPE_ACCELERATE = 1;
        public const int TAB_TYPE_REINFORCE = 2;
        public const int TAB_TYPE_RESOURCE = 3;

        /// <summary>
        /// Page sizes per tab: the speed-up grid holds 9 rows and the two other grids hold 10.
        /// UpdateControl overwrites the initial 20 in _maxItemsOnPage.
        /// </summary>
        private const int PAGE_SIZE_ACCELERATE = 9;
        private const int PAGE_SIZE_REINFORCE_RESOURCE = 10;

        private int _currentTabId = 0;

        private Control _parentControl;

        private int _maxItemsOnPage = 20;
        private int _currentPage = 1;
        private int _maxPages = 1;

        private System.Collections.Generic.List<User> _usersList = new System.Collections.Generic.List<User>();
        private System.Collections.Generic.List<ClanMateHelpRecord> _accelerateHelpRecords = new System.Collections.Generic.List<ClanMateHelpRecord>();
        private System.Collections.Generic.List<ClanMember> _clanMembers = new System.Collections.Generic.List<ClanMember>();

        /// <summary>
        /// Holds the keys for the visible page. These are queueId for the speed-up tab, army Id for
        /// the reinforce tab, and user Id for the resource tab. Each fill method looks its items up
        /// again by these keys.
        /// </summary>
        private System.Collections.Generic.List<int> _recordssOnCurrentPage = new System.Collections.Generic.List<int>();

        private System.Collections.Generic.List<Army> _needReinforceAttacks = new System.Collections.Generic.List<Army>();
        /// <summary>
        /// Cards created for the current page. clearGrid removes them before every refill so rows
        /// don't pile up.
        /// </summary>
        private System.Collections.Generic.List<Control> cards = new System.Collections.Generic.List<Control>();

        public UIToggle[] _tabs;

        /// <summary>
        /// Set again on each ShowControl so that the first reinforce pass always requests building
        /// data.
        /// </summary>
        private bool isFirstReinforcesShow = true;
        public override ControlType getType() {
            return ControlType.Interface;
        }
        public AllianceHelpControl SetParentControl(Control control) {
			_parentControl = control;
			return this;
		}
		public void onSelectTab(UIToggle toggle) {
			if (toggle.value) {
				_currentTabId = -1;
				// The tab id is the part of the toggle's object name after the first underscore.
				// For example, "Tab_2" splits into "Tab" and "2", giving 2. A suffix that isn't a
				// number leaves 0, which matches no tab. The speed-up tab also sends a request
				// with the clan id, and any tab switch resets to page 1.
				int.TryParse(toggle.gameObject.name.Split(new[] { '_' }, 2)[1], out _currentTabId);
				Debug.Log(string.Format("On Select tab #{0}", _currentTabId));
				_currentPage = 1;

				if (_currentTabId == TAB_TYPE_ACCELERATE) {
					WrapperHelper.wrapperRequest(2195, GameState.selfClanId.ToString());
                }
				UpdateControl();
			}
		}
		public override void ShowControl() {
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");

			MyConn.GetData(DALBELIXDataSources.ClanMember, new[] { GameState.selfClanId });

			base.ShowControl();
			// The two scroll-view panels take the window's depth and are registered with
			// ControlManager, so the cards draw at the window's level.
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());
			goScrollView1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView1.GetComponent<UIPanel>());
            isFirstReinforcesShow = true;
			UpdateControl();
		}

		public override void UpdateControl() {
			// A player without a clan (id below 1) gets the window closed instead of an empty
			// list.
			if (GameState.selfClanId < 1) {
				HideControl();
				return;
            }
			var needLoad = new System.Collections.Generic.List<int>();
			var usersIds = new System.Collections.Generic.List<int>();
			var citiesIds = new System.Collections.Generic.List<int>();

			_usersList.Clear();
			_clanMembers.Clear();

			_clanMembers = ClanHelper.getClanMembersListByClanId(GameState.selfClanId);
			_clanMembers = _clanMembers.OrderByDescending(x => x.Rang).ToList();
			
			// The player's own entry is excluded. The remaining members keep the descending rank
			// order applied just above.
			usersIds = _clanMembers.Where(x =>
				x.UserId != GameState.selfUserId
				).Select(x => x.UserId).ToList();
			_maxItemsOnPage = _currentTabId == TAB_TYPE_ACCELERATE ? PAGE_SIZE_ACCELERATE : PAGE_SIZE_REINFORCE_RESOURCE;
			
			foreach (int userId in usersIds) {

				if (GameState.usersList.FindIndex(x => x.Id == userId) < 0) {
					needLoad.Add(userId);
                } else {
					User user = getUserById(userId);
					if (getCityById(user.Capital).Id < 1) {
						citiesIds.Add(user.Capital);
                    }
					if (_usersList.Exists(x => x.Id == user.Id)) {
						_usersList.Remove(user);
                    }
					_usersList.Add(user);
                }
            }

			// Missing users are loaded first, then missing capitals. Each branch returns without
			// filling a grid, on the understanding that the subscribed data sources call
			// UpdateControl again when the data arrives.
			if (needLoad.Count() > 0) {
				MyConn.GetData(DALBELIXDataSources.User, needLoad.ToArray());
                return;
			}

			if (citiesIds.Count() > 0) {
				MyConn.GetData(DALBELIXDataSources.City, citiesIds.ToArray());
                return;
			}

			switch (_currentTabId) {
				case TAB_TYPE_ACCELERATE:
					_accelerateHelpRecords = GameState.clanmateHelpRecords;
					// Ceiling division with at least one page. For example, 23 records with 9 per
					// page give ceil(2.56) = 3 pages, and an empty list still counts as 1 page.
					_maxPages = _accelerateHelpRecords.Count > 0 ? Mathf.CeilToInt((float)_accelerateHelpRecords.Count / (float)_maxItemsOnPage) : 1;
					fillAccelerateGrid();
                    break;
				case TAB_TYPE_REINFORCE:
					var myCities = GameState.citysList.Where(x => x.UserId == GameState.selfUserId).Select(x => x.Id).ToList();

					// Keeps armies flagged as needing help from this clan that are not on a
					// comeback mission and are not heading to one of the player's own cities.
					_needReinforceAttacks = GameState.armysList.FindAll(army => army.NeedClanHelp == GameState.selfClanId && army.MissionType != ArmyHelper.MISSION_TYPE_COMEBACK && !myCities.Contains(army.DestCityId));

					_maxPages = _needReinforceAttacks.Count > 0 ? Mathf.CeilToInt((float)_needReinforceAttacks.Count / (float)_maxItemsOnPage) : 1;

					var collPointIds = GameStateStatic.buildingsDict.Values
						.Where(building => building.FType == 8)
						.Select(building => building.Id)
						.ToList();

					foreach (Army army in _needReinforceAttacks) {
                        if (isFirstReinforcesShow) {
							subscribeToForeignData("city_building", "city_id", army.DestCityId.ToString());
                        }
						// For each destination city, buildings of type 8 are requested when
						// cityBuildingsList has no entry for that city among collPointIds. The
						// isFirstReinforcesShow flag forces this request and the foreign-data
						// subscription on the pass after ShowControl. The card's troop count
						// depends on this data.
						if (GameState.cityBuildingsList.FindIndex(x => x.CityId == army.DestCityId && collPointIds.Contains(x.BuildingId)) < 0 || isFirstReinforcesShow) {
							MyConn.GetCityBuildingsByBuildingTypeAndCityId(8, army.DestCityId);
							isFirstReinforcesShow = false;
                        }
                    }

					fillReinforceGrid();
                    break;
				case TAB_TYPE_RESOURCE:
					_maxPages = _usersList.Count > 0 ? Mathf.CeilToInt((float)_usersList.Count / (float)_maxItemsOnPage) : 1;
					fillSendResourcesGrid();
                    break;
            }

			base.UpdateControl();
		}

		private void fillAccelerateGrid() {
			clearGrid();
			chooseUsersOnCurrentPage();
			int i = 0;
			foreach (int helpRecordId in _recordssOnCurrentPage) {
				// Find returns the first record with that queueId. The card is built from it, and
				// its position i sets the row stripe.
				ClanMateHelpRecord helpRecord = _accelerateHelpRecords.Find(u => u.queueId == helpRecordId);
				AllianceHelpCard item = Controls.get<AllianceHelpCard>(goGridSpeedUp).SetAccelerateCard(helpRecord, this, i++);
				item.ShowControl();
				cards.Add(item);
            }
			goGridSpeedUp.GetComponent<UIGrid>().Reposition();
			goScrollView1.GetComponent<UIScrollView>().ResetPosition();
		}

		private void fillSendResourcesGrid() {
			clearGrid();
			chooseUsersOnCurrentPage();

			int i = 0;
			foreach (int userId in _recordssOnCurrentPage) {
				User user = _usersList.Find(u => u.Id == userId);
                // This skips the player's own user. The list built in UpdateControl already
                // excludes that user, so in practice the check never removes a row.
                if (user.Id != GameState.selfUserId) {
                    AllianceHelpCard item = Controls.get<AllianceHelpCard>(goGrid).SetSendResourcesCard(user, this, i++);
                    item.ShowControl();
                    cards.Add(item);
                }
            }
			goGrid.GetComponent<UIGrid>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		private void fillReinforceGrid() {
			clearGrid();
			chooseUsersOnCurrentPage();

			int i = 0;
			foreach (int armyId in _recordssOnCurrentPage) {
				Army army = _needReinforceAttacks.Find(a => a.Id == armyId);
				AllianceHelpCard item = Controls.get<AllianceHelpCard>(goGrid).SetReinforceCard(army, this, i++);
				item.ShowControl();
				cards.Add(item);
            }
			goGrid.GetComponent<UIGrid>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		private void clearGrid() {
			foreach (Control card in cards) {
				card.RemoveControl();
            }
			cards.Clear();
		}
		/// <summary>
		/// Closing clears the cards and then resets the tabs, so the next opening starts on the tab
		/// whose name ends in 1.
		/// </summary>
		public override void HideControl() {
			clearGrid();
			base.HideControl();
			ResetControl();
		}
		public override void ResetControl() {
			foreach (UIToggle tab in _tabs) {
				if (null == tab) {
				    continue;
				}
				tab.ResetControl();
				tab.GetComponent<UIToggledObjects>().ResetControl();
			    int idd = -1;
				// Uses the same name-suffix parsing as onSelectTab. Only the tab numbered 1 is
				// marked as active on start and switched on.
				int.TryParse(tab.gameObject.name.Split(new char[] { '_' }, 2)[1], out idd);
				if (idd == 1) {
					tab.startsActive = true;
				    tab.value = true;
				}
			}
			base.ResetControl();
		}

		private void chooseUsersOnCurrentPage() {
			_recordssOnCurrentPage.Clear();
			switch (_currentTabId) {
				case TAB_TYPE_ACCELERATE:
					// One page is the slice starting at (page − 1) × size. For example, page 3
					// with size 9 skips 18 and takes up to 9, so 23 records leave 5 on that page.
					_recordssOnCurrentPage.AddRange(_accelerateHelpRecords.Skip((_currentPage - 1) * _maxItemsOnPage).Take(_maxItemsOnPage).Select(record => record.queueId));
                    break;
				case TAB_TYPE_REINFORCE:
					_recordssOnCurrentPage.AddRange(_needReinforceAttacks.Skip((_currentPage - 1) * _maxItemsOnPage).Take(_maxItemsOnPage).Select(record => record.Id));
                    break;
				case TAB_TYPE_RESOURCE:
					_recordssOnCurrentPage.AddRange(_usersList.Skip((_currentPage - 1) * _maxItemsOnPage).Take(_maxItemsOnPage).Select(user => user.Id));
                    break;
            }
        }

		private string getPageLabelText(ManagedLabel mLabel) {
			return _currentPage.ToString();
		}

		protected bool arrowPreviousClick(GameObject go) {
			// Each arrow handler returns true only when the page actually changes. These checks
			// keep the page between 1 and _maxPages.
			if (_currentPage > 1) {
				SetPage(_currentPage - 1);
                return true;
			}
			return false;
		}

		protected bool arrowNextClick(GameObject go) {
			if (_currentPage < _maxPages) {
				SetPage(_currentPage + 1);
                return true;
			}
			return false;
		}
		protected bool arrowBeginClick(GameObject go) {
			if (_currentPage != 1) {
				SetPage(1);
                return true;
            }
			return false;
		}

		protected bool arrowEndClick(GameObject go) {
			if (_currentPage != _maxPages) {
				SetPage(_maxPages);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Refills only the active tab's grid from the stored lists without reloading data, and
		/// then marks the control as changed.
		/// </summary>
		private void SetPage(int page) {
			_currentPage = page;
			switch (_currentTabId) {
				case TAB_TYPE_ACCELERATE:
					fillAccelerateGrid();
					break;
				case TAB_TYPE_REINFORCE:
					fillReinforceGrid();
					break;
				case TAB_TYPE_RESOURCE:
					fillSendResourcesGrid();
					break;
			}
            SetControlChanged();
		}

		protected string getLimitInfoLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			// Displays, for example, "LIMIT: 3/10" from the player's own help count and clan
			// maximum. Only the LIMIT text is shown when the player's clan member record has no
			// positive Id.
			return GameState.selfClanMember.Id > 0 ? string.Format("{0}: {1}/{2}", Localization.Get("LIMIT")
				, GameState.selfClanMember.MyHelpCount, GameState.selfClanMember.getMaxClanHelpCount()) : Localization.Get("LIMIT"); 
		}

        protected string getRespectPointsLabelText(ManagedLabel mLabel) {
            return string.Format("{0} {1}", Localization.Get("RESPECT_POINTS_COLON"), GameState.selfUser.Respect);
        }

		protected bool helpAllButtonClick(GameObject go) {
			// Sends every stored type 1 record through the building action and every type 2 record
			// through the science action, one batch each. Empty groups are skipped, and records of
			// any other type are not sent.
			System.Collections.Generic.List<ClanMateHelpRecord> accelerateRecords = _accelerateHelpRecords.FindAll(record => record.type == 1);
			System.Collections.Generic.List<ClanMateHelpRecord> reserchRecords = _accelerateHelpRecords.FindAll(record => record.type == 2);
			if (accelerateRecords.Count > 0)
			    communication.action.Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE.create(accelerateRecords);
			if (reserchRecords.Count > 0)
			    communication.action.Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE.create(reserchRecords);
			return true;
		}
		protected string getMarchesAvaliableCountLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityBuilding, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);

			Building marchHallBuild = GameState.selfCity.getBuildingInCityByType(8);
			int maxArmyCount = GameState.selfCity.GetMaxArmyCount(false);
			// Free marches are the maximum minus the armies whose home is the selected city. For
			// example, a maximum of 5 with 2 armies out shows "3/5".
			int userArmyCount = GameState.armysList.FindAll(army => army.HomeCityId == GameState.selfCityId).Count();

			return string.Format("{0} {1}/{2}", Localization.Get("AVAILABLE_MARCHES_COLON"), maxArmyCount - userArmyCount, maxArmyCount);
		}
	}
}
