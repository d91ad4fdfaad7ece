/*
 * Shows a large assistant dialog with a typed-out message and a button layout chosen by a window
 * type. A caller fills the fields through SetOneButtonParams, which returns the instance so
 * ShowControl can be chained onto it. ShowControl applies the layout and restarts the typewriter
 * on the message label. The viewport is hidden while the dialog is shown or updated. On hide, the
 * viewport comes back only when the dialog was flagged as the last in a chain. resetParams returns
 * the fields to their idle values between uses.
 */
using dalbelix.ui;
using dalbelix.components;
using dalbelix.data;
using KnCommon.ServerCommunication;
using dalbelix.helper.communication;
using dalbelix.communication.action;
using dalbelix.data.model;
using UnityEngine;
using com.synelix.json;
namespace dalbelix.ui.popups
{
	class AssistantBigControl : Control
	{

		/// <summary>
		/// Window type values read by SetButtonsPanel; NONE switches both button panels off.
		/// </summary>
		public const int ASSISTANT_WINDOW_TYPE_NONE = 0;
		public const int ASSISTANT_WINDOW_TYPE_ONE_BUTTON = 1;

		public const int ASSISTANT_WINDOW_TYPE_TWO_BLUE_BUTTONS = 2;
		public const int ASSISTANT_WINDOW_TYPE_BLUE_RED_BUTTONS = 3;
		public const int ASSISTANT_WINDOW_TYPE_GREEN_RED_BUTTONS = 4;
		// Control objects variables
		[SerializeField]
		private ManagedLabel lblAcceptButtonLabel = null;
		[SerializeField]
		private GameObject goTwoButtonsPanel = null;
		[SerializeField]
		private GameObject goGreenRightButton = null;
		[SerializeField]
		private GameObject goBlueRightButton = null;
		[SerializeField]
		private GameObject goControlCloseButton = null;
		[SerializeField]
		private GameObject goBlueLeftButton = null;
		[SerializeField]
		private GameObject goOneButonPanel = null;
		[SerializeField]
		private UILabel lblMessageLabel = null;

		private string _messageText;
		private string _singleButtonText;
		private string _avatarImage;
		private bool _lastDialogInChain;
		private bool _needShowNormalState;
		
		/// <summary>
		/// One of the ASSISTANT_WINDOW_TYPE_* values; SetOneButtonParams sets 1 and resetParams
		/// sets 0.
		/// </summary>
		private int _assistantWindowType;
		public string _windowSID;

		/// <summary>
		/// Assigned in ShowControl, so it stays null until the control has been shown at least
		/// once.
		/// </summary>
		private TypewriterEffect _typeWriter;
		public AssistantBigControl() : base() {}

		public override ControlType getType () {
			return ControlType.SmallInterface;
		}

		/// <summary>
		/// Stores the values that ShowControl and the label getters read, and fixes the window type
		/// to one button. It shows nothing itself, so ShowControl must follow, as in
		/// SetOneButtonParams(text, ok, sid, avatar, true, false).ShowControl().
		/// </summary>
		public AssistantBigControl SetOneButtonParams(string messageText, string buttonText, string windowSID, string avatarImage, bool lastDialog, bool showNormalState)
		{
			_messageText = messageText;
			_singleButtonText = buttonText;
			_windowSID = windowSID;
			_avatarImage = avatarImage;
			_lastDialogInChain = lastDialog;
			_needShowNormalState = showNormalState;
			_assistantWindowType = ASSISTANT_WINDOW_TYPE_ONE_BUTTON;
			return this;
		}

		private void SetButtonsPanel()
		{
			// NONE only switches the two panels off and leaves the individual buttons as a
			// previous layout set them; a value outside 0 to 4 changes nothing.
			switch (_assistantWindowType)
			{
				case ASSISTANT_WINDOW_TYPE_NONE:
					goOneButonPanel.SetActive(false);
					goTwoButtonsPanel.SetActive(false);
					break;

				case ASSISTANT_WINDOW_TYPE_ONE_BUTTON:
					goOneButonPanel.SetActive(true);
					goTwoButtonsPanel.SetActive(false);
					goBlueLeftButton.SetActive(true);
					goBlueRightButton.SetActive(true);
					goGreenRightButton.SetActive(false);
					goControlCloseButton.SetActive(false);
					break;

				case ASSISTANT_WINDOW_TYPE_TWO_BLUE_BUTTONS:
					goOneButonPanel.SetActive(false);
					goTwoButtonsPanel.SetActive(true);
					goBlueLeftButton.SetActive(true);
					goBlueRightButton.SetActive(true);
					goGreenRightButton.SetActive(false);
					goControlCloseButton.SetActive(false);
					break;

				case ASSISTANT_WINDOW_TYPE_BLUE_RED_BUTTONS:
					goOneButonPanel.SetActive(false);
					goTwoButtonsPanel.SetActive(true);
					goBlueLeftButton.SetActive(false);
					goBlueRightButton.SetActive(true);
					goGreenRightButton.SetActive(false);
					goControlCloseButton.SetActive(true);
					break;

				case ASSISTANT_WINDOW_TYPE_GREEN_RED_BUTTONS:
					goOneButonPanel.SetActive(false);
					goTwoButtonsPanel.SetActive(true);
					goBlueLeftButton.SetActive(false);
					goBlueRightButton.SetActive(false);
					goGreenRightButton.SetActive(true);
					goControlCloseButton.SetActive(true);
					break;

			}
		}

		public override void ShowControl () {
			ControlManager.HideViewport();
			SetButtonsPanel();
			_typeWriter = lblMessageLabel.GetComponent<TypewriterEffect>();
			_typeWriter.enabled = true;
			// Passes _messageText each time the dialog is shown, so the typing restarts with the
			// current message on every show.
			lblMessageLabel.GetComponent<TypewriterEffect>().ResetToBeginning(_messageText);
		
			base.ShowControl ();
		}

		public override void UpdateControl() {
			// Repeats the hide on each update, so the viewport stays hidden while the dialog is
			// open.
			ControlManager.HideViewport();
			base.UpdateControl();
		}
	
		public override void HideControl () 
		{
			// resetParams sets this to true, so a reset dialog restores the viewport on close;
			// false leaves the viewport hidden after this dialog closes.
			if (_lastDialogInChain)
			{
				ControlManager.ShowViewport();
			}
			base.HideControl ();
		}

		public void resetParams()
		{
			_messageText = "";
			_singleButtonText = "";
			_windowSID = "";
			_avatarImage = "";
			_lastDialogInChain = true;
			_needShowNormalState = false;
			_assistantWindowType = 0;
		}

		// Обработка нажатий кнопок
		protected bool acceptButtonClick(GameObject go) {
			// Closing through HideControl applies the last-in-chain viewport rule.
			HideControl();
			return true;
		}

		protected bool greenRightButtonClick(GameObject go) {
			return true;
		}

		protected bool blueRightButtonClick(GameObject go) {
			return true;
		}

		protected bool blueLeftButtonClick(GameObject go) {
			return true;
		}

		protected bool colliderBGClick(GameObject go) {
			// Switches off the typewriter component that ShowControl enabled; it needs ShowControl
			// to have run, since _typeWriter is assigned there.
			_typeWriter.enabled = false;
			return true;
		}

		// Заполнение данных в контроле
		protected string getMessageLabelText(ManagedLabel mLabel) {
			return _messageText;
		}

		protected string getAcceptButtonLabelText(ManagedLabel mLabel) {
			// Returns the text stored by SetOneButtonParams; after resetParams it is an empty
			// string.
			return _singleButtonText;
		}

		protected string getGreenRightButtonLabelText(ManagedLabel mLabel) {
			return "";
		}

		protected string getBlueRightButtonLabelText(ManagedLabel mLabel) {
			return "";
		}

		protected string getBlueLeftButtonLabelText(ManagedLabel mLabel) {
			return "";
		}

		protected string getCostLabelText(ManagedLabel mLabel) {
			return "";
		}
	}
}
