/*
 * Lists the current user's bonuses as cards in a scrolling grid and keeps the list and its count
 * label in step with bonus data. ShowControl records the user and city ids, subscribes to city and
 * bonus updates that call UpdateControl, and then builds the cards. Each update discards every
 * card and rebuilds them from GameState.userBonusList filtered by user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using UnityEngine;
using synelix.subscription;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.bonuses {
	public class BonusesControl : Control {

		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goBonusesGrid;

		private const int HEADER_HEIGHT = 60;

		private List<Control> cards = new List<Control>();
		
		public override ControlType getType() {
			return ControlType.Interface;
		}

		public override void ShowControl() {
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, CityId, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, 0, "UpdateControl");
			base.ShowControl();
			// Matching depths before registering keeps the scroll view's panel at this window's
			// layer.
			goScrollView.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            UpdateControl();

			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);

			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		public override void UpdateControl()
		{
			FillSlider();
			base.UpdateControl();
		}

		private void FillSlider() {
			RemoveCards();
			
			List<UserBonus> ubList = GameState.userBonusList.Where(x => x.UserId == UserId).ToList();
			// With no bonuses left for this user, the whole control hides itself instead of
			// showing an empty list.
			if (ubList.Count <= 0) {
				HideControl();
				return;
			}

			foreach (UserBonus userBonus in ubList) {
				Control card = goBonusesGrid.get<BonusesCard>().SetUserBonus(userBonus);
				card.ShowControl();
				cards.Add(card);
			}
			
			goBonusesGrid.GetComponent<UIGrid>().Reposition();
        }
		public override void HideControl() {
			RemoveCards();
			base.HideControl();
		}

		private void RemoveCards() {
			foreach (Control c in cards) {
				c.HideControl();
				c.RemoveControl();
			}
			cards.Clear();
		}
		
		string getBonusesCountLabelText(ManagedLabel managedLabel) {
			// Subscribing the label to bonus updates lets the shown count change with them; the
			// count uses the same user filter as the cards.
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.UserBonus, 0);
			List<UserBonus> userBonuses = GameState.userBonusList.Where(x => x.UserId == UserId).ToList();
			return userBonuses.Count.ToString();
		}
	}
}
