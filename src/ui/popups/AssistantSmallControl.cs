/*
 * Shows a small assistant popup whose button layout comes from a show type. Its right button
 * either opens another control or starts a clan, hero, army or troop request. Set stores the
 * layout, texts and optional target control and clears any action, so SetAction must be called
 * after Set when an action is wanted. The click handlers dispatch on the action type and then call
 * HideControl, which resets the action to none. Show type -1 makes HideControl do nothing, while
 * HideControlForce closes the popup anyway.
 */
using dalbelix.ui;
using dalbelix.ui.army;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.helper.communication;
using KnCommon.ServerCommunication;
using com.synelix.json;
using dalbelix.communication;
using dalbelix.communication.action;
using DG.Tweening;
using KnCommon.Constants;
using dalbelix.ui.bank;
using dalbelix.ui.clan.new_clan;
using UnityEngine;

namespace dalbelix.ui.popups
{
	class AssistantSmallControl : Control
	{
		/// <summary>
		/// Action codes accepted by SetAction and dispatched by the button handlers; ACTION_NONE
		/// makes the right button open the control passed to Set.
		/// </summary>
		public const int ACTION_NONE = 0;
		public const int ACTION_CLAN_DISBAND = 1;
		public const int ACTION_CLAN_LEAVE = 2;
		public const int ACTION_CLAN_CHANGE_LEADER = 3;
		public const int ACTION_HERO_DESTROY_ITEM = 4;
		public const int ACTION_CLAN_DELETE_NEWS = 5;
		public const int ACTION_TYPE_SEND_REINFORCEMENT = 6;
		public const int ACTION_TYPE_ATTACK_CLANMATE_FIELD = 7;
		public const int ACTION_TYPE_DISBAND_TROOP = 8;
		public const int ACTION_TYPE_SCOUTING_CLANMATE_FIELD = 9;
		public const int ACTION_TYPE_RELOAD_GAME = 10;
		public const int ACTION_TYPE_UPDATE_CLIENT = 11;
		public const int TYPE_INFORMATIVE = 1;
		
		[SerializeField]
		private UISprite spriteRunning = null;
		[SerializeField]
		private GameObject goGerold = null;
		[SerializeField]
		private GameObject goRunningPanel = null;
		[SerializeField]
		private GameObject goLeftCloseButton = null;
		[SerializeField]
		private GameObject goRightShowButton = null;
		[SerializeField]
		private GameObject goCenterCloseButton = null;

		public AssistantSmallControl() : base() {}
		private int _showType;
		private string _buttonText;
		private string _descriptionText;
		// контрол, который требуется отобразить по нажатию на кнопку (к примеру BankControl)
		private Control _controlForShow;
		// тип действия
		private int _actionType;
		// данные для действия
		private int _actionData;
		/// <summary>
		/// Extra payload forwarded only for ACTION_TYPE_DISBAND_TROOP, alongside _actionData.
		/// </summary>
		private JSONArray _jsonActionData;

		/// <summary>
		/// Set through SetParentControl and hidden after a hero item is destroyed; when it is null
		/// that step is skipped.
		/// </summary>
		private Control parentControl;

		public override ControlType getType () {
			return ControlType.SmallInterface;
		}

		/// <summary>
		/// Show type 0 or -1 hides every button, 1 shows the centre close button, and 2 shows the
		/// left close and right show buttons. For example, BuyOrUsePremiumItemControl passes 2 with
		/// the bank control, so the right button opens the bank.
		/// </summary>
		public AssistantSmallControl Set(int showType, string descriptionText, string buttonText, Control controlForShow = null)
		{	
			_showType = showType;
			_buttonText = buttonText;
			_descriptionText = descriptionText;
			_controlForShow = controlForShow;
			_actionType = ACTION_NONE;
			return this;
		}

		/// <summary>
		/// With the defaults, _actionData is 0 and the JSON payload is null; call this after Set,
		/// because Set resets the action type.
		/// </summary>
		public AssistantSmallControl SetAction(int actionType, int actionData = 0, JSONArray jsonActionData = null)
		{	
			_actionType = actionType;
			_actionData = actionData;
			_jsonActionData = jsonActionData;
			return this;
		}

		public override void ShowControl () {
			// Values other than -1, 0, 1 and 2 leave the three buttons as a previous show set
			// them.
			switch (_showType)
			{
				case -1: // только информация BuildingNoActionControl
				case 0:	 // hide all non-required items
					goLeftCloseButton.SetActive(false);
					goRightShowButton.SetActive(false);
					goCenterCloseButton.SetActive(false);
					break;
				case 1:	// show center close button
					goLeftCloseButton.SetActive(false);
					goRightShowButton.SetActive(false);
					goCenterCloseButton.SetActive(true);
					break;
				case 2: // show left close and right show buttons
					goLeftCloseButton.SetActive(true);
					goRightShowButton.SetActive(true);
					goCenterCloseButton.SetActive(false);
					break;
			}
			base.ShowControl ();
		}

		public override void UpdateControl() {
			base.UpdateControl();
		}
	
		public override void HideControl () 
		{
			// Show type -1 keeps the popup open against ordinary hides, including the one each
			// click handler makes, and the action type is then not reset either.
			if (_showType == -1)
				return;
			_actionType = ACTION_NONE;
			base.HideControl ();
		}

		public void HideControlForce () 
		{
			_actionType = ACTION_NONE;
			base.HideControl ();
		}

		public AssistantSmallControl SetParentControl(Control control)
		{
			parentControl = control;
			return this;
		}

		// Обработка нажатий кнопок
		protected bool leftCloseButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		protected bool rightShowButtonClick(GameObject go) {
			switch (_actionType)
			{
				case ACTION_NONE:
					// Needs a non-null control from Set; Set defaults it to null.
					_controlForShow.ShowControl();
					break;
				case ACTION_CLAN_DISBAND:
					Action_WRAPPER_CLAN_DESTROY.create(GameState.selfClanId);
					break;
				case ACTION_CLAN_LEAVE:
					Action_WRAPPER_CLAN_USER_EXCLUDE.create(GameState.selfUserId);
					break;
				case ACTION_CLAN_CHANGE_LEADER:
					Action_WRAPPER_CLAN_CHANGE_LEADER.create(_actionData);
					break;
				case ACTION_HERO_DESTROY_ITEM:
					Action_WRAPPER_HERO_DESTROY_ITEM.create(_actionData);
					if (parentControl != null)
					{
						parentControl.HideControl();	
					}
					break;
				case ACTION_CLAN_DELETE_NEWS:
					var clanMember = ClanHelper.getClanMemberByUserId(GameState.selfUserId);
					// Only a member with lieutenant rights sends the delete request; for anyone
					// else no request is sent, and the popup still closes.
					if (clanMember.hasLieutenantRights())
					{
						WrapperHelper.wrapperRequest(WrapperActions.CLAN_DELETE_NEWS, GameState.selfClanId.ToString(), _actionData.ToString());
					}

					break;
				case ACTION_TYPE_SEND_REINFORCEMENT: // отправка подкреплений союзнику: выбор количества отправляемых войск
					Controls.get<ArmySendControl>().SetControl(_actionData, ArmySendControl.ARMY_SEND_REINFORCEMENT).ShowControl();
					break;
				case ACTION_TYPE_ATTACK_CLANMATE_FIELD: // атака поля союзника: выбор количества отправляемых войск
					Controls.get<ArmySendControl>().SetControl(_actionData, ArmySendControl.ARMY_SEND_CLANMATE_FIELD_ATTACK).ShowControl();
					break;
				case ACTION_TYPE_DISBAND_TROOP: // Уволить войска
					Action_WRAPPER_TROOPS_KILL.create(_actionData, _jsonActionData);
					break;
				case ACTION_TYPE_SCOUTING_CLANMATE_FIELD: // Разведка поля союзника: выбор количества отправляемых войск
					Controls.get<ArmySendControl>().SetControl(_actionData, ArmySendControl.ARMY_SEND_CLANMATE_FIELD_SCOUTING).ShowControl();
					break;
				// ACTION_TYPE_UPDATE_CLIENT has no case here, so for that action the right button
				// only closes the popup.
				case ACTION_TYPE_RELOAD_GAME:
					UnityEngine.Application.Quit();
					break;
			}
			// Runs after every action, so the popup closes even when the action opened another
			// control.
			HideControl();
			return true;
		}

		protected bool centerCloseButtonClick(GameObject go) {
			switch (_actionType)
			{
				// Both the reload and update actions end with Application.Quit; the update action
				// first opens a store page with Application.OpenURL.
				case ACTION_TYPE_RELOAD_GAME:
					UnityEngine.Application.Quit();
					break;
				case ACTION_TYPE_UPDATE_CLIENT:
					UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.synelix.android.generals");
					UnityEngine.Application.Quit();
					break;
			}
			HideControl();
			return true;
		}

		// Заполнение данных в контроле
		protected string getDescriptionLabelText(ManagedLabel mLabel) {
			return _descriptionText;
		}

		protected string getRightButtonLabelText(ManagedLabel mLabel) {
			return _buttonText;
		}

		/// <summary>
		/// The right and centre buttons show the same _buttonText; the show type decides which one
		/// is visible.
		/// </summary>
		protected string getCenterButtonLabelText(ManagedLabel mLabel) {
			return _buttonText;
		}
	}
}
