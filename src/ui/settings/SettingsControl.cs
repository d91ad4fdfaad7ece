/*
 * Settings screen control that shows four boolean settings (music, sound, indicators, push) as
 * pairs of on/off buttons, and shows account buttons according to whether a social login is
 * mapped. ShowControl sets every button pair from GameState.settings, runs the base ShowControl
 * and then UpdateControl, which handles the social mapping. Each toggle click swaps the visible
 * button of its pair and assigns the matching GameState.settings property. HideControl calls Save
 * after the base hide. The private label methods take a ManagedLabel and return text, and the
 * click methods take the clicked GameObject and return a bool.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;
using dalbelix.server;
using dalbelix.communication.action;
using dalbelix.integration;

using synelix.subscription;

using Facebook.Unity;

namespace dalbelix.ui.settings
{
	public class SettingsControl : Control {
		[SerializeField] private GameObject goMusicOnButton;
        [SerializeField] private GameObject goMusicOffButton;
        
        [SerializeField] private GameObject goSoundsOnButton;
        [SerializeField] private GameObject goSoundsOffButton;
        
        [SerializeField] private GameObject goIndicatorsOnButton;
        [SerializeField] private GameObject goIndicatorsOffButton;

        [SerializeField] private GameObject goPushOnButton;
        [SerializeField] private GameObject goPushOffButton;

		[SerializeField] private GameObject goChangeButton;
        [SerializeField] private GameObject goBindButton;
        [SerializeField] private GameObject goExitButton;

        [SerializeField] private GameObject goDescr1Label;
        [SerializeField] private GameObject goDescr2Label;

        [SerializeField] private GameObject goSocialIcon;


        public override ControlType getType() {return ControlType.Interface;}

        public override void ShowControl() {
        		// Stores the current player's id in the inherited _userId field before the base
        		// ShowControl runs.
        		_userId = GameState.selfUserId;


        	// иконки прочих кнопок
            goMusicOnButton.SetActive(!GameState.settings.Music);
                // The On button above and this Off button are complementary, so only one of the
                // pair is visible. For example, Music true hides the On button and shows the Off
                // button.
                goMusicOffButton.SetActive(GameState.settings.Music);

            goSoundsOnButton.SetActive(!GameState.settings.Sound);
                goSoundsOffButton.SetActive(GameState.settings.Sound);

            goIndicatorsOnButton.SetActive(!GameState.settings.Indicators);
                goIndicatorsOffButton.SetActive(GameState.settings.Indicators);

            goPushOnButton.SetActive(!GameState.settings.Push);
                goPushOffButton.SetActive(GameState.settings.Push);

            // The base ShowControl runs after the button pairs are set. UpdateControl then sets
            // the account buttons, which depend on the social mapping rather than on settings.
            base.ShowControl();
            UpdateControl();
        }



        public override void UpdateControl() {
        	Debug.Log("SettingsControl ismapped:" + SocialLogin.isMapped());
        	// When the account is mapped, the exit button, the change button and the social icon
        	// are shown, and the bind button and the second description are hidden. When it is not
        	// mapped, the reverse holds.
        	goExitButton.SetActive(SocialLogin.isMapped());
            goChangeButton.SetActive(SocialLogin.isMapped());
        	goBindButton.SetActive(!SocialLogin.isMapped());

            // The first description label is hidden here in both mapping states.
            goDescr1Label.SetActive(false);
        	goDescr2Label.SetActive(!SocialLogin.isMapped());

            goSocialIcon.SetActive(SocialLogin.isMapped());
            // The icon image is assigned even when the icon object was just hidden.
            KHAWUIHelper.setControlImage(goSocialIcon.GetComponent<UISprite>(), SocialLogin.getSocialIcon());

        	base.UpdateControl();
        }

        /// <summary>
        /// Save is called only here. The click handlers below assign GameState.settings properties
        /// but do not call Save.
        /// </summary>
        public override void HideControl() {
            base.HideControl();
            GameState.settings.Save();
        }


        // ===============================================================================================
        // LABELS
        // ===============================================================================================
        private string getUserIdLabelText(ManagedLabel go) {
            // Ids below 1 give null instead of text. For example, id 42 gives "U42".
            if (getUser().Id < 1)
                return null;
            return "U" + getUser().Id;
        }

        private string getUserLoginLabelText(ManagedLabel go) {
            return SocialLogin.getPartnerInfo();
        }

        /// <summary>
        /// The text is the partner e-mail, but UpdateControl keeps this label hidden.
        /// </summary>
        private string getDescr1LabelText(ManagedLabel go) {
            return SocialLogin.getPartnerEmail();
        }

        private string getDescr2LabelText(ManagedLabel go) {
            return Localization.Get("MAPPING_DESCRIPTION");
        }




        // ===============================================================================================
        // BUTTON ACTIONS
        // ===============================================================================================
        private bool changeButtonClick(GameObject go) {
        	Debug.LogError("changeButtonClick");
			Controls.get<SettingsRebindAccountControl>().ShowControl();
            return true;
        }

        private bool bindButtonClick(GameObject go) {
        	Debug.LogError("bindButtonClick");
			Controls.get<SettingsBindAccountControl>().ShowControl();
            return true;
        }

        private bool exitButtonClick(GameObject go) {
        	Debug.LogError("exitButtonClick");
			SocialLogin.LogOut();
            return true;
        }

        /// <summary>
        /// Unlike the music, sound and indicator handlers, the two push handlers return false.
        /// </summary>
        private bool pushOnButtonClick(GameObject go) {
        	goPushOnButton.SetActive(false);
            goPushOffButton.SetActive(true);
			GameState.settings.Push = true;

            return false;
        }

        private bool pushOffButtonClick(GameObject go) {
        	goPushOnButton.SetActive(true);
            goPushOffButton.SetActive(false);
			GameState.settings.Push = false;

            return false;
        }


        /// <summary>
        /// Each toggle handler swaps the visible button of its pair and writes the setting,
        /// following the same rule as ShowControl so that the pair stays consistent with the stored
        /// value.
        /// </summary>
        private bool musicOnButtonClick(GameObject go) {
            goMusicOnButton.SetActive(false);
                goMusicOffButton.SetActive(true);

            GameState.settings.Music = true;
            return true;
        }

        private bool musicOffButtonClick(GameObject go) {
            goMusicOnButton.SetActive(true);
                goMusicOffButton.SetActive(false);

            GameState.settings.Music = false;
            return true;
        }


        private bool soundsOnButtonClick(GameObject go) {
            goSoundsOnButton.SetActive(false);
                goSoundsOffButton.SetActive(true);

            GameState.settings.Sound = true;
            return true;
        }

        private bool soundsOffButtonClick(GameObject go) {
            goSoundsOnButton.SetActive(true);
                goSoundsOffButton.SetActive(false);

            GameState.settings.Sound = false;
            return true;
        }


        private bool indicatorsOnButtonClick(GameObject go) {
            goIndicatorsOnButton.SetActive(false);
                goIndicatorsOffButton.SetActive(true);

            GameState.settings.Indicators = true;
            return true;
        }

        private bool indicatorsOffButtonClick(GameObject go) {
            goIndicatorsOnButton.SetActive(true);
                goIndicatorsOffButton.SetActive(false);

            GameState.settings.Indicators = false;
            return true;
        }
	}
}
