/*
 * Renders one VIP level card in a slider. The card shows a level number picked from the goLevel
 * children, glow, current and lock markers, and an icon that is grayed when the card's level is
 * above the player's. SetParentControl must run before SetVip, since it builds the level-number
 * lookup that SetVip reads. Clicking the level or the lock opens the VipLevelControl fetched in
 * ShowControl for this card's VIP.
 */
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.confirm;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.ui.donate;
using dalbelix.net.entities;
using dalbelix.ui.player_profile;
using dalbelix;

namespace dalbelix.ui.vip {
	public class VipCard : Control {

		[SerializeField]
		private UISprite spriteIcon;
		[SerializeField]
		private GameObject goGlow;
		[SerializeField]
		private GameObject goCurrent;
		[SerializeField]
		private GameObject goLevel;
		[SerializeField]
		private GameObject goLock;
		
		private Vip _vip;
		private Control parentControl;
		private Dictionary<int, GameObject> numbersDict;

		private VipLevelControl _vipLevelControl;

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public override void ShowControl() {
			_vipLevelControl = Controls.get<VipLevelControl>(null);
			base.ShowControl();
		}

		#region Setup methods

		public VipCard SetParentControl(Control control) {
			initNumbersDict();
			this.parentControl = control;
			return this;
		}

		/// <summary>
		/// Maps the children of goLevel to keys 1, 2, 3 and so on in transform order, hiding each
		/// one, so key N is the Nth child.
		/// </summary>
		private void initNumbersDict() {

			int i = 1;
			this.numbersDict = new Dictionary<int, GameObject>();
			foreach(Transform go in this.goLevel.transform) {
				go.gameObject.SetActive(false);
				this.numbersDict.Add(i, go.gameObject);
				i++;
			}
		}

		/// <summary>
		/// Shows only the child whose key equals vip.Level, so a level with no matching child shows
		/// no number. Unlocking compares Ids, not levels: an Id at or below currVipId unlocks the
		/// card, and an equal Id also marks it as current.
		/// </summary>
		public VipCard SetVip(Vip vip, int currVipId) {

			this._vip = vip;

			foreach(GameObject go in numbersDict.Values) {
				go.SetActive(false);
			}
			if(numbersDict.ContainsKey(this._vip.Level)) {
				numbersDict[this._vip.Level].SetActive(true);
			}

			if(vip.Id <= currVipId) {
				this.goGlow.SetActive(true);
				this.goLock.SetActive(false);
				if(vip.Id == currVipId) {
					this.goCurrent.SetActive(true);
				} else {
					this.goCurrent.SetActive(false);
				}
				// FType 1 picks the VIP icon, and any other value picks the prestige icon.
				if(vip.FType == 1) {
					this.spriteIcon.setControlImage("gui_icon_vip_mob");
					KHAWUIHelper.SetSpriteGrayForScroll(false, this.spriteIcon.gameObject);
				} else {
					this.spriteIcon.setControlImage("gui_icon_prestige_mob");
					KHAWUIHelper.SetSpriteGrayForScroll(false, this.spriteIcon.gameObject);
				}
			} else {
				this.goCurrent.SetActive(false);
				this.goGlow.SetActive(false);
				this.goLock.SetActive(true);
				if(vip.FType == 1) {
					spriteIcon.setControlImage("gui_icon_vip_mob");
					KHAWUIHelper.SetSpriteGrayForScroll(true, spriteIcon.gameObject);
				} else {
					spriteIcon.setControlImage("gui_icon_prestige_mob");
					KHAWUIHelper.SetSpriteGrayForScroll(true, spriteIcon.gameObject);
				}
			}
			return this;
		}
		#endregion
		#region Listeners
		/// <summary>
		/// Returns false without acting when ShowControl has not yet fetched VipLevelControl.
		/// </summary>
		private bool levelClick(GameObject go) {

			if(_vipLevelControl == null) {
				return false;
			}
			_vipLevelControl.SetVipId(this._vip.Id);
			_vipLevelControl.ShowControl();
			return true;
		}

		private bool lockClick(GameObject go) {
			if(_vipLevelControl == null) {
				return false;
			}
			_vipLevelControl.SetVipId(this._vip.Id);
			_vipLevelControl.ShowControl();
			return true;
		}
		#endregion
	}
}
