/*
 * Fills a chest reward window from the awards of a PremiumItems record and sends a use request
 * when the chest is taken. SetChest must run before ShowControl, because ShowControl reads the
 * cached awards to build three grids: equipment and materials, premium-item text lines, and five
 * resource cards. HideControl hides and removes every child card of those grids, so each show
 * starts from empty grids. The take handler asks to use the chest for the player's own city and
 * then closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using synelix.subscription;
using log;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.communication.model;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.ui;
using dalbelix.components.sound;

namespace dalbelix.ui.chest {
    public class BeginnerChestControl : Control {
		
		[SerializeField]
		ManagedLabel lblCrystallCount;

		[SerializeField]
		GameObject goPremiumItemsGrid;

        [SerializeField]
        GameObject goItemsGrid;
        
		[SerializeField]
		GameObject goResourcesGrid;

        /// <summary>
        /// The chest passed to SetChest; its Id is the one the take handler asks to use.
        /// </summary>
        PremiumItems _beginnerChest;

		/// <summary>
		/// Awards of the chest, read once in SetChest; when the chest has none, GetValueOrDefault
		/// leaves the default value here.
		/// </summary>
		PremiumAwards awards;

		public override ControlType getType() {
			return ControlType.Interface;
		}

		public BeginnerChestControl SetChest(PremiumItems beginnerChest) {
			_beginnerChest = beginnerChest;
			awards = _beginnerChest.Awards.GetValueOrDefault();
			return this;
		}

		public override void ShowControl() {
			base.ShowControl();
			fillEquipmentPanel();
			fillItemsBottomInfo();
			fillResourcesPanel();
		}

		public override void HideControl() {
            
			foreach(Transform child in goItemsGrid.GetComponent<UIGrid>().GetChildList()) {
				child.GetComponent<Control>().HideControl();
				child.GetComponent<Control>().RemoveControl();
			}
            foreach (Transform child in goPremiumItemsGrid.GetComponent<UIGrid>().GetChildList()) {
                child.GetComponent<Control>().HideControl();
                child.GetComponent<Control>().RemoveControl();
            }
            foreach (Transform child in goResourcesGrid.GetComponent<UIGrid>().GetChildList()) {
                child.GetComponent<Control>().HideControl();
                child.GetComponent<Control>().RemoveControl();
            }
            base.HideControl();
		}
        
		private void fillResourcesPanel() {
			// Ids 1 to 5 index the icons and names tables of BeginnerChestResourcesItemCard, which
			// holds only those five keys; any other id would throw there.
			Controls.get<BeginnerChestResourcesItemCard>(goResourcesGrid).setResource(1/*SILVER*/, awards.Resources.GetValueOrDefault().Silver).ShowControl();
            Controls.get<BeginnerChestResourcesItemCard>(goResourcesGrid).setResource(2/*FOOD*/, awards.Resources.GetValueOrDefault().Food).ShowControl();
            Controls.get<BeginnerChestResourcesItemCard>(goResourcesGrid).setResource(3/*WOOD*/, awards.Resources.GetValueOrDefault().Wood).ShowControl();
            Controls.get<BeginnerChestResourcesItemCard>(goResourcesGrid).setResource(4/*IRON*/, awards.Resources.GetValueOrDefault().Iron).ShowControl();
            Controls.get<BeginnerChestResourcesItemCard>(goResourcesGrid).setResource(5/*STONE*/, awards.Resources.GetValueOrDefault().Stone).ShowControl();
            goResourcesGrid.GetComponent<UIGrid>().Reposition();
		}

        private void fillEquipmentPanel() {
            // An empty card goes in first, ahead of every reward card.
            Controls.get<BeginnerChestItemCard>(goItemsGrid).setEmptyItem().ShowControl();
            // Pre-incremented below, so the first reward shown gets index 1 and skipped entries
            // with Id 0 or less take no index; the card hides its plus sign at every multiple of
            // 3.
            int itemsCount = 0;
			for (int i = 0; i < awards.HeroItemsLength; i++) {
				HeroItemsStatic heroItem = awards.getHeroItem(i);
				if (heroItem.Id>0) {
					Controls.get<BeginnerChestItemCard>(goItemsGrid).setItem(awards.HeroItems(i).GetValueOrDefault().Count, heroItem.GetName(), heroItem.Image, false, ++itemsCount).ShowControl();
				}
			}
			for (int i = 0; i < awards.MaterialsLength; i++) {
				HeroMaterialsStatic material = awards.getMaterial(i);
				// Materials continue the same index sequence after the hero items and pass Value
				// rather than Count as the amount, with isMaterial choosing the material sprite.
				if (material.Id>0) {
					Controls.get<BeginnerChestItemCard>(goItemsGrid).setItem(awards.Materials(i).GetValueOrDefault().Value, material.GetName(), material.Image, true, ++itemsCount).ShowControl();
				}
			}
            goItemsGrid.GetComponent<UIGrid>().Reposition();
        }
        
		private void fillItemsBottomInfo() {
			// Starts at index 1, so the entry at index 0 is never listed; entries with Id 0 or
			// less are skipped as well.
			for (int i = 1; i < awards.PremiumItemsLength; i++) {
				PremiumItems item = awards.getPremiumItem(i);
				if (item.Id > 0) {
					Controls.get<BeginnerChestTextCard>(goPremiumItemsGrid).SetText(awards.PremiumItems(i).GetValueOrDefault().Count, item.GetName()).ShowControl();
				}
			}
			goPremiumItemsGrid.GetComponent<UIGrid>().Reposition();
		}

		protected string getCrystallCountText(ManagedLabel managedLabel) {
			// Shows the chest's Gold amount, e.g. Gold 50 gives "x50 " followed by the localized
			// COINS text.
			return string.Format("x{0} {1}", awards.Resources.GetValueOrDefault().Gold, Localization.Get("COINS"));
		}

		private bool takeButtonClick(GameObject go) {
			// Asks to use the chest for the player's own city with a count of 1, then closes this
			// window.
			Action_WRAPPER_USER_USE_PREMIUM_ITEM.create(_beginnerChest.Id, GameState.selfCityId, null, 1);
			HideControl();
			return false;
		}
	
	}
}
