/*
 * Shows every level of one building, science or room type as a scrolling list of cards, marking
 * the level the city has and hiding stats for levels too far ahead. A caller picks the subject
 * with one of SetBuilding, SetScience or SetRoom, which sets the title and description and
 * registers an "UpdateControl" subscription on the matching city data source, then calls
 * ShowControl. UpdateControl rebuilds all cards from scratch each time, choosing the first subject
 * whose Id is positive in the order building, science, room. HideControl removes the cards and
 * resets all subjects to their defaults.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popup;
using dalbelix.components;
using dalbelix.ui.additional_info;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using apex.step.entity;
using apex;
using synelix.subscription;

namespace dalbelix.ui.additional_info {

    public class AdditionalInfoControl :Control {
        [SerializeField]
        private     ManagedLabel        lblDescriptionLabel;
        [SerializeField]
        private     ManagedLabel        lblTitle;
        [SerializeField]
        private     GameObject          goScrollView;
        [SerializeField]
        private     GameObject          goGrid;
        [SerializeField]
        private     GameObject          goScrollBar;

        /// <summary>
        /// Passed to ResizeScrollViewOnMobiles after the cards are built in ShowControl.
        /// </summary>
        private const int HEADER_HEIGHT = 300;

        /// <summary>
        /// The Defaults values act as "not set" markers: UpdateControl branches on which subject
        /// has a positive Id.
        /// </summary>
        private Building            _building           = Defaults.Building;
        private CityBuilding           _cityBuilding           = Defaults.CityBuilding;
        private Science              _science              = Defaults.Science;
        private Room               _room               = Defaults.Room;
        
        /// <summary>
        /// Cards created by the last UpdateControl, kept so the next rebuild or HideControl can
        /// remove them.
        /// </summary>
        private List<Control>       cards               = new List<Control>();
        
        
		public AdditionalInfoControl() { }

        public override ControlType getType() {
            return ControlType.Interface;
        }

        public AdditionalInfoControl SetBuilding(Building building, CityBuilding cityBuilding) {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
            _building = building;
            _cityBuilding = cityBuilding;
            lblTitle.setServerString(_building.Name);
            lblDescriptionLabel.setServerString(_building.Description2);
            return this;
        }

        public AdditionalInfoControl SetScience(Science science) {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");
            _science = science;
            lblTitle.setServerString(_science.Name);
            lblDescriptionLabel.setServerString(_science.Description2);
            return this;
        }

        public AdditionalInfoControl SetRoom(Room room) {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityRoom, 0, "UpdateControl");
            _room = room;
            lblTitle.setServerString(_room.Name);
            lblDescriptionLabel.setServerString(_room.DescriptionAdd);
            return this;
        }
        
        public override void ShowControl() {
            _cityId = GameState.selfCityId;
            base.ShowControl();
            // Gives the scroll view's panel this control's depth and registers it with
            // ControlManager, so the list draws at the popup's depth.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);

            // Cards are built before the resize, so the scroll view is resized with its content in
            // place.
            UpdateControl();
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);
        }

        public override void HideControl() {
            cards.ForEach(x => x.RemoveControl());
            cards.Clear();
            // Without this reset a later SetScience or SetRoom would still fall into the building
            // branch, because the building branch is checked first.
            _building = Defaults.Building;
            _cityBuilding = Defaults.CityBuilding;
            _science = Defaults.Science;
            _room = Defaults.Room;
            base.HideControl();
        }

        public override void UpdateControl() {
            // Each update discards the previous cards, so repeated subscription callbacks do not
            // stack duplicate cards.
            cards.ForEach(x => x.RemoveControl());
            cards.Clear();

            if (_building.Id > 0) {
                var _cityBuildings = getCity().buildings();
                // If the city still holds this building instance, its current record and static
                // level replace the ones given to SetBuilding, so upgrades show up on refresh.
                if(_cityBuildings.ContainsKey(_cityBuilding.Id)) {
                    _cityBuilding = _cityBuildings[_cityBuilding.Id];
                    _building = GameStateStatic.buildingsDict[_cityBuilding.BuildingId()];
                }
                // All static levels of the same FType above zero, in ascending level order.
                var buildings = GameStateStatic.buildingsDict.Values.Where(x => { return x.FType == _building.FType && x.Level > 0; }).OrderBy(x => x.Level).ToList();
                
                for(int i = 0; i < buildings.Count; i++) {
                    // Selected marks the card whose level equals the current level, only when the
                    // city owns the building. Stats are hidden for levels two or more above the
                    // current one, and also for the next level when the building is not owned.
                    // Example: owned at level 3, card 3 is selected, card 4 shows stats and cards
                    // 5 and up show "???"; unowned at level 1, only card 1 shows stats.
                    BuildingLevelInfoCard c = Controls.get<BuildingLevelInfoCard>(goGrid).SetBuilding(buildings[i], buildings[i].Level == _building.Level && _cityBuilding.Id > 0, (buildings[i].Level - _building.Level > 1 || (_cityBuilding.Id < 1 && buildings[i].Level - _building.Level == 1)));
                    c.ShowControl();
                    cards.Add(c);
                }
            } else if (_science.Id > 0) {
                // The city's science of this type replaces the given one when it has a positive
                // Id; here IsResearched(), not a city record Id, decides selection and the hiding
                // of the next level.
                var heroScience = getCity().getCityScienceByScienceType(_science.FType);
                if (heroScience.Id > 0) {
                    _science = GameStateStatic.sciencesDict[heroScience.ScienceId];
                }
                var sciences = GameStateStatic.sciencesDict.Values.Where(x => { return x.FType == _science.FType && x.Level > 0; }).OrderBy(x => x.Level).ToList();
                for(int i = 0; i < sciences.Count; i++) {
                    ScienceLevelInfoCard c = Controls.get<ScienceLevelInfoCard>(goGrid).SetScience(sciences[i], sciences[i].Level == _science.Level && _science.IsResearched(), (sciences[i].Level - _science.Level > 1 || (!_science.IsResearched() && sciences[i].Level - _science.Level == 1)));
                    c.ShowControl();
                    cards.Add(c);
                }
            } else if (_room.Id > 0) {
                // Keeps Id 0 when the city has no room of this FType, which leaves every card
                // unselected.
                var cityRoom = Defaults.CityRoom;
                if (GameState.cityRoomsList.Any(x => { return x.FType == _room.FType; })) {
                    cityRoom = GameState.cityRoomsList.Find(x => { return x.FType == _room.FType; });
                    _room = GameStateStatic.roomsDict[cityRoom.RoomId];
                }
                List<Room> roomList = GameStateStatic.roomsDict.Values.Where(x => { return x.FType == _room.FType && x.Level > 0; }).OrderBy(x => x.Level).ToList();
                for (int i = 0; i < roomList.Count; i++) {
                    // Rooms hide stats only for levels two or more above the current one; the next
                    // level is always shown, owned or not.
                    RoomLevelInfoCard c = Controls.get<RoomLevelInfoCard>(goGrid).SetRoom(roomList[i], roomList[i].Level == _room.Level && cityRoom.Id > 0, (roomList[i].Level - _room.Level > 1));
                    c.ShowControl();
                    cards.Add(c);
                }
            }
            // The grid is repositioned after all cards are added, then the scroll view returns to
            // its start.
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
            base.UpdateControl();
        }
    }
}
