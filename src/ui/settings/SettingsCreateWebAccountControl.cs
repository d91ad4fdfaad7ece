/*
 * Collects an e-mail, a password and its confirmation for a new web account. The enter button
 * validates all three. Only when all three pass and the two password labels hold the same text
 * does it send the e-mail and password to SocialLogin.MapToWebAccount. Callers chain SetAccount
 * before ShowControl, so the remembered e-mail lands in the name input while both password inputs
 * are cleared. The check methods read the output labels, copy accepted text back into the inputs,
 * and raise per-field warnings that share one description string.
 */
using UnityEngine;
using dalbelix;
using dalbelix.integration;
using dalbelix.components;
using dalbelix.ui.adventures;
using dalbelix.ui.player;
using System.Text.RegularExpressions;

namespace dalbelix.ui.settings {

	public class SettingsCreateWebAccountControl : Control {
		//Объявление переменных
		[SerializeField] private ManagedLabel lblOutputNameLabel;
		[SerializeField] private ManagedLabel lblOutputPasswordLabel;
		[SerializeField] private ManagedLabel lblOutputConfirmPasswordLabel;
		[SerializeField] private ManagedLabel lblDescriptionLabel;
		[SerializeField] private GameObject goEnterButton;
		[SerializeField] private GameObject goRestorePasswordButton;
		[SerializeField] private GameObject goChangePasswordButton;
		
		[SerializeField] private GameObject goColliderInputNameLabel;
		[SerializeField] private GameObject goWrongNameSprite;
		
		[SerializeField] private GameObject goColliderInputPasswordLabel;
		[SerializeField] private GameObject goWrongPasswordSprite;

		[SerializeField] private GameObject goColliderConfirmPasswordLabel;
		[SerializeField] private GameObject goWrongConfirmPasswordSprite;

		private bool _isPasswordValid;
		private bool _isPasswordConfirmValid;
		/// <summary>
		/// Starts true, unlike the other two flags, so on first display the name label shows the
		/// e-mail given to SetAccount rather than the ENTER_MAIL prompt.
		/// </summary>
		private bool _isEmailValid = true;
		private string _lastEmail;
		/// <summary>
		/// One description text shared by all three fields; ShowControl resets it to the ONLY_LATIN
		/// hint and every warning method overwrites it.
		/// </summary>
		private string _warningText;

		public override ControlType getType() {
			return ControlType.SmallInterface;
		}

		/// <summary>
		/// Stores the e-mail for the next ShowControl and returns this so the call can be chained
		/// into it; a value set after ShowControl reaches the input only when the window is shown
		/// again.
		/// </summary>
		public SettingsCreateWebAccountControl SetAccount(string email) {
			_lastEmail = email;
			return this;
		}

		//Запуск окна
		public override void ShowControl() {
			goChangePasswordButton.SetActive(false);
			goRestorePasswordButton.SetActive(false);
			_warningText = Localization.Get("ONLY_LATIN");
			goColliderInputNameLabel.GetComponent<UIInput>().value = _lastEmail;
			goColliderInputPasswordLabel.GetComponent<UIInput>().value = null;
			goColliderConfirmPasswordLabel.GetComponent<UIInput>().value = null;
			UpdateControl();
			base.ShowControl();
		}

		//Обновление
		public override void UpdateControl() {
			base.UpdateControl();
		}

		//Закрытие окна
		public override void HideControl() {
			// Only the red markers are hidden; the validity flags keep their values across hide
			// and show, because ShowControl here does not reset them.
			goWrongNameSprite.SetActive(false);
			goWrongPasswordSprite.SetActive(false);
			goWrongConfirmPasswordSprite.SetActive(false);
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

		//Вывод подтверждения пароля
		private string getOutputConfirmPasswordLabelText(ManagedLabel mLabel) {
			if (!_isPasswordConfirmValid) {
				return Localization.Get("CONFIRM_PASSWORD");
			} else {
				return goColliderConfirmPasswordLabel.GetComponent<UIInput>().value;
			}
		}

		//Вывод описания
		private string getDescriptionLabelText(ManagedLabel mLabel) {
			return _warningText;
		}

		//Вывод заголовка
		private string getTitleText(ManagedLabel mLabel) {
			return Localization.Get("TO_CREATE_ACCOUNT");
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
			// All three checks run even if an earlier one fails, so every bad field gets its
			// marker; since they share _warningText, the last failing check (e-mail, then
			// password, then confirmation) decides the shown message.
			_isEmailValid = checkEmail();
			_isPasswordValid = checkPassword();
			_isPasswordConfirmValid = checkConfirmPassword();
			if(_isEmailValid && _isPasswordValid && _isPasswordConfirmValid) {
				// Compares the label texts that the successful checks just copied into the inputs;
				// e.g. "secret1" and "secret2" both pass the length check but land in the else
				// branch with the WRONG_PASSWROD_CONFIRM text.
				if (lblOutputPasswordLabel.GetComponent<UILabel>().text == lblOutputConfirmPasswordLabel.GetComponent<UILabel>().text) {
					dalbelix.integration.SocialLogin.MapToWebAccount(lblOutputNameLabel.GetComponent<UILabel>().text, lblOutputPasswordLabel.GetComponent<UILabel>().text);
				} else {
					warningWrongConfirmPassword(Localization.Get("WRONG_PASSWROD_CONFIRM"));
				}
			}
			// Returns false on every path, including after MapToWebAccount is called.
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
			if (outputPasswordLabel != null && outputPasswordLabel != string.Empty && outputPasswordLabel != Localization.Get("ENTER_PASSWORD") && outputPasswordLabel.Length >= 5) {
				goWrongPasswordSprite.SetActive(false);
				goColliderInputPasswordLabel.GetComponent<UIInput>().value = outputPasswordLabel;
				return true;
			} else if (outputPasswordLabel.Length < 5) {
				warningWrongPassword(Localization.Get("PASSWORD_TOO_SMALL"));
				return false;
			} else {
				warningWrongPassword(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
				return false;
			}
		}

		//Проверка подтверждения пароля
		private bool checkConfirmPassword() {
			var outputConfirmPasswordLabel = lblOutputConfirmPasswordLabel.GetComponent<UILabel>().text;
			// Only length and the prompt are tested here; equality with the password is left to
			// enterButtonClick.
			if (outputConfirmPasswordLabel != null && outputConfirmPasswordLabel != string.Empty && outputConfirmPasswordLabel != Localization.Get("CONFIRM_PASSWORD") && outputConfirmPasswordLabel.Length >= 5) {
				goWrongConfirmPasswordSprite.SetActive(false);
				goColliderConfirmPasswordLabel.GetComponent<UIInput>().value = outputConfirmPasswordLabel;
				return true;
			} else if (outputConfirmPasswordLabel.Length < 5) {
				warningWrongConfirmPassword(Localization.Get("PASSWORD_TOO_SMALL"));
				return false;
			} else {
				warningWrongConfirmPassword(Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"));
				return false;
			}
		}

		//Сообщение о неправильном имени
		private void warningWrongName(string warningText) {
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

		//Сообщение о неправильном подтверждении пароля
		public void warningWrongConfirmPassword(string warningText) {
			_warningText = warningText;
			goWrongConfirmPasswordSprite.SetActive(true);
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
