/*
 * A popup where a user types clan news of up to 255 characters and sends it to the server for
 * their own clan. ShowControl clears the text, gives the scroll view this control's depth and adds
 * its panel to ControlManager. The limit label shows the current length against 255. An empty
 * entry opens an assistant message instead of sending.
 */
using synelix;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.popups {
	public class NewsAddControl : Control {
		[SerializeField]
		private ManagedLabel lblLimit;
		[SerializeField]
		private ManagedLabel lblOutputNameLabel;
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goColliderInputNameLabel;

		private Control parentControl;
		
		public override ControlType getType() {
			return ControlType.SmallInterface;
		}
		
		public override void ShowControl() {
			base.ShowControl();
			lblOutputNameLabel.lbl.text = string.Empty;
			goColliderInputNameLabel.GetComponent<UIInput>().value = string.Empty;
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
		}
		
		public NewsAddControl SetParentControl(Control control) {
			parentControl = control;
			return this;
		}
		
		private string getOutputNameLabelText(ManagedLabel mLabel) {
			return string.Empty;
		}
		
		private string getLimitText(ManagedLabel mLabel) {
			// The scroll position is reset whenever the limit text refreshes, so the view follows
			// the text as it changes.
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
			// For example, 42 characters shows "42/255".
			return string.Format("{0}/{1}", lblOutputNameLabel.GetComponent<UILabel>().text.Length, 255);
		}
		
		// Button clicks
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		private bool addNewsButtonClick(GameObject go) {
			string newsText = lblOutputNameLabel.GetComponent<UILabel>().text;

			// Returns true after showing the assistant message. The popup stays open and nothing
			// is sent.
			if (newsText == string.Empty) {
				Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EMPTY_STRING_IS_NOT_ALLOWED"), Localization.Get("OK"), null).ShowControl();
				return true;
			}

			// Sends the clan id and the Base64-encoded text. The popup closes only when the
			// response is positive.
			long response = WrapperHelper.wrapperRequest(146, GameState.selfClanId.ToString(), CryptoFunctionsHelper.Base64WebSave(newsText));

			if (response > 0) {
				HideControl();
				return true;
			}
			
			return false;
		}
	}
}
