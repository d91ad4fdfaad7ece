/*
 * Mobile menu for the player's army that opens the hiring, upgrade, in-city army and moving
 * screens, each given this control as parent. ShowControl points the inherited _cityId at the
 * player's own city before the base show and then resets the scroll view. HideControl resets the
 * bottom viewport buttons before hiding.
 */
using synelix.subscription;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.login;
using dalbelix.ui.popups;
using dalbelix.ui.city_army;
using dalbelix.ui.troop_upgrade;
using dalbelix.ui.troop_shop;
using dalbelix.ui.viewport;
using dalbelix.comparator;
/**
 * ArmyControl class to show army info in mobile view
 */
using UnityEngine;
using dalbelix.ui.army_moving;

namespace dalbelix.ui.army {
	public class ArmyControl : Control {
		// ui elements
        [SerializeField]
        private UISprite spriteControlCloseButton;

        private Control parentControl;

		public ArmyControl() {
		}

		override public ControlType getType() {
			return ControlType.Interface;
		}
		
		public ArmyControl SetParentControl(Control control) {
            this.parentControl = control;
			return this;
		}
		
		override public void ShowControl() {
			_cityId = GameState.selfCityId;
			base.ShowControl();
            MainScrollView.ResetPosition();
		}

        override public void HideControl()
        {
            Controls.get<ViewPortBottomMobile>(null).ResetButtons();
            base.HideControl();
        }

        bool armyHireButtonClick(GameObject go)
        {
            TroopShopControl tsc = Controls.get<TroopShopControl>(null);
            tsc.SetParentControl(this).ShowControl();
			return true;
		}

		bool armyUpgradeButtonClick(GameObject go) {
            // The academy counts as built only when the building found on getCity() has an Id
            // above 0; otherwise the NEED_BUILD_WAR_ACADEMY message is shown and the upgrade
            // screen stays closed.
            CityBuilding cb = getCity().getCityBuildingByType(BuildingType.MILITARY_ACADEMY);
			if (cb.Id > 0) {
                TroopUpgradeControl auc = Controls.get<TroopUpgradeControl>(null);
				auc.SetParentControl(this).ShowControl();
			} else {
                Controls.get<AssistantSmallControl>(null)
					.Set(1, Localization.Get("NEED_BUILD_WAR_ACADEMY"), Localization.Get("OK"), null)
					.ShowControl();
			}          
            return true;                  
		}

		bool armyInCityButtonClick(GameObject go) {
            CityArmyControl cac = Controls.get<CityArmyControl>(null);
            // The in-city army screen opens on its MY_ARMY tab.
            cac.SetParentControl(this).SetTab(CityArmyControlTab.MY_ARMY).ShowControl();
            return true;
		}

        bool armyMovingButtonClick(GameObject go)
        {
            // Parent and FROM_CITY tab are set before ShowControl so the moving screen opens with
            // them.
            ArmyMovingControl amc = Controls.get<ArmyMovingControl>(null);
            amc.SetParentControl(this);
            amc.SetTab(ArmyMovingTab.FROM_CITY);
            amc.ShowControl();
			return true;
		}

	}
}
