/*
 * Confirms demolishing a city building, either over time or instantly for a crystal cost.
 * SetBuilding stores the position object and its building records and must come before
 * ShowControl. ShowControl computes the total destroying time and takes the cost from the nearest
 * acceleration timer for that time.
 */
using dalbelix.ui;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.helper.communication;
using KnCommon.ServerCommunication;
using dalbelix.animation;
using dalbelix.communication.action;
using dalbelix.controllers;
using UnityEngine;

namespace dalbelix.ui.popups
{
    class DestroyBuildingControl : Control
    {
        private Building _building;
        private CityBuilding _cityBuilding;
        private ObjectPosition _obj;
        private int _destroyingTime;
        private int _destroyingCost;
        private Color32 COLOR_RED = new Color32(255,0,10,255);

        public DestroyBuildingControl() : base() { }

        public DestroyBuildingControl SetBuilding(ObjectPosition obj)
        {
            _obj = obj;
            _building = obj.getBuilding();
            _cityBuilding = obj.getCityBuilding();
            return this;
        }

        public override ControlType getType()
        {
            return ControlType.SmallInterface;
        }

        public override void ShowControl()
        {
            _userId = GameState.selfUserId;
            _destroyingTime = _building.GetDestroyingTotalTime();
            var nearestAccelerationTimer = PremiumItemHelper.getNearestAccelerationTimer(_destroyingTime);
            _destroyingCost = nearestAccelerationTimer.Cost;
            base.ShowControl();
        }
        
        private string getDestroyingTimeLabelText(ManagedLabel mLabel)
        {
            return _destroyingTime.ToString();
        }

        private string getCostLabelText(ManagedLabel mLabel)
        {
            // Red only when the cost is positive and higher than the user's money, for example a
            // cost of 30 with 20 crystals.
            if (_destroyingCost > 0 && _destroyingCost > getUser().Money)
                mLabel.lbl.color = COLOR_RED;
            else mLabel.lbl.color = Color.white;
            return _destroyingCost.ToString();
        }

        protected bool destroyNormallyButtonClick(GameObject go)
        {
            Action_WRAPPER_BUILDING_DESTROY_START.create(GameState.selfCityId,_cityBuilding.Id);
            HideControl();
            // Both destroy handlers close the popup and return false.
            return false;
        }

        protected bool destroyInstantlyButtonClick(GameObject go)
        {
            Action_WRAPPER_BUILDING_DESTROY.create(GameState.selfCityId,_cityBuilding.Id);
            // The instant path also frees the object's tiles on the city map at once, using its
            // tile position and size; the normal path does not touch them.
            CityMapController.getInstance().SetTilesUnBlockedForObject(_obj.tilePosition(), _obj.MO.TileSize);
            HideControl();
            return false;
        }
    }
}
