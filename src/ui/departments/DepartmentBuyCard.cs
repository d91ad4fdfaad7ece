/*
 * Drives one card in the departments slider for a single room type. SetRoom resets the card,
 * decides which level's restrictions apply, and then shows at most one state: max level reached,
 * blocked by unmet restrictions, or a countdown for a room in the production queue. UpdateControl
 * re-reads the city's rooms so that a built room shows its current level. Toggling the card, or
 * clicking it for info, passes the room to the parent DepartmentsWindow detail panel, so
 * SetParentControl must run before any toggle.
 */
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.ui.departments
{
    public class DepartmentBuyCard : Control
    {
        [SerializeField]
        private ManagedLabel lblNameLabel;
        [SerializeField]
        private UISprite spriteCardImage;
		[SerializeField]
		private GameObject goBlockImage;
		[SerializeField]
		private GameObject goLevelMaxImage;
        [SerializeField]
        private GameObject goTime;
        [SerializeField]
        private GameObject goProgressTimeLabel;
        private Room _room = Defaults.Room;
		private List<RoomRestriction> _restrictions = new List<RoomRestriction>();
		/// <summary>
		/// Counts the unmet restrictions for the level that would be built next; any value above
		/// zero marks the card blocked.
		/// </summary>
		private int _neededRestrictionsCount = 0;
		private bool _roomInCity = false;
        public int roomType;
        private Control parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// inCity is an int flag, and only 1 means the room is in the city. Each call first hides
        /// all three indicators and unblocks the sprite, so a reused card keeps no state from an
        /// earlier room.
        /// </summary>
        public DepartmentBuyCard SetRoom(Room room, int inCity)
        {
            goTime.SetActive(false);
            goLevelMaxImage.SetActive(false);
			goBlockImage.SetActive(false);
			_roomInCity = (inCity == 1);
            KHAWUIHelper.SetSpriteBlocked(false, spriteCardImage.gameObject);
            _room = room;
            roomType = _room.FType;
            KHAWUIHelper.setControlImageAndRestrictImageSize(spriteCardImage, RoomExt.GetImageCard(_room));
            spriteCardImage.transform.localPosition = RoomHelper.getBuildingImagePositionNewByType(_room.FType);

            lblNameLabel.setServerString(_room.Name);
			Dictionary<int, CityQueueRoom> productionRooms = GameState.selfCity.productionRooms();
			// An unbuilt room is checked against its own restrictions. A built room with a next
			// level (Id above 0) is checked against that level's restrictions. Otherwise there is
			// nothing to check.
			if (!_roomInCity)
			{
				_neededRestrictionsCount = GameState.selfCity.getNeededRoomRestrictionsCount(_room);
				_restrictions = _room.GetRoomRestrictions();
			}
			else if (_room.NextLevel().Id > 0)
			{
				_neededRestrictionsCount = GameState.selfCity.getNeededRoomRestrictionsCount(_room.NextLevel());
				_restrictions = _room.NextLevel().GetRoomRestrictions();
			}
			else
			{
				_neededRestrictionsCount = 0;
				_restrictions = null;
			}
			// Only one indicator appears, tested in this order: max level wins over blocked, and
			// the countdown shows only when neither applies.
			if (_roomInCity && _room.Level >= _room.GetMaxLevel())
			{
				KHAWUIHelper.SetSpriteBlocked(true, spriteCardImage.gameObject);
				goLevelMaxImage.SetActive(true);
			}
			else if (_neededRestrictionsCount > 0)
			{
				KHAWUIHelper.SetSpriteBlocked(true, spriteCardImage.gameObject);
				goBlockImage.SetActive(true);
			}
			else if (productionRooms != null && productionRooms.ContainsKey(_room.FType))
			{
				CityQueueRoom roomQueue = productionRooms[_room.FType];
				// Remaining time is duration minus elapsed, with elapsed truncated to whole
				// seconds. For example, BuildTime 1000, StartTime 400 and server time 700.9 give
				// 600 - 300 = 300.
				float buildDuration = roomQueue.BuildTime - roomQueue.StartTime;
				float elapsedSeconds = (int)(GameState.currentServerTime - roomQueue.StartTime);
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = buildDuration - elapsedSeconds;
				goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();
				goTime.SetActive(true);
			}
			return this;
        }

        public override void HideControl()
        {
            GetComponent<UIToggle>().ResetControl();
            base.HideControl();
        }

        public DepartmentBuyCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public override void UpdateControl()
        {
			// If the city has a room of this type, the stored room is replaced by the city's
			// current level from roomsDict. Otherwise the stored room is kept and marked as not in
			// the city. Calling OnControlToggle again refreshes the parent's detail panel when
			// this card is selected.
			if (GameState.selfCity.rooms().ContainsKey(_room.FType))
			{
				SetRoom(GameStateStatic.roomsDict[GameState.selfCity.rooms()[_room.FType].RoomId], 1);
			}
			else
			{
				SetRoom(_room, 0);
			}
			OnControlToggle(GetComponent<UIToggle>());
            base.UpdateControl();
        }

        public Room getRoom()
        {
            return _room;
        }


		public int getNeededRestrictionsCount()
		{
			return _neededRestrictionsCount;
		}

		public List<RoomRestriction> getRestrictions()
		{
			return _restrictions;
		}

        private bool fAQButtonClick(GameObject go)
        {
            return OpenBuildingInfo();			
        }

		private bool backgroundSelectedClick(GameObject go)
		{
			return OpenBuildingInfo();
		}

		private string getRoomDescriptionText(ManagedLabel mLabel)
		{
			if (_room.Id < 1)
			{
				return null;
			}
			return _room.GetDescriptionAdd();
		}

		private string getBuildingCountText(ManagedLabel mLabel)
		{
			if (!_roomInCity)
			{
				return null;
			}
			return string.Format(Localization.Get("LEVEL_COLON") + " {0}", _room.Level);
		}


		public bool OpenBuildingInfo()
		{
			// Rooms with Id below 1 open nothing. The toggle is set on, and OnControlToggle is
			// then called directly, so the panel opens even when the toggle was already on.
			if (_room.Id < 1)
			{
				return false;
			}
			if (!GetComponent<UIToggle>().value)
			{
				GetComponent<UIToggle>().value = true;
			}
			OnControlToggle(GetComponent<UIToggle>());
			return true;
		}

		public override void OnControlToggle(UIToggle toggle)
		{
			// Only a switch to on acts. parentControl must carry a DepartmentsWindow.
			if (toggle.value)
			{
			    parentControl.GetComponent<DepartmentsWindow>().OpenDetailInfo(_room, _roomInCity, false);
			    parentControl.OnToggleControl(this);
			}
		}
    }

}
