/*
 * Lets the player bind the game account to a social network or open the web e-mail sign-in window.
 * Each social button calls SocialLogin.Login with that network's id string. UpdateControl, run by
 * ShowControl before the base call, compares SocialLogin.getMappingType with the same four ids, so
 * the button of the network already bound is passed false.
 */
using UnityEngine;
using dalbelix;
using dalbelix.integration;
using dalbelix.components;
using dalbelix.ui.adventures;
using dalbelix.ui.player;

namespace dalbelix.ui.settings {
	public class SettingsRebindAccountControl : Control {
		[SerializeField] private GameObject goBindOKButton;
		[SerializeField] private GameObject goBindVKButton;
		[SerializeField] private GameObject goBindFBButton;
		[SerializeField] private GameObject goBindGoogleButton;
		[SerializeField] private GameObject goBindPrivateButton;

		public override ControlType getType() {
			return ControlType.SmallInterface;
		}

		//Запуск окна
		public override void ShowControl() {
			UpdateControl();
			base.ShowControl();
		}

		//Обновление
		public override void UpdateControl() {
			var mappedAccount = dalbelix.integration.SocialLogin.getMappingType();
			// Each button is compared with a different literal, so at most one of the four is
			// passed false; the private e-mail button is not updated here.
			KHAWUIHelper.SetButtonState(mappedAccount != "odnoklassniki", goBindOKButton, 1f);
			KHAWUIHelper.SetButtonState(mappedAccount != "vkontakte", goBindVKButton, 1f);
			KHAWUIHelper.SetButtonState(mappedAccount != "facebook", goBindFBButton, 1f);
			KHAWUIHelper.SetButtonState(mappedAccount != "googleplus", goBindGoogleButton, 1f);
			base.UpdateControl();
		}

		//Закрытие окна
		public override void HideControl() {
			base.HideControl();
		}

		//Обработчик нажатия кнопки закрытия окна
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		//Обработчик нажатия привязки к ODN аккаунту
		private bool bindOKButtonClick(GameObject go) {
			Debug.LogError("OK");
			dalbelix.integration.SocialLogin.Login("odnoklassniki");
			return false;
		}

		//Обработчик нажатия привязки к VK аккаунту
		private bool bindVKButtonClick(GameObject go) {
			Debug.LogError("VK");
			dalbelix.integration.SocialLogin.Login("vkontakte");
			return false;
		}

		//Обработчик нажатия привязки к Facebook аккаунту
		private bool bindFBButtonClick(GameObject go) {
			Debug.LogError("FB");
			dalbelix.integration.SocialLogin.Login("facebook");
			return false;
		}

		//Обработчик нажатия привязки к Gplus аккаунту
		private bool bindGoogleButtonClick(GameObject go) {
			Debug.LogError("Google");
			dalbelix.integration.SocialLogin.Login("googleplus");
			return false;
		}

		//Обработчик нажатия привязки к PrivateMail аккаунту (web)
		private bool bindPrivateButtonClick(GameObject go) {
			Debug.LogError("Private email");
			// Opens SettingsEnterAccountControl, whose ShowControl clears its inputs; this window
			// stays open underneath.
			var control = Controls.get<SettingsEnterAccountControl>(null);
			control.ShowControl();
			return true;
		}
	}
}
