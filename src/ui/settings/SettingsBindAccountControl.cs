/*
 * Settings dialog for binding the account to a social login or to a private email login. Each
 * provider button calls SocialLogin.Login with that provider's key. UpdateControl runs before the
 * dialog shows and sets the button state to false for the provider matching the account's current
 * mapping type.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.account;

namespace dalbelix.ui.settings
{
	public class SettingsBindAccountControl : Control
	{
		[SerializeField] private GameObject goBindOKButton;
		[SerializeField] private GameObject goBindVKButton;
		[SerializeField] private GameObject goBindFBButton;
		[SerializeField] private GameObject goBindGoogleButton;
		[SerializeField] private GameObject goBindPrivateButton;
		
		public SettingsBindAccountControl ()
		{
		}
		
		public override ControlType getType ()
		{
			return ControlType.SmallInterface;
		}
		
		public override void ShowControl ()
		{
			// Button states are set before the base show, so the dialog first appears with the
			// current states.
			UpdateControl ();
			base.ShowControl ();
		}
		
		public override void UpdateControl ()
		{
			string accountMappingType = dalbelix.integration.SocialLogin.getMappingType ();

			// Only the button whose key equals the current mapping type gets false; the
			// private-login button is not touched here.
			KHAWUIHelper.SetButtonState(accountMappingType != "odnoklassniki", goBindOKButton, 1f);
			KHAWUIHelper.SetButtonState(accountMappingType != "vkontakte", goBindVKButton, 1f);
			KHAWUIHelper.SetButtonState(accountMappingType != "facebook", goBindFBButton, 1f);
			KHAWUIHelper.SetButtonState(accountMappingType != "googleplus", goBindGoogleButton, 1f);

			base.UpdateControl ();
		}

		public override void HideControl ()
		{
			base.HideControl ();
		}
		
		bool cancelButtonClick (GameObject go)
		{
			HideControl ();
			return true;
		}
		
		bool bindOKButtonClick (GameObject go)
		{
			UnityEngine.Debug.LogError ("OK");
			dalbelix.integration.SocialLogin.Login ("odnoklassniki");
			return false;
		}
		
		bool bindVKButtonClick (GameObject go)
		{
			UnityEngine.Debug.LogError ("VK");
			dalbelix.integration.SocialLogin.Login ("vkontakte");
			return false;
		}
		
		bool bindFBButtonClick (GameObject go)
		{
			UnityEngine.Debug.LogError ("FB");
			dalbelix.integration.SocialLogin.Login ("facebook");
			return false;
		}
		
		bool bindGoogleButtonClick (GameObject go)
		{
			UnityEngine.Debug.LogError ("Google");
			
			dalbelix.integration.SocialLogin.Login ("googleplus");
			return false;
		}
		
		bool bindPrivateButtonClick (GameObject go)
		{
			UnityEngine.Debug.LogError ("Private email");
			
			// Email binding opens a separate entry dialog instead of a provider login.
			Controls.get<SettingsEnterAccountControl>().ShowControl();

			return true;
		}
		
	}
}
