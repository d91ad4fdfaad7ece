/*
 * Shows a player's bonuses as a grid of premium item cards. SetBonuses must be called before
 * ShowControl, because UpdateControl walks the nested lists and makes one card per bonus. After
 * each rebuild, the background sprite and its collider are sized to rows of nine cards, and the
 * parent control, if set, is updated.
 */
using System.Collections.Generic;
using synelix.common;
using synelix.exceptions;
using synelix.logger;
using synelix.net;
using com.synelix.json;
using dalbelix;
using dalbelix.components;
using dalbelix.config;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
	public class ArmyMovingBuffsGridCard : Control
	{
		[SerializeField] private GameObject goColliderBG;
		[SerializeField] private GameObject goGrid;
		private const int ColliderHeight = 96;
		
		/// <summary>
		/// Nested bonus lists, flattened in order into one grid by UpdateControl.
		/// </summary>
		private List<List<UserBonus>> _userBonuses;
		private List<UserBonus> _bonuses;
		private Control parentControl;
		private List<Control> cards = new List<Control>();

		public override ControlType getType() { return ControlType.SliderCard; }
		
		public ArmyMovingBuffsGridCard SetBonuses(List<List<UserBonus>> userBonuses)
		{
			_userBonuses = userBonuses;
			return this;
		}

		public override void ShowControl()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus);
			base.ShowControl();

			UpdateControl();
		}

		/// <summary>
		/// Removes all old cards before rebuilding, so repeated updates do not stack duplicate
		/// cards.
		/// </summary>
		public override void UpdateControl()
		{
			base.UpdateControl();
			{
				ClearCards();

				foreach (List<UserBonus> userBonuses in _userBonuses)
				{
					foreach (UserBonus userBonus in userBonuses)
					{
						ReportScoutingPremiumItemCard ucSpell = (ReportScoutingPremiumItemCard) Controls.get<ReportScoutingPremiumItemCard>(goGrid).SetPremiumItem(
							userBonus.PremiumItemId, 
							userBonus.BonusType, 
							userBonus.BonusAmount, 
							100, 
							true);
						ucSpell.ShowControl();
						cards.Add(ucSpell);	
					}
				}				

				goGrid.GetComponent<UIGrid>().Reposition();
				// Rows are the card count divided by nine, rounded up. For example, 10 cards give
				// 2 rows and a height of 192, with no top padding. An empty list gives height 0.
				int numPanels = cards.Count / 9;
				if (cards.Count % 9 > 0)
					numPanels = numPanels + 1;
				
				goColliderBG.GetComponent<UISprite>().height = ColliderHeight * numPanels;
				goColliderBG.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBG.GetComponent<UISprite>().height/2f);
				goColliderBG.GetComponent<BoxCollider>().size = new Vector3(goColliderBG.GetComponent<UISprite>().width, goColliderBG.GetComponent<UISprite>().height);

				if (parentControl != null)
				{
					parentControl.GetComponent<ArmyMovingDetailsControl>().UpdateControl();
				}
			}
		}

		public override void HideControl()
		{
			ClearCards();
			base.HideControl();
		}

		/// <summary>
		/// Each card is hidden and removed before the list is emptied.
		/// </summary>
		private void ClearCards()
		{
			foreach (Control ct in cards)
			{
				ct.HideControl();
				ct.RemoveControl();
			}
			cards.Clear();
		}

		public ArmyMovingBuffsGridCard SetParentControl(Control control)
		{
			this.parentControl = control;
			return this;
		}
	}
}
