/*
 * Places a map indicator at its object's position and picks its background from the city on that
 * tile. The caller passes the object and tile through SetIndicator, then ShowControl runs
 * UpdateControl, which moves the transform and reselects the panel sprite. Choosing the sprite
 * also caches the tile owner's id, which the name label callback reads later.
 */
using UnityEngine;

using dalbelix;
using dalbelix.data;
using dalbelix.animation;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data.model;

namespace dalbelix.ui.map {

	public class MapIndicator : Control {

		[SerializeField]
		private UISprite spriteColoredPanel;
		[SerializeField]
		private GameObject goMyCityPanel;

		private ObjectPosition _mapObject;
		private TileInfo _tileInfo;
		private Transform _transform;

		private int ownerUserId = 0;

		#region Constructor and Override Methods

		public MapIndicator() {
		}

		public override ControlType getType() {
			return ControlType.Indicator;
		}

		private void Awake() {

			// Cached once in Awake so UpdateControl can move the indicator without fetching the
			// transform each time.
			_transform = this.transform;
		}

		#endregion

		/// <summary>
		/// Only stores the references and returns this for chaining. It must run before ShowControl
		/// or UpdateControl, because both read these fields.
		/// </summary>
		public MapIndicator SetIndicator(ObjectPosition op, TileInfo tileInfo) {

			_mapObject = op;
			_tileInfo = tileInfo;

			return this;
		}

		public override void ShowControl() {
			base.ShowControl();

			UpdateControl();
		}

		public override void UpdateControl () {

			_transform.localPosition = (Vector3)_mapObject.getMapIndicatorPos();

			setIndicatorSprite();

			SetControlChanged();
		}

		#region Private Method

		/// <summary>
		/// Sets indicator sprite.
		/// </summary>
		/// 
		private void setIndicatorSprite() {
			// The player's own capital shows a separate panel and hides the colored one, but the
			// colored sprite is still chosen below.
			bool IS_MY_CITY = (_tileInfo.mapObjectId == GameState.selfCapitalCityId);

			goMyCityPanel.SetActive (IS_MY_CITY);
			spriteColoredPanel.gameObject.SetActive (!IS_MY_CITY);

			ownerUserId = CityHelper.getCityOwnerIdByCityId(_tileInfo.mapObjectId);

			ClanMember owner = ClanHelper.getClanMemberByUserId(ownerUserId);
			int ownerClanId = (owner.Id > 0 && owner.ClanId == GameState.selfClanId) ? owner.ClanId : 0;
			// The first four states always get mi_bg_black. The other four are colored in this
			// order: the player's own city, then a member of the player's clan, then an owner for
			// whom hadBeenAttackedByUser holds, then anyone else. Any state not listed leaves the
			// sprite as it was.
			switch (_tileInfo.state) {
				case CityStates.PEACE:
				case CityStates.VIPPEACE:
				case CityStates.ANTIARMY:
				case CityStates.PROTECT:
					KHAWUIHelper.setControlImage (spriteColoredPanel, "mi_bg_black");
					break;
				case CityStates.NORMAL:
				case CityStates.WAR:
				case CityStates.SIEGE:
				case CityStates.OCCUPIED:
					if (ownerUserId == GameState.selfUserId) {
						KHAWUIHelper.setControlImage (spriteColoredPanel, "mi_bg_yellow2");
					} else if (ownerClanId > 0 && ownerClanId == GameState.selfClanId) {
						KHAWUIHelper.setControlImage (spriteColoredPanel, "mi_bg_green");
					} else if (UserExt.hadBeenAttackedByUser(GameState.selfUser, ownerUserId)) {
						KHAWUIHelper.setControlImage (spriteColoredPanel, "mi_bg_red");
					} else {
						KHAWUIHelper.setControlImage (spriteColoredPanel, "mi_bg_blue");
					}
					break;
			}
		}

		/// <summary>
		/// Gets the name of the object name label text.
		/// </summary>
		/// <returns>The object name label text.</returns>
		protected string getObjectNameLabelText(ManagedLabel mLabel) {

			// Reads ownerUserId as cached by the last setIndicatorSprite call, so it reflects the
			// most recent UpdateControl.
			if (ownerUserId == GameState.selfUserId) {
				return "[000000]" + _tileInfo.name + "[-]"; // Black font
			}

			return _tileInfo.name;
		}

		#endregion
	}

}
