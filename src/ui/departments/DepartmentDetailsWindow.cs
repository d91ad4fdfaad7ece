/*
 * Shows the detail panel for a room picked in the departments list, and starts building or buying
 * it. SetRoom stores the room and derives _roomNextLevel, which is the level a build or buy would
 * produce. The label callbacks read these fields to render the name, level texts, descriptions and
 * cost/stock pairs for each resource. The build and buy clicks send Action_WRAPPER_ROOM_START for
 * _roomNextLevel, after checking resources or crystals respectively. ShowControl needs
 * parentControl set, because it copies the parent's panel depth. Closing goes through the parent
 * DepartmentsWindow.
 */
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.additional_info;
using dalbelix.ui.bank;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.ui.departments
{
    public class DepartmentDetailsWindow : Control
    {
        [SerializeField]
        private UISprite spriteBGPanel;
        [SerializeField]
        private UISprite spriteDepartmentImage;
        [SerializeField]
        private GameObject goImagePanel;
        [SerializeField]
        private GameObject goCurrentLevelIcon;
        [SerializeField]
        private UISprite spriteNextLevelIcon;
        [SerializeField]
        private GameObject goCurrentLevelDescription;
        [SerializeField]
        private GameObject goNextLevelPanel;
        [SerializeField]
        private GameObject goNextLevelDescription;
        [SerializeField]
        private GameObject goLevelDescriptionPanel;
        [SerializeField]
        private GameObject goLevelDescriptionTable;
        [SerializeField]
        private GameObject goBottomPanel;
        [SerializeField]
        private UISprite spriteBlockedPanelCenterHex;

        private const int TABS_HEIGHT = 110; //меняет выстоту скролл вью на таблетах и мобилках

        /// <summary>
        /// _room is the room as selected, and _roomNextLevel is the build target derived from it.
        /// </summary>
        private Room _room;
        private City _city;
        private Room _roomNextLevel;
		private List<RoomRestriction> _restrictions = new List<RoomRestriction>();
        private Control parentControl;
		private bool _roomInCity = false;

        public override ControlType getType()
        {
            return ControlType.Window;
        }

        /// <summary>
        /// For a room already in the city, _roomNextLevel is its next level. For an unbuilt room,
        /// the room itself is the target, so both fields refer to the same level.
        /// </summary>
        public void SetRoom(Room room, bool roomInCity)
        {
            _city = GameState.selfCity;
			_room = room;
			_roomInCity = roomInCity;
            string image = null;
            image = _room.GetImage();
            KHAWUIHelper.setControlImageAndRestrictImageSize(spriteDepartmentImage, image);


            _roomNextLevel = roomInCity ? _room.NextLevel() : _room;

            spriteDepartmentImage.transform.localPosition = RoomHelper.getBuildingImagePositionNewByType(_room.FType);


        }

        public void SetLevelDescriptionPanel()
        {
            // The next-level panel appears only when a next level exists (Id above 0) and the room
            // is built. The table is repositioned in both branches so its rows reflow after the
            // panel's visibility changes.
            if (_roomNextLevel.Id > 0 && _roomInCity)
            {
                goNextLevelPanel.SetActive(true);
                spriteNextLevelIcon.UpdateAnchors();
                KHAWUIHelper.SetSpriteBlockedForMobile(true, spriteNextLevelIcon.gameObject);
                goLevelDescriptionTable.GetComponent<UITable>().Reposition();
            }
            else
            {
                goNextLevelPanel.SetActive(false);
                KHAWUIHelper.SetSpriteBlockedForMobile(false, spriteNextLevelIcon.gameObject);
                goLevelDescriptionTable.GetComponent<UITable>().Reposition();
            }
			// The current-level icon is grayed for a room not yet in the city.
			if (_roomInCity == false)
			{
				KHAWUIHelper.SetSpriteGray(true, goCurrentLevelIcon);
			}
			else
			{
				KHAWUIHelper.SetSpriteGray(false, goCurrentLevelIcon);
			}
        }

        public override void ShowControl()
        {
            base.ShowControl();

            // The three sub-panels take the parent's depth so they draw on the parent's layer;
            // this fails unless SetParentControl ran first.
            MainScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            goImagePanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            goLevelDescriptionPanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goImagePanel.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goLevelDescriptionPanel.GetComponent<UIPanel>(), false);

            //reset scroll bar

            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();

			// Runs last so that the next-level panel matches the room stored by SetRoom.
			SetLevelDescriptionPanel();
        }

        public DepartmentDetailsWindow SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        protected override bool controlCloseButtonClick(GameObject go)
        {
            // Closing is routed through the parent DepartmentsWindow rather than hiding this
            // control directly.
            DepartmentsWindow parent = this.getParent<DepartmentsWindow>();
            parent.CloseDetailInfo();
            return true;
        }

        private bool departmentFAQButtonClick(GameObject go)
        {
			// A room with Id below 1 is treated as empty throughout: label callbacks return null
			// and clicks return false.
			if (_room.Id < 1)
			{
				return false;
			}
            Controls.get<AdditionalInfoControl>().SetRoom(_room).ShowControl();
            return true;
        }

        private string getNameLabelText(ManagedLabel mLabel)
        {
			if (_room.Id < 1)
			{
				return null;
			}
			return _room.GetName();
        }

		private string getDescriptionLabelText(ManagedLabel mLabel)
		{
			if (_room.Id < 1)
			{
				return null;
			}
			return _room.GetDescriptionAdd();
		}

        private string getLevelCountText(ManagedLabel mLabel)
        {
			if (_room.Id < 1)
			{
				return null;
			}
			return _room.Level.ToString();
        }

        private string getNextLevelCountText(ManagedLabel mLabel)
        {
            // Next-level texts stay empty unless the room is built and a next level exists.
            if (_roomNextLevel.Id < 1 || _roomInCity == false)
            {
                return null;
            }
			return _roomNextLevel.Level.ToString();
        }
        

        private string getCurrentLevelTxtText(ManagedLabel mLabel)
        {
			if (_room.Id < 1)
			{
				return null;
			}
			// An unbuilt room is itself the level to be built, so its level is labelled as the
			// next one.
			if (_roomInCity == false)
			{
				return Localization.Get("NEXT_LEVEL") + " (" + _room.Level + "):";
			}
			return Localization.Get("CURRENT_LEVEL") + " (" + _room.Level + "):";
        }

		private string getNextLevelTxtText(ManagedLabel mLabel)
		{
            if (_roomNextLevel.Id < 1 || _roomInCity == false)
            {
                return null;
            }
			return Localization.Get("NEXT_LEVEL") + " (" + _roomNextLevel.Level + "):";
			
		}

        private string getCurrentLevelDescriptionText(ManagedLabel mLabel)
        {
			if (_room.Id < 1)
			{
				return null;
			}
			return _room.GetDescription();
        }

		private string getNextLevelDescriptionText(ManagedLabel mLabel)
		{
            if (_roomNextLevel.Id < 1 || _roomInCity == false)
            {
                return null;
            }
			return _roomNextLevel.GetDescription();
		}

		/// <summary>
		/// Each resource text is cost/stock. At max level the current room's cost is used,
		/// otherwise the next level's cost. Stock gets the red color tag only when cost is above
		/// zero and above stock. For example, cost 1500 with stock 1200 is marked, while cost 0
		/// never is.
		/// </summary>
		private string getFuelCountText(ManagedLabel mLabel)
		{
			if (_roomNextLevel.Id < 1)
			{
				return null;
			}
			int roomCost = 0;
			if (_room.Level == _room.GetMaxLevel())
			{
				roomCost = _room.GetCostFuel();
			}
			else
			{
				roomCost = _roomNextLevel.GetCostFuel();
			}
			long storeFuel = _city.getStoreFuel();
			string store = roomCost > 0 && roomCost > _city.getStoreFuel() ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(storeFuel)) : DALBELIXHelper.AsQuantityString(storeFuel);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(roomCost), store);
		}

		/// <summary>
		/// Same cost/stock pattern as the fuel text, for energy.
		/// </summary>
		private string getEnergyCountText(ManagedLabel mLabel)
		{
			if (_roomNextLevel.Id < 1)
			{
				return null;
			}
			int roomCost = 0;
			if (_room.Level == _room.GetMaxLevel())
			{
				roomCost = _room.GetCostEnergy();
			}
			else
			{
				roomCost = _roomNextLevel.GetCostEnergy();
			}
			long storeEnergy = _city.getStoreEnergy();
			string store = roomCost > 0 && roomCost > _city.getStoreEnergy() ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(storeEnergy)) : DALBELIXHelper.AsQuantityString(storeEnergy);
			return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(roomCost), store);
		}

		/// <summary>
		/// Same cost/stock pattern as the fuel text, for metal.
		/// </summary>
		private string getMetalCountText(ManagedLabel mLabel)
		{
			if (_roomNextLevel.Id < 1)
			{
				return null;
			}
			int roomCost = 0;
			if (_room.Level == _room.GetMaxLevel())
			{
				roomCost = _room.GetCostMetal();
			}
			else
			{
				roomCost = _roomNextLevel.GetCostMetal();
			}
			long storeMetal = _city.getStoreMetal();
			string store = roomCost > 0 && roomCost > _city.getStoreMetal() ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(storeMetal)) : DALBELIXHelper.AsQuantityString(storeMetal);
            return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(roomCost), store);
		}


		/// <summary>
		/// Same cost/stock pattern as the fuel text, for money.
		/// </summary>
		private string getMoneyCountText(ManagedLabel mLabel)
		{
			if (_roomNextLevel.Id < 1)
			{
				return null;
			}
			int roomCost = 0;
			if (_room.Level == _room.GetMaxLevel())
			{
				roomCost = _room.GetCostMoney();
			}
			else
			{
				roomCost = _roomNextLevel.GetCostMoney();
			}
			long storeMoney = _city.getStoreMoney();
            string store = roomCost > 0 && roomCost > _city.getStoreMoney() ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(storeMoney)) : DALBELIXHelper.AsQuantityString(storeMoney);
            return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(roomCost), store);
		}


		/// <summary>
		/// Same cost/stock pattern as the fuel text, for plastic.
		/// </summary>
		private string getPlasticCountText(ManagedLabel mLabel)
		{
			if (_roomNextLevel.Id < 1)
			{
				return null;
			}
			int roomCost = 0;
			if (_room.Level == _room.GetMaxLevel())
			{
				roomCost = _room.GetCostPlastic();
			}
			else
			{
				roomCost = _roomNextLevel.GetCostPlastic();
			}
			long storeGlass = _city.getStorePlastic();
            string store = roomCost > 0 && roomCost > _city.getStorePlastic() ? string.Format("[ED1C24]{0}[-]", DALBELIXHelper.AsQuantityString(storeGlass)) : DALBELIXHelper.AsQuantityString(storeGlass);
            return string.Format("{0}/{1}", DALBELIXHelper.AsQuantityString(roomCost), store);
		}

        private bool accelerationButtonClick(GameObject go)
        {
			if (_room.Id < 1)
			{
				return false;
			}
			// The queue entry depends on what is being built. For a room in the city it is the
			// entry for its next level; otherwise it is the entry for the room itself. Both
			// lookups are filtered by this control's CityId.
			if (_city.rooms().ContainsKey(_room.FType))
			{
				int id = GameState.cityQueueRoomsList.Find(x => x.RoomId == _roomNextLevel.Id && x.CityId == CityId).Id;
				Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(5, id).ShowControl();
			}
			else
			{
				int id2 = GameState.cityQueueRoomsList.Find(x => x.RoomId == _room.Id && x.CityId == CityId).Id;
				Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(5, id2).ShowControl();
			}
			return true;
        }

        private string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_room.Id < 1)
            {
                return null;
            }
            // Shows the build time as returned by the room, with no formatting.
            return _room.GetBuildingTime().ToString();
        }

        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            // The subscriptions are added before the Id check, so the label stays tied to user,
            // city and productivity data even while the room is empty.
            mLabel.AddSubsciption(DALBELIXDataSources.User, _userId);
            mLabel.AddSubsciption(DALBELIXDataSources.City, CityId);
            mLabel.AddSubsciption(DALBELIXDataSources.CityProductivity, 0);
            if (_room.Id < 1)
            {
                return null;
            }
            long goldDynamicCost = getCity().getGoldDynamicCost(_room);
            // The crystal cost turns red only when it is above zero and above the user's Money.
            if (goldDynamicCost > 0 && goldDynamicCost > getUser().Money)
            {
                mLabel.lbl.color = Color.red;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }
            return DALBELIXHelper.getFormattedNumber(goldDynamicCost);
        }


        private bool buildDepartmentButtonClick(GameObject go)
        {
            if (_room.Id < 1)
            {
                return false;
            }

            // On a resource shortfall, the assistant points to the treasury and no action is sent.
            // This path passes 0 as the last argument, where buyButtonClick passes 1.
            if (CheckBuildState())//проверка на недостаток сырья
            {
                return Action_WRAPPER_ROOM_START.create(GameState.selfCityId, _roomNextLevel.Id, _room.FType, 0);
            }
            else
            {
                Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), 
                    Localization.Get("TREASURY"), Controls.get<TreasureLightControl>().SetCategory(1))
                    .ShowControl();
            }
            return true;
        }

        private bool buyButtonClick(GameObject go)
        {
            if (_room.Id < 1)
            {
                return false;
            }
            long goldDynamicCost;
            // The price is for the next level when the room is built and below max level;
            // otherwise it is the price of _room itself.
            if (_city.rooms().ContainsKey(_room.FType) && _room.Level != _room.GetMaxLevel())
            {
                goldDynamicCost = getCity().getGoldDynamicCost(_roomNextLevel);
            }
            else
            {
                goldDynamicCost = getCity().getGoldDynamicCost(_room);
            }
            // Too few crystals opens the assistant pointing to the bank and still returns true.
            // The action is sent only when Money covers the cost.
            if (goldDynamicCost > getUser().Money)
            {
                Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), 
                    Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this))
                    .ShowControl();                
                return true;
            }
            return Action_WRAPPER_ROOM_START.create(GameState.selfCityId, _roomNextLevel.Id, _room.FType, 1);
        }

        /// <summary>
        /// Compares fuel, energy, metal, money and plastic costs of _roomNextLevel against city
        /// stock in that order, returning false on the first shortfall. A cost of zero or less
        /// always passes.
        /// </summary>
        private bool CheckBuildState()
        {
            int roomCost = _roomNextLevel.GetCostFuel();
            if (roomCost > 0 && roomCost > getCity().getStoreFuel())
            {
                return false;
            }
            roomCost = _roomNextLevel.GetCostEnergy();
            if (roomCost > 0 && roomCost > getCity().getStoreEnergy())
            {
                return false;
            }
            roomCost = _roomNextLevel.GetCostMetal();
            if (roomCost > 0 && roomCost > getCity().getStoreMetal())
            {
                return false;
            }
            roomCost = _roomNextLevel.GetCostMoney();
            if (roomCost > 0 && roomCost > getCity().getStoreMoney())
            {
                return false;
            }
            roomCost = _roomNextLevel.GetCostPlastic();
            if (roomCost > 0 && roomCost > getCity().getStorePlastic())
            {
                return false;
            }
            return true;
        }
    }
}
