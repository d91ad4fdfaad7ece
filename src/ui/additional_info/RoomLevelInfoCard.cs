/*
 * Draws one room level as a card, in the same way as the building card but without durability.
 * SetRoom stores the room and the hide flag and switches the selected or normal visuals. Each
 * get…Text method returns one stat string for a ManagedLabel, falling back to "???" or "??:??:??"
 * when the room is a default (Id below 1) or its stats are hidden.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.additional_info;
using dalbelix.components;
using apex;
using UnityEngine;

namespace dalbelix.ui.additional_info {
	
	public class RoomLevelInfoCard: Control {
		[SerializeField]
		private		GameObject		goGlow;
		[SerializeField]
		private		GameObject		goLevelGlowIcon;
		[SerializeField]
		private		GameObject		goLevelLabel;
		[SerializeField]
		private		GameObject		goLevelActiveLabel;
		[SerializeField]
		private		GameObject		goLabelGlow;
		[SerializeField]
		private		GameObject		goDivider;

		/// <summary>
		/// Must be set by SetRoom before any get…Text call, since the methods read it without a
		/// null check.
		/// </summary>
		private		Room			_room;
		private		bool			_hideCost;
		public RoomLevelInfoCard() { }

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public RoomLevelInfoCard SetRoom(Room room, bool selected, bool hideCost) {
			_room = room;
			_hideCost = hideCost;
			goGlow.SetActive(selected);
			// Only the selected card keeps a colored level icon; all others are grayed.
			KHAWUIHelper.SetSpriteGrayForScroll(!selected, goLevelGlowIcon);
			goLevelLabel.SetActive(!selected);
			goLabelGlow.SetActive(selected);
			goLevelActiveLabel.SetActive(selected);
			return this;
		}

		private string getCardDescriptionLabelText(ManagedLabel mLabel) {
			if (_room.Id < 1) return null;
			// Rooms read their description from GetDescription rather than a numbered description
			// field.
			return _room.GetDescription();
		}

		private string getLevelCountText(ManagedLabel mLabel) {
			// The level stays visible even when _hideCost is set; only a default room shows "0".
			if (_room.Id < 1) return "0";
			return _room.Level.ToString();
		}

		private string getPowerCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.Rating.getFormattedNumber();
		}

		private string getXPCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.HeroExp.getFormattedNumber();
		}

		private string getTimeCountText(ManagedLabel mLabel) {
			// The room's time comes from GetBuildingTime, and the placeholder keeps the time
			// format.
			if (_room.Id < 1 || _hideCost) return "??:??:??";
			return _room.GetBuildingTime().ToString();
		}

		private string getMoneyCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.GetCostMoney().ToString();
		}

		private string getFuelCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.GetCostFuel().ToString();
		}

		private string getMetalCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.GetCostMetal().ToString();
		}

		private string getPlasticCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.GetCostPlastic().ToString();
		}

		private string getEnergyCountText(ManagedLabel mLabel) {
			if (_room.Id < 1 || _hideCost) return "???";
			return _room.GetCostEnergy().ToString();
		}
	}
}
