/*
 * Renders the mobile chat screen with two tabs, common chat and alliance chat, and builds one
 * message card per chat message held in GameState. ShowControl resets the panels and cards, then
 * rebuilds every card with createFirstMessages. Each UpdateControl call adds cards only for
 * message Ids not yet in _messages. Messages with ClanId below 1 go to the common table, and all
 * others go to the alliance table. The isAllianceChat field is shared by the tab switchers,
 * sendMessage and HideControl. It decides which tab is shown, which clan id a sent message carries
 * and which tab HideControl marks as read.
 */
using System;
using System.Collections.Generic;
using synelix;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.ui.chat;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.viewport;
using dalbelix.ui.popups;
using dalbelix.ui.multiclients;
using dalbelix.ui.alliance;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.Mobile.chat
{
	class ChatControlMobile : Control
	{
		/// <summary>
		/// Local copy of every message already turned into a card. UpdateControl compares GameState
		/// against these Ids, so an empty list makes it rebuild everything through
		/// createFirstMessages.
		/// </summary>
		private List<RedisChatMessage> _messages = new List<RedisChatMessage>();
		private RedisChatMessage _message = Defaults.RedisChatMessage;

		[SerializeField]
		private GameObject goTabs;
		[SerializeField]
		private GameObject goCommonChatButton;
		[SerializeField]
		private GameObject goCommonChatActive;
		[SerializeField]
		private GameObject goAllianceChatButton;
		[SerializeField]
		private GameObject goAllianceChatActive;
		[SerializeField]
		private GameObject goBG;
		[SerializeField]
		private GameObject goHasNoAlliance;
		[SerializeField]
		private GameObject goScrollViewCommonChat;
		[SerializeField]
		private GameObject goTableCommonChat;
		[SerializeField]
		private GameObject goScrollViewAllianceChat;
		[SerializeField]
		private GameObject goTableAllianceChat;
		[SerializeField]
		private GameObject goScrollBarCommon;
		[SerializeField]
		private GameObject goScrollBarAlliance;
		[SerializeField]
		private GameObject goChatBottom;
		[SerializeField]
		private GameObject goInputNameLabel;
		[SerializeField]
		private GameObject goOutputNameLabel;
		[SerializeField]
		private GameObject goSendMessageButton;
		/// <summary>
		/// Kept across HideControl and ShowControl, so the last tab is reopened, except that both
		/// methods force the common tab when the user has no clan.
		/// </summary>
		private bool isAllianceChat = false;

		/// <summary>
		/// Live cards per table, oldest first. UpdateControl trims index 0 once a list passes
		/// MAX_CHAT_MESSAGES.
		/// </summary>
		private List<Control> cardsCommon = new List<Control>();
		private List<Control> cardsAlliance = new List<Control>();

		public bool chatOpened = false;
		/// <summary>
		/// Slider threshold for auto-scrolling. A new message snaps the view to the bottom only
		/// when the slider value is above this, so a reader scrolled up to older messages keeps
		/// their place.
		/// </summary>
		private const float CHAT_SCROLL_VALUE = 0.9f;
		private const int HEADER_HEIGHT = 120;
		private const int MAX_CHAT_MESSAGES = 50;

		[SerializeField]
		private VipImageCard _vipImageCard;

		public ChatOtherUserMessageCard selectedCard;

		public ChatControlMobile() { }

		public override ControlType getType() { return ControlType.Interface; }

		public override void ShowControl()
		{
			goScrollViewCommonChat.SetActive(false);
			goScrollViewAllianceChat.SetActive(false);

			goHasNoAlliance.SetActive(false);

			_userId = GameState.selfUserId;

			base.ShowControl();

			Controls.get<ViewPortBottomMobile>().HideChatPanel();

			// Each scroll view and the bottom bar get this control's panel depth before
			// registration with ControlManager, so they draw at the same layer as the chat window.
			goScrollViewCommonChat.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollViewCommonChat.GetComponent<UIPanel>(), false);

			goScrollViewAllianceChat.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollViewAllianceChat.GetComponent<UIPanel>(), false);

			goScrollViewCommonChat.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);
			goScrollViewAllianceChat.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);

			goChatBottom.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goChatBottom.GetComponent<UIPanel>(), false);

			UISlider slider = goScrollBarCommon.GetComponent<UISlider>();
			// Scroll bar track length is the panel height minus the thumb sprite height. For
			// example, a 900 high panel and a 40 high thumb give an 860 foreground.
			slider.foregroundWidget.height = (int)goScrollViewCommonChat.GetComponent<UIPanel>().height - slider.thumb.gameObject.GetComponent<UISprite>().height;

			UISlider sliderAlliance = goScrollBarAlliance.GetComponent<UISlider>();
			sliderAlliance.foregroundWidget.height = (int)goScrollViewAllianceChat.GetComponent<UIPanel>().height - sliderAlliance.thumb.gameObject.GetComponent<UISprite>().height;

			// Old cards are removed before createFirstMessages rebuilds from GameState; otherwise
			// every message would appear twice after reopening.
			ClearCards();

			createFirstMessages();
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ChatMessage, 0);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0);

			// A user without a clan cannot keep the alliance tab, even if it was the tab left open
			// last time.
			if (GameState.selfClanId <= 0)
			{
				isAllianceChat = false;
			}

			if (isAllianceChat)
			{
				allianceChatSelect();
			}
			else
			{
				commonChatSelect();
			}

			goScrollBarCommon.GetComponent<UISlider>().Set(1.0f, true);
			goScrollBarAlliance.GetComponent<UISlider>().Set(1.0f, true);
			goScrollViewCommonChat.GetComponent<UIScrollView>().ResetPositionToBottom();
			goScrollViewAllianceChat.GetComponent<UIScrollView>().ResetPositionToBottom();
		}

		public override void UpdateControl()
		{
			base.UpdateControl();

			// Handles leaving a clan while the alliance tab is open by falling back to the common
			// tab.
			if (GameState.selfClanId <= 0 && isAllianceChat)
			{
				commonChatSelect();
			}

			// Every message in GameState is checked below, so several arriving between updates
			// each get a card.
			if (GameState.redisChatMessages.Count > 0)
			{
				if (_messages.Count > 0)
				{
					_message = GameState.redisChatMessages[GameState.redisChatMessages.Count - 1];
					_message = GameState.redisChatMessages[GameState.redisChatMessages.Count - 1];
				}
				else
				{
					// Nothing is shown yet, so every message is built at once and the per-message
					// loop below is skipped for this update.
					createFirstMessages();
					return;
				}
			}
			else
			{
				return;
			}

			foreach (RedisChatMessage newMessage in GameState.redisChatMessages)
			{
				_message = newMessage;
				// Matching by Id means repeated updates with the same message add no second card.
				int messageIndex = _messages.FindIndex(x => x.Id == _message.Id);
				if (messageIndex < 0)
				{
					_messages.Add(_message);

					if(_message.ClanId < 1)
					{
						AddCard(_message, goTableCommonChat, cardsCommon);
						// Only the card list is capped. The trimmed message stays in _messages, so
						// its Id still matches and the message is not added again. For example,
						// the 51st card removes card 0.
						if (cardsCommon.Count > MAX_CHAT_MESSAGES)
						{
							cardsCommon[0].HideControl();
							cardsCommon[0].RemoveControl();
							cardsCommon.RemoveAt(0);
						}

						// For example, a value of 0.95 snaps the view to the bottom, while 0.5
						// leaves the view where the user scrolled.
						float currentYValue = goScrollBarCommon.GetComponent<UISlider>().value;
						if (currentYValue > CHAT_SCROLL_VALUE)
						{
							goTableCommonChat.GetComponent<UITable>().Reposition();
							goScrollViewCommonChat.GetComponent<UIScrollView>().ResetPositionToBottom();
							goScrollBarCommon.GetComponent<UISlider>().Set(1.0f, true);
						}
					}
					else
					{
						AddCard(_message, goTableAllianceChat, cardsAlliance);
						if (cardsAlliance.Count > MAX_CHAT_MESSAGES)
						{
							cardsAlliance[0].HideControl();
							cardsAlliance[0].RemoveControl();
							cardsAlliance.RemoveAt(0);
						}

						float currentYValue = goScrollBarAlliance.GetComponent<UISlider>().value;
						if (currentYValue > CHAT_SCROLL_VALUE)
						{
							goTableAllianceChat.GetComponent<UITable>().Reposition();
							goScrollViewAllianceChat.GetComponent<UIScrollView>().ResetPositionToBottom();
							goScrollBarAlliance.GetComponent<UISlider>().Set(1.0f, true);
						}
					}
				}
			}

			UpdatePosition();
		}

		public override void HideControl()
		{
			// Resets the remembered tab when the user has no clan, so the next ShowControl starts
			// on common chat.
			if (getUser().ClanId < 1)
			{
				isAllianceChat = false;
			}

			base.HideControl();

			// Restores the compact chat panel hidden in ShowControl and marks the currently open
			// tab's messages as read.
			Controls.get<ViewPortBottomMobile>().ShowChatPanel();
			Controls.get<ViewPortBottomMobile>().SetChatMessagesRead(isAllianceChat);
		}

		public bool IsAllianceChat()
		{
			return isAllianceChat;
		}

		/// <summary>
		/// Shows the common tab and re-enables the input bar, which allianceChatSelect hides for
		/// clanless users. It also drops any selected card's glow, since that card belongs to the
		/// other tab's context.
		/// </summary>
		private void commonChatSelect()
		{
			setCommonChatButtons();
			isAllianceChat = false;

			goChatBottom.SetActive(true);

			goHasNoAlliance.SetActive(false);

			goScrollViewCommonChat.SetActive(true);
			goScrollViewAllianceChat.SetActive(false);

			goScrollBarCommon.SetActive(true);
			goScrollBarAlliance.SetActive(false);

			goTableCommonChat.GetComponent<UITable>().Reposition();

			goScrollBarCommon.GetComponent<UISlider>().Set(1.0f, true);
			goScrollViewCommonChat.GetComponent<UIScrollView>().ResetPositionToBottom();

			if (selectedCard != null)
			{
				selectedCard.HideGlow();
				selectedCard = null;
			}
		}

		/// <summary>
		/// Prefixes the selected sender's name to both the visible label and the input text. For
		/// example, sender "Kai" and typed "hi" give "Kai, hi". selectedCard must be set before
		/// this is called.
		/// </summary>
		public void answerToUser()
		{
			goOutputNameLabel.GetComponent<UILabel>().text = string.Format("{0}, {1}", selectedCard._message.SenderName, goOutputNameLabel.GetComponent<UILabel>().text);
			goInputNameLabel.GetComponent<UIInput>().value = string.Format("{0}, {1}", selectedCard._message.SenderName, goInputNameLabel.GetComponent<UIInput>().value);
			// Turning off select-all on focus keeps the caret after the inserted name instead of
			// selecting the whole text, which the next keystroke would replace.
			goInputNameLabel.GetComponent<UIInput>().selectAllTextOnFocus = false;
			goInputNameLabel.GetComponent<UIInput>().isSelected = true;
		}

		private void allianceChatSelect()
		{
			setAllianceChatButtons();
			isAllianceChat = true;

			goScrollViewCommonChat.SetActive(false);
			goScrollBarCommon.SetActive(false);

			// A clanless user sees the join prompt instead of an empty alliance view. Alliance
			// cards are discarded, and the input bar is hidden so nothing can be sent to clan 0
			// from this tab.
			if (getUser().ClanId < 1)
			{
				ClearAllianceCards();

				goHasNoAlliance.SetActive(true);

				goChatBottom.SetActive(false);

				goScrollViewAllianceChat.SetActive(false);
				goScrollBarAlliance.SetActive(false);

			}
			else
			{
				goScrollViewAllianceChat.SetActive(true);
				goScrollBarAlliance.SetActive(true);

				goTableAllianceChat.GetComponent<UITable>().Reposition();

				goScrollBarAlliance.GetComponent<UISlider>().Set(1.0f, true);
				goScrollViewAllianceChat.GetComponent<UIScrollView>().ResetPositionToBottom();
			}

			if (selectedCard != null)
			{
				selectedCard.HideGlow();
				selectedCard = null;
			}
		}

		private void setCommonChatButtons()
		{
			goCommonChatActive.SetActive(true);
			goAllianceChatActive.SetActive(false);
		}

		private void setAllianceChatButtons()
		{
			goAllianceChatActive.SetActive(true);
			goCommonChatActive.SetActive(false);
		}

		/// <summary>
		/// Chooses the card type by sender. A SenderId equal to this user gives an own card, any
		/// other positive id gives an other-user card, and zero or negative gives a system card.
		/// The first branch is tested first, so it wins any overlap. The new card is appended to
		/// cards, and the table is repositioned to lay it out.
		/// </summary>
		private void AddCard(RedisChatMessage message, GameObject tbl, List<Control> cards)
		{
			//если сообщение своё
			if (message.SenderId == UserId)
			{
				ChatMyMessageCard msgCard = Controls.get<ChatMyMessageCard>(tbl).SetParentControl(this).SetMessage(message);
				msgCard.ShowControl();
				cards.Add(msgCard);
			}
			//если сообщение от другого игрока
			else if (message.SenderId > 0 && message.SenderId != UserId)
			{
				ChatOtherUserMessageCard msgCard = Controls.get<ChatOtherUserMessageCard>(tbl).SetParentControl(this).SetMessage(message);
				msgCard.ShowControl();
				cards.Add(msgCard);
			}
			//если сообщение от системы
			else if (message.SenderId <= 0)
			{
				ChatSystemMessageCard msgCard = Controls.get<ChatSystemMessageCard>(tbl).SetParentControl(this).SetMessage(message);
				msgCard.ShowControl();
				cards.Add(msgCard);
			}

			tbl.GetComponent<UITable>().Reposition();
		}

		private void ClearAllianceCards()
		{
			foreach (Control control in cardsAlliance)
			{
				control.HideControl();
				control.RemoveControl();
			}
			cardsAlliance.Clear();
		}

		private void ClearCommonCards()
		{
			foreach (Control control in cardsCommon)
			{
				control.HideControl();
				control.RemoveControl();
			}
			cardsCommon.Clear();
		}

		private void ClearCards()
		{
			ClearCommonCards();
			ClearAllianceCards();
		}

		/// <summary>
		/// Replaces _messages with a new list copied from GameState, so later changes to
		/// GameState's list do not alter the known Ids. It then routes each message by ClanId and
		/// scrolls both views to the bottom.
		/// </summary>
		private void createFirstMessages()
		{
			_messages = new List<RedisChatMessage>(GameState.redisChatMessages);

			foreach (RedisChatMessage message in _messages)
			{
				if(message.ClanId < 1)
				{
					AddCard(message, goTableCommonChat, cardsCommon);
				}
				else
				{
					AddCard(message, goTableAllianceChat, cardsAlliance);
				}
			}

			goScrollBarCommon.GetComponent<UISlider>().Set(1.0f, true);
			goScrollBarAlliance.GetComponent<UISlider>().Set(1.0f, true);
			goScrollViewCommonChat.GetComponent<UIScrollView>().ResetPositionToBottom();
			goScrollViewAllianceChat.GetComponent<UIScrollView>().ResetPositionToBottom();
		}

		private bool sendMessageButtonClick(GameObject go)
		{
			sendMessage();
			return true;
		}

		private bool commonChatButtonClick(GameObject go)
		{
			commonChatSelect();
			SetControlChanged();
			return true;
		}

		private bool allianceChatButtonClick(GameObject go)
		{
			allianceChatSelect();
			SetControlChanged();
			return true;
		}

		private bool allianceJoinButtonClick(GameObject go)
		{
			Controls.get<AllianceCreateControl>().SetTab(1).ShowControl();
			return false;
		}

		/// <summary>
		/// Whitespace-only input is dropped. Otherwise both fields are cleared before the request,
		/// and the text is sent web-safe Base64 encoded with the clan id as a string. The clan id
		/// is 0 from the common tab.
		/// </summary>
		public void sendMessage()
		{
			string text = goInputNameLabel.GetComponent<UIInput>().value;

			//если текст пустой - не отправляем сообщение
			if (text.Length <= 0 || text.Trim().Length <= 0 || text == string.Empty) { return; }

			goOutputNameLabel.GetComponent<UILabel>().text = string.Empty;
			goInputNameLabel.GetComponent<UIInput>().value = string.Empty;

			int clanId = isAllianceChat ? GameState.selfClanId : 0;

			WrapperHelper.wrapperRequest(240
				, CryptoFunctionsHelper.Base64WebSave(text), clanId.ToString());
		}

		/// <summary>
		/// Picks the title localization key from the active tab.
		/// </summary>
		private string getTitleText(ManagedLabel mLabel)
		{
			if (isAllianceChat)
			{
				return Localization.Get("ALLIANCE_CHAT");
			}
			else
			{
				return Localization.Get("MAIN_CHAT");
			}
		}
	}
}
