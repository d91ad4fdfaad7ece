/*
 * Signs in to an existing web account. The enter button validates the e-mail and password from
 * their output labels and, when both pass, sends them to SocialLogin.CheckIsWebAccountExists.
 * ShowControl clears both inputs and resets both validity flags, so every opening starts with the
 * ENTER_MAIL and ENTER_PASSWORD prompts and the ONLY_LATIN hint. On success each check copies the
 * accepted text back into its input; on failure it lights a per-field marker and overwrites one
 * shared description string.
 */
using UnityEngine;
using dalbelix;
using dalbelix.integration;
using dalbelix.components;
using dalbelix.ui.adventures;
using dalbelix.ui.player;
using System.Text.RegularExpressions;

namespace dalbelix.ui.settings {

	public class SettingsEnterAccountControl : Control {
		//Объявление переменных
		[SerializeField] private ManagedLabel lblOutputNameLabel;
		[SerializeField] private ManagedLabel lblOutputPasswordLabel;

		[SerializeField] private GameObject goColliderInputNameLabel;
		[SerializeField] private GameObject goColliderInputPasswordLabel;
		[SerializeField] private GameObject goDescriptionLabel;

		[SerializeField] private GameObject goWrongNameSprite;
		[SerializeField] private GameObject goWrongPasswordSprite;

		[SerializeField] private GameObject goChangePasswordButton;
		[SerializeField] private GameObject goRestorePasswordButton;

		public const int STATE_ENTER_ACCOUNT = 1;
		public const int STATE_CREATE_ACCOUNT = 2;


		private bool _isPasswordValid;
		private bool _isEmailValid;
		private string _warningText;

		public override ControlType getType() {
			return ControlType.SmallInterface;
		}

		//Запуск окна
		public override void ShowControl() {
			// Resetting the flags here makes the label getters show prompts rather than text left
			// from a previous opening.
			_isPasswordValid = false;
			_isEmailValid = false;
			goChangePasswordButton.SetActive(false);
			goRestorePasswordButton.SetActive(false);
			_warningText = Localization.Get("ONLY_LATIN");
			goColliderInputNameLabel.GetComponent<UIInput>().value = null;
			goColliderInputPasswordLabel.GetComponent<UIInput>().value = null;
			UpdateControl();
			base.ShowControl();
		}

		//Обновление
		public override void UpdateControl() {
			base.UpdateControl();
		}

		//Закрытие окна
		public override void HideControl() {
			// Hides both markers so a reopened window starts unmarked; ShowControl then resets the
			// text and flags.
			goWrongNameSprite.SetActive(false);
			goWrongPasswordSprite.SetActive(false);
			base.HideControl();
		}

		//Вывод введённого e-mail
		private string getOutputNameLabelText(ManagedLabel mLabel) {
			if (!_isEmailValid) {
				return Localization.Get("ENTER_MAIL");
			} else {
				return goColliderInputNameLabel.GetComponent<UIInput>().value;
			}
		}

		//Вывод введённого пароля
		private string getOutputPasswordLabelText(ManagedLabel mLabel) {
			if (!_isPasswordValid) {
				return Localization.Get("ENTER_PASSWORD");
			} else {
				return goColliderInputPasswordLabel.GetComponent<UIInput>().value;
			}
		}

		//Вывод описания
		private string getDescriptionLabelText(ManagedLabel mLabel) {
			return _warningText;
		}

		//Вывод заголовка
		private string getTitleText(ManagedLabel mLabel) {
			return Localization.Get("SIGN_IN");
		}

		//Вывод заголовка кнопки ввода
		private string getEnterLabelText(ManagedLabel mLabel) {
			return Localization.Get("ENTER");
		}

		//Обработчик нажатия кнопки закрытия окна
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		//Обработчик нажатия кнопки смены пароля
		private bool changePasswordButtonClick(GameObject go) {
			Debug.LogError("меняем пароль");
			var control = Controls.get<SettingsChangePasswordControl>(null);
			control.ShowControl();
			return true;
		}

		//Обработчик нажатия кнопки восстановления пароля
		private bool restorePasswordButtonClick(GameObject go) {
			Debug.LogError("восстанавливаем пароль");
			return true;
		}

		private bool enterButtonClick(GameObject go) {
			// Both checks always run so both markers can light; the password check runs second, so
			// its warning replaces an e-mail warning in the shared text. The handler returns false
			// whether or not the existence check is sent.
			_isEmailValid = checkEmail();
			_isPasswordValid = checkPassword();

			if(_isEmailValid && _isPasswordValid) {
				dalbelix.integration.SocialLogin.CheckIsWebAccountExists(lblOutputNameLabel.GetComponent<UILabel>().text, lblOutputPasswordLabel.GetComponent<UILabel>().text);
			}
			return false;
		}

		//Проверка e-mail
		private bool checkEmail() {
			var outputEmailLabel = lblOutputNameLabel.GetComponent<UILabel>().text;
			if (outputEmailLabel != null && outputEmailLabel != string.Empty && outputEmailLabel != Localization.Get("ENTER_MAIL") && outputEmailLabel.Length >= 5 && IsValidEmail(outputEmailLabel)) {
				goWrongNameSprite.SetActive(false);
				goColliderInputNameLabel.GetComponent<UIInput>().value = outputEmailLabel;
				return true;
			} else if (outputEmailLabel.Length < 5){
				warningWrongName(Localization.Get("EMAIL_TOO_SMALL"));
				return false;
			} else if (!IsValidEmail(outputEmailLabel)) {
				warningWrongName(Localization.Get("INVALID_EMAIL"));
				return false;
			} else {
				warningWrongName(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
				return false;
			}
		}

		//Проверка пароля
		private bool checkPassword() {
			var outputPasswordLabel = lblOutputPasswordLabel.GetComponent<UILabel>().text;
			// The password only needs 5 or more characters and must differ from the ENTER_PASSWORD
			// prompt.
			if (outputPasswordLabel != null && outputPasswordLabel != string.Empty && outputPasswordLabel != Localization.Get("ENTER_PASSWORD") && outputPasswordLabel.Length >= 5) {
				goWrongPasswordSprite.SetActive(false);
				goColliderInputPasswordLabel.GetComponent<UIInput>().value = outputPasswordLabel;
				return true;
			} else if (outputPasswordLabel.Length < 5) {
				warningWrongPassword(Localization.Get("PASSWORD_TOO_SMALL"));
				return false;
			} else {
				// Reached only when the label holds the prompt text and that text is 5 or more
				// characters long.
				warningWrongPassword(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
				return false;
			}
		}

		//Сообщение о неправильном имени
		private void warningWrongName(string warningText) {
			// Shares _warningText with warningWrongPassword: whichever runs last decides the
			// description, and neither clears the other's marker.
			_warningText = warningText;
			goWrongNameSprite.SetActive(true);
			SetControlChanged();
		}

		//Сообщение о неправильном пароле
		public void warningWrongPassword(string warningText) {
			_warningText = warningText;
			goWrongPasswordSprite.SetActive(true);
			SetControlChanged();
		}

		public static bool IsValidEmail(string email) {
			var pattern = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
			if (Regex.IsMatch(email, pattern)) {
				if (Regex.Replace(email, pattern, string.Empty).Length == 0)
					return true;
				else
					return false;
			} else {
				return false;
			}
		}
	}
}
