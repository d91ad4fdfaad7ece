/*
 * Dialog for entering a new password twice. ShowControl clears both inputs and resets the
 * description to the localized Latin-only hint. The two warning methods replace that text, show
 * the matching error sprite and mark the control changed so the description provider returns the
 * new text. HideControl turns both error sprites off so they are not still showing when the dialog
 * opens again.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;

namespace dalbelix.ui.settings
{
	public class SettingsChangePasswordControl : Control
	{
		[SerializeField] private ManagedLabel lblOutputPasswordLabel;
		[SerializeField] private ManagedLabel lblOutputTwinPasswordLabel;
		
		[SerializeField] private GameObject goColliderInputPasswordLabel;
		[SerializeField] private GameObject goColliderInputTwinPasswordLabel;
		
		[SerializeField] private GameObject goWrongPasswordSprite;
		[SerializeField] private GameObject goWrongTwinPasswordSprite;
		private string _warningText;
		
		public SettingsChangePasswordControl ()
		{
		}
		
		public override ControlType getType ()
		{
			return ControlType.SmallInterface;
		}
		
		public override void ShowControl ()
		{
			goColliderInputPasswordLabel.GetComponent<UIInput>().value = null;
			goColliderInputTwinPasswordLabel.GetComponent<UIInput>().value = null;
			
			_warningText = Localization.Get ("ONLY_LATIN");
			
			UpdateControl ();
			
			base.ShowControl ();
		}

		public override void UpdateControl ()
		{
			base.UpdateControl ();
		}

		public override void HideControl ()
		{
			goWrongPasswordSprite.SetActive(false);
			goWrongTwinPasswordSprite.SetActive(false);
			
			base.HideControl ();
		}
		
		private string getOutputPasswordLabelText (ManagedLabel mLabel)
		{
			return Localization.Get ("ENTER_NEW_PASSWORD");
		}

		private string getOutputTwinPasswordLabelText (ManagedLabel mLabel)
		{
			return Localization.Get ("REPEAT_PASSWORD");
		}

		/// <summary>
		/// Returns whatever the last warning stored, or the hint set by ShowControl.
		/// </summary>
		private string getDescriptionLabelText (ManagedLabel mLabel)
		{
			return _warningText;
		}
		
		bool cancelButtonClick (GameObject go)
		{
			HideControl ();
			return true;
		}
		
		bool changeButtonClick (GameObject go)
		{
			// Text is read from the display labels, not from the UIInput components that
			// ShowControl cleared.
			string password = lblOutputPasswordLabel.GetComponent<UILabel>().text;
			string passwordTwin = lblOutputTwinPasswordLabel.GetComponent<UILabel>().text;
			
			// Error markers from an earlier attempt are cleared on each press.
			goWrongPasswordSprite.SetActive(false);
			goWrongTwinPasswordSprite.SetActive(false);
			
			UnityEngine.Debug.LogError("меняем");
			
			return true;
		}
		
		void warningWrongPass (string warningText)
		{
			_warningText = warningText;
			goWrongPasswordSprite.SetActive(true);
			SetControlChanged();
		}
		
		private void warningWrongTwinPassword (string warningText)
		{
			_warningText = warningText;
			goWrongTwinPasswordSprite.SetActive(true);
			SetControlChanged();
		}
		
	}
}
