/*
 * Drives the mobile top bar, which shows either a resource strip or a city construction toolbar
 * depending on the game mode and the city mode. ShowControl binds the bar to the player's own user
 * and city. UpdateControl then switches sub-panels and button looks and pins the bar to the top.
 * The label getters build coloured store text and register each label with the city, productivity
 * or user data sources. Click handlers open the bank or a resource detail tab, or move the city
 * between Normal, Constructor, Destroy, Build and BuildNew modes through GameController.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.bank;
using dalbelix.ui.resourcesdetail;
using UnityEngine;

namespace dalbelix.ui.viewport
{

    /// <summary>
    /// Reports itself as a Viewport control; all visibility changes go through the serialized
    /// panels and button objects below.
    /// </summary>
    public class ViewPortTopMobile : Control
    {
        /// <summary>
        /// Visible in Map mode and in City Normal mode, and hidden in Constructor and BuildNew
        /// modes.
        /// </summary>
        [SerializeField]
        private GameObject goResourcesPanel;
        [SerializeField]
        private GameObject goConstructorPanel;
        [SerializeField]
        private GameObject goBuildNewPanel;
        [SerializeField]
        private GameObject goReplaceRemovePanel;
        /// <summary>
        /// Normal and pressed objects come in pairs, and every branch that touches a pair sets its
        /// two halves to opposite states, so one look of the button shows at a time.
        /// </summary>
        [SerializeField]
        private GameObject goRePlaceBtnNormal;
        [SerializeField]
        private GameObject goRePlaceBtnPressed;
        [SerializeField]
        private GameObject goDestroyBtnNormal;
        [SerializeField]
        private GameObject goDestroyBtnPressed;

        #region Control implementation

        public override ControlType getType() { return ControlType.Viewport; }

        public override void ShowControl()
        {
            // When the viewport is fullscreen, the bar hides instead and returns early, so
            // base.ShowControl is skipped.
            if (ControlManager.isViewportFullscreen())
            {
                HideControl();
                return;
            }
            // The ids are assigned before the refresh and the base show, so the bar always
            // describes the player's own user and city.
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            UpdateControl();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            // Modes other than Map and City fall to the default case, which leaves every panel as
            // it was but still repositions the bar.
            switch (GameController.CurrentMode)
            {
                case GameMode.Map:
                    goResourcesPanel.SetActive(true);
                    goConstructorPanel.SetActive(false);
                    SetControlChanged();
                    break;
                case GameMode.City:
                    // Only Normal, Constructor and BuildNew change panels here; any other city
                    // mode, such as Destroy or Build, keeps the current panel state.
                    if (GameController.CurrentCityMode == CityMode.Normal)
                    {
                        goResourcesPanel.SetActive(true);
                        goConstructorPanel.SetActive(false);
                    }
                    else if (GameController.CurrentCityMode == CityMode.Constructor)
                    {
                        goResourcesPanel.SetActive(false);
                        goConstructorPanel.SetActive(true);
                        goBuildNewPanel.SetActive(false);
                        goReplaceRemovePanel.SetActive(true);

                        // The replace button looks pressed only while CityMapController holds a
                        // moving object, and the destroy button is reset to its normal look.
                        goRePlaceBtnPressed.SetActive(!(CityMapController.getInstance().movingObject == null));
                        goRePlaceBtnNormal.SetActive(CityMapController.getInstance().movingObject == null);
                        goDestroyBtnNormal.SetActive(true);
                        goDestroyBtnPressed.SetActive(false);
                    }
                    else if (GameController.CurrentCityMode == CityMode.BuildNew)
                    {
                        goResourcesPanel.SetActive(false);
                        goConstructorPanel.SetActive(true);
                        goBuildNewPanel.SetActive(true);
                        goReplaceRemovePanel.SetActive(false);
                        // In BuildNew the replace button is forced to its pressed look whether or
                        // not an object is moving.
                        goRePlaceBtnPressed.SetActive(true);
                        goRePlaceBtnNormal.SetActive(false);
                        goDestroyBtnNormal.SetActive(true);
                        goDestroyBtnPressed.SetActive(false);
                    }
                    break;
                default:
                    break;
            }

            // Repositioning runs after the panel switch on every update, including the default
            // case.
            UpdatePosition();
            base.UpdateControl();
        }
        #endregion
        #region EventsHandling
        /// <summary>
        /// Each handler first clears the stacked controls and opens its target with no parent, then
        /// returns true.
        /// </summary>
        private bool openBankButtonClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            Controls.get<BankControl>().SetParentControl(null).ShowControl();
            return true;
        }
        private bool showFuelInfoClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            // Tab numbers used by these handlers are: fuel 1, metal 2, energy 3, plastic 4, money
            // 5.
            Controls.get<ResourcesDetailControl>().SetParentControl(null).SetTab(1).ShowControl();
            return true;
        }
        private bool showEnergyInfoClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            Controls.get<ResourcesDetailControl>().SetParentControl(null).SetTab(3).ShowControl();
            return true;
        }
        private bool showMetalInfoClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            Controls.get<ResourcesDetailControl>().SetParentControl(null).SetTab(2).ShowControl();
            return true;
        }
        private bool showMoneyInfoClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            Controls.get<ResourcesDetailControl>().SetParentControl(null).SetTab(5).ShowControl();
            return true;
        }
        private bool showPlasticInfoClick(GameObject go)
        {
            ControlManager.HideAllVisibleStackControls();
            Controls.get<ResourcesDetailControl>().SetParentControl(null).SetTab(4).ShowControl();
            return true;
        }

        /// <summary>
        /// Picks one of three colour tags. A negative value or negative productivity takes
        /// priority. Otherwise the full colour needs currentVal &gt;= maxVal with maxVal non-zero.
        /// For example, 500 of 500 with productivity 10 gets the second tag, while 500 with maxVal
        /// 0 gets the third.
        /// </summary>
        private string setLabel(long currentVal, int maxVal, int productivityType)
        {
            string formattedVal = DALBELIXHelper.AsQuantityString(currentVal);
            // productivityType indexes the city's productivity array, so each caller passes its
            // own resource's slot.
            int prod = CityExt.productivity(getCity())[productivityType];
            if (prod < 0 || currentVal < 0)
            {
                return string.Format("[E0000C]{0}[-]", formattedVal);
            }
            if (currentVal >= maxVal && maxVal != 0)
            {
                return string.Format("[4BBE00]{0}[-]", formattedVal);
            }
            return string.Format("[3B8D9A]{0}[-]", formattedVal);
        }
        #endregion

        #region Data Binding
        private string getFuelStoreAmountText(ManagedLabel mLabel)
        {
            // Registers the label with the city source for CityId and with the productivity source
            // under key 0 before building the text. The other store getters follow the same
            // pattern.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            // The maximum is cast to int before comparison, and index 2 selects the fuel
            // productivity slot.
            return setLabel(CityExt.getStoreFuel(getCity()), (int)CityExt.getMaxFuel(getCity()), 2);
        }
        private string getEnergyStoreAmountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return setLabel(CityExt.getStoreEnergy(getCity()), (int)CityExt.getMaxEnergy(getCity()), 4);
        }
        private string getMetalStoreAmountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return setLabel(CityExt.getStoreMetal(getCity()), (int)CityExt.getMaxMetal(getCity()), 3);
        }
        private string getMoneyStoreAmountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            // Money reads productivity slot 35, unlike the small indices used for the other
            // resources.
            return setLabel(CityExt.getStoreMoney(getCity()), (int)CityExt.getMaxMoney(getCity()), 35);
        }
        private string getPlasticStoreAmountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityProductivity, 0);
            return setLabel(CityExt.getStorePlastic(getCity()), (int)CityExt.getMaxPlastic(getCity()), 1);
        }
        private string getCrystalsCountText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, UserId);
            // The crystal count comes from the user's Money field and is subscribed to the User
            // source rather than the city.
            return DALBELIXHelper.getFormattedNumber(getUser().Money);
        }


        #endregion

        /// <summary>
        /// Acts only in Destroy mode, where it restores the destroy button's normal look and
        /// returns to Constructor mode. In any other mode it does nothing.
        /// </summary>
        protected bool rePlaceBtnNormalClick(GameObject go)
        {
            if (GameController.CurrentCityMode == CityMode.Destroy)
            {
                goDestroyBtnNormal.SetActive(true);
                goDestroyBtnPressed.SetActive(false);
                GameController.SetCityMode(CityMode.Constructor);
            }
            return true;
        }

        protected bool acceptButtonClick(GameObject go)
        {
            // Placement is checked for the current moving object first. On success, BuildNew
            // builds a new object and Build places the moving one, and other modes do nothing.
            if (CityMapController.getInstance().CanPlaceObject(CityMapController.getInstance().movingObject))
            {
                if (GameController.CurrentCityMode == CityMode.BuildNew)
                {
                    CityMapController.getInstance().BuildNewObjct();
                }
                else if (GameController.CurrentCityMode == CityMode.Build)
                {
                    CityMapController.getInstance().PlaceMovingObject(true);
                }
            }
            else
            {
                Debug.LogError("cant pace object in this tile " + CityMapController.getInstance().movingObject.MO.Name);
            }
            return true;
        }

        protected bool destroyBtnNormalClick(GameObject go)
        {
            // Only from Constructor mode: the replace button shows normal, the destroy button
            // shows pressed, and the city enters Destroy mode.
            if (GameController.CurrentCityMode == CityMode.Constructor)
            {
                goRePlaceBtnPressed.SetActive(false);
                goRePlaceBtnNormal.SetActive(true);
                goDestroyBtnNormal.SetActive(false);
                goDestroyBtnPressed.SetActive(true);
                GameController.SetCityMode(CityMode.Destroy);
            }
            return true;
        }

        protected bool cancelBtnClick(GameObject go)
        {
            // Build mode cancels the moving object and falls back to Constructor. Every other
            // mode, including Constructor, BuildNew and Destroy, returns straight to Normal.
            if (GameController.CurrentCityMode == CityMode.Build)
            {
                CityMapController.getInstance().CancelMovingObject();
                GameController.SetCityMode(CityMode.Constructor);
            }
            else
            {
                GameController.SetCityMode(CityMode.Normal);
            }
            return true;
        }

        public override void UpdatePosition()
        {
            // MoveToTop runs before the base positioning logic.
            MoveToTop();
            base.UpdatePosition();
        }
    }
}
