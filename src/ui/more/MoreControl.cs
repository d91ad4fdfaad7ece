/*
 * Drives the "more" menu interface. On show, it binds the control to the player's own city,
 * subscribes it to mail data, disables the FAQ button and refreshes. Each refresh counts unread
 * admin mail for the support badge and shows or hides the marks and constructor entries depending
 * on whether the game is in city or map mode. Each button handler opens another control, many with
 * this menu set as parent. The workshop and market buttons first check that the city has that
 * building and otherwise show a small assistant popup.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.contentloaders;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.army;
using dalbelix.ui.attack;
using dalbelix.ui.bank;
using dalbelix.ui.bmp;
using dalbelix.ui.building_info;
using dalbelix.ui.city_infobar;
using dalbelix.ui.city_profile;
using dalbelix.ui.city_resources;
using dalbelix.ui.clan;
using dalbelix.ui.construction;
using dalbelix.ui.help_and_bugs;
using dalbelix.ui.map;
using dalbelix.ui.marks;
using dalbelix.ui.mail;
using dalbelix.ui.multi_use_present_item;
using dalbelix.ui.on_off;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using dalbelix.ui.quests;
using dalbelix.ui.rating_types;
using dalbelix.ui.resourcesdetail;
using dalbelix.ui.resourcesexchanger;
using dalbelix.ui.science;
using dalbelix.ui.settings;
using dalbelix.ui.sounds_and_music;
using dalbelix.ui.viewport;
using UnityEngine;
using synelix.subscription;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.more
{
    public class MoreControl : Control
    {

        #region PUBLIC MEMBERS
        /// <summary>
        /// Badge next to the support entry, visible only while the cached unread admin message
        /// count is above zero.
        /// </summary>
        [SerializeField] private GameObject goSupportNotifyIcon;
        [SerializeField] private GameObject goArmy;
        [SerializeField] private GameObject goFAQButton;
        /// <summary>
        /// The constructor entry and the all-marks entry in the next field are shown in city mode
        /// and hidden in map mode by UpdateControl.
        /// </summary>
        [SerializeField] private GameObject goConstructor;
        [SerializeField] private GameObject goAllMarks;
        #endregion
        #region PRIVATE MEMBERS

        /// <summary>
        /// Unread admin message count cached by UpdateControl. The badge label delegate reads this
        /// cached value, so the number only changes after a refresh.
        /// </summary>
        private int _newSupportMessageCount;
        
        #endregion
        #region CONST VALUES START

		#endregion CONST VALUES END
        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return ControlType.Interface;
        }
        
        public override void ShowControl()
        {
            // Always uses the player's own city id, whatever city was bound before.
            _cityId = GameState.selfCityId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Mail);
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.MailLast);

            // The FAQ button is switched off on every show, before the base show and the refresh.
            KHAWUIHelper.SetButtonState(false, goFAQButton);

            base.ShowControl();

            // The refresh runs after the base show, so the badge and the mode-dependent entries
            // match the current mail and game mode.
            UpdateControl();

        }
		public override void UpdateControl()
        {
            _newSupportMessageCount = MailLastExt.NotReadAdminMessageCount();

            goSupportNotifyIcon.SetActive(_newSupportMessageCount > 0);

            // Only city and map modes change the two entries; in any other mode they keep whatever
            // visibility they had.
            switch (GameController.CurrentMode)
            {
                case GameMode.City:
                    goAllMarks.SetActive(true);
                    goConstructor.SetActive(true);
                    break;
                case GameMode.Map:
                    goAllMarks.SetActive(false);
                    goConstructor.SetActive(false);
                    break;
            }

            

            base.UpdateControl();
        }

		public override void HideControl()
        {
            // The bottom viewport buttons are reset on every hide, including when the constructor
            // button hides this menu itself.
            Controls.get<ViewPortBottomMobile>().ResetButtons();

            base.HideControl();
        }
        #endregion
        #region EVENTS

        #endregion
        #region UI DELEGATES

        private string getSupportNotifyCountText(dalbelix.components.ManagedLabel mLabel)
        {
            return _newSupportMessageCount.ToString();
        }
        #endregion

        #region OTHER FUNCTIONS

        #endregion
        #region ACTIONS
        bool supportButtonClick(GameObject go)
        {
            // Opens the mail dialog through SetUser(-2); unlike many other entries, no parent
            // control is set here.
            Controls.get<MailUserDialogControl>().SetUser(-2).ShowControl();
            return true;
        }

        private bool settingsButtonClick(GameObject go)
        {
            Controls.get<SettingsControl>().ShowControl();
            return true;
        }

        private bool craftButtonClick(GameObject go)
        {
            // A building id above zero means the city has a war factory. The two success-level
            // flags are OR-ed into one int mask passed to SetBuilding.
            CityBuilding workshop = getCity().getCityBuildingByType(CityBuildingType.WARFABRIC);
            if (workshop.Id > 0)
            {
                Controls.get<BuildingInfoControl>().SetParentControl(this).SetBuilding(workshop, (int)SSuccessLevel.SUCCESS_LEVEL_2 | (int)SSuccessLevel.SUCCESS_LEVEL_3).ShowControl();
            }
            else
            {
                // Without the building, a small assistant popup shows the localized requirement
                // text with an OK label instead of the building info.
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("WAR_FABRIC_REQUIRED"), Localization.Get("OK"), null).ShowControl();
            }
            return true;
        }

        private bool saleButtonClick(GameObject go)
        {
            Controls.get<BankControl>().SetParentControl(this).ShowControl();
            return true;
        }

        private bool allMarksButtonClick(GameObject go)
        {
            Controls.get<MarksControl>().SetParentControl(this).ShowControl();
            return true;
        }

        private bool questsButtonClick(GameObject go)
        {
            Controls.get<QuestsControl>().ShowControl();
            return true;
        }

        private bool profileButtonClick(GameObject go)
        {
            Controls.get<UserProfileControl>().SetParentControl(this).SetTab(1).ShowControl();
            return true;
        }

        private bool cityButtonClick(GameObject go)
        {
            Controls.get<CityProfile>().SetParentControl(this).SetCity(getCity().Id).ShowControl();
            return true;
        }

        private bool constructorButtonClick(GameObject go)
        {
            // The menu is hidden before the mode switch, so the bottom viewport buttons are
            // already reset when constructor mode begins.
            HideControl();
            GameController.SetCityMode(CityMode.Constructor);
            return true;
        }

        private bool sciencesButtonClick(GameObject go)
        {
            Controls.get<ScienceControl>().SetParentControl(this).ShowControl();
            return true;
        }

        private bool marketButtonClick(GameObject go)
        {
            CityBuilding building = getCity().getCityBuildingByType(CityBuildingType.MARKET);
            // Same check as the craft entry: an id above zero means the market exists, otherwise
            // the missing-market popup is shown.
            if (building.Id > 0)
            {
                Controls.get<BuildingInfoControl>().SetParentControl(this).SetBuilding(building, (int)SSuccessLevel.SUCCESS_LEVEL_2 | (int)SSuccessLevel.SUCCESS_LEVEL_3).ShowControl();
            }
            else
            {
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("MARKET_IS_MISSING"), Localization.Get("OK"), null).ShowControl();
            }
            return true;
        }

        private bool resourceButtonClick(GameObject go)
        {
            Controls.get<ResourcesDetailControl>().SetParentControl(this).SetTab(1).ShowControl();
            return true;
        }

        private bool ratingButtonClick(GameObject go)
        {
            Controls.get<RatingTypesControl>().ShowControl();
            return true;
        }

        private bool fAQButtonClick(GameObject go)
        {
            return false;
        }

        private bool armyButtonClick(GameObject go)
        {
            Controls.get<ArmyControl>().SetParentControl(this).ShowControl();
            return true;
        }
        #endregion
    }
}
