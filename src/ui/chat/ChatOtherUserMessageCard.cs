/*
 * Chat card for another user's message, with an avatar, a VIP badge, coloured text and a
 * selectable action panel. SetMessage and SetParentControl must be called before ShowControl,
 * which fills the card from the stored message and resets it to its unselected look. Clicking the
 * card makes it the parent chat's only selected card and reveals buttons to answer, write mail,
 * open the profile or complain about the sender. The parent must be a ChatControlMobile for the
 * selection and answer handlers to work.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.mail;
using dalbelix.ui.player_profile;
using System;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.chat
{
    public class ChatOtherUserMessageCard : Control
    {
        [SerializeField]
        UISprite spriteUserIcon;
        [SerializeField]
        GameObject goFakeCard;
        [SerializeField]
        GameObject goGlowClickContainer;
        [SerializeField]
        UILabel lblMessage;
        [SerializeField]
        GameObject goUsualPanel;
        [SerializeField]
        GameObject goAlliancePanelBG;
        [SerializeField]
        GameObject goCommonPanelBG;
        [SerializeField]
        GameObject goSelectedPanel;
        [SerializeField]
        dalbelix.ui.player_profile.VipImageCard _vipImageCard;

        public RedisChatMessage _message;
        Color PANEL_COLOR_COMMON_CHAT = new Color(0.08f, 0.45f, 0.21f, 0.7f);
        Color PANEL_COLOR_ALLIANCE_CHAT = new Color(0.27f, 0.32f, 0.6f, 0.7f);
        Control parentControl;

        const int NormalCardSize = 72;
        const int HeightCardSize = 60;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ChatOtherUserMessageCard SetMessage(RedisChatMessage message)
        {
            _message = message;
            return this;
        }

        public ChatOtherUserMessageCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl(); 

            // A Vip of 0 or less hides the badge; otherwise the level's entry in
            // GameStateStatic.vipsDict fills it.
            if (_message.Vip > 0)
            {
                _vipImageCard.ShowControl();
                _vipImageCard.SetVipCard(GameStateStatic.vipsDict[_message.Vip]);
            }
            else
            {
                _vipImageCard.HideControl();
            }

            KHAWUIHelper.setControlImage(spriteUserIcon, KHAWUIHelper.getUserAvatar(_message.UserAvatar));

            // The text is wrapped in NGUI colour tags. A message from someone else that contains
            // the current user's login followed by a comma, such as "Ann, hi" for login Ann, gets
            // the highlight colour; all others get the grey one.
            if (_message.SenderId != getUser().Id)
            {
                if (_message.Message.Contains(getUser().Login + ","))
                {
                    lblMessage.text = "[" + "E2B63FFF]" + _message.Message + "[-]";
                }
                else
                {
                    lblMessage.text = "[" + "ACACACFF]" + _message.Message + "[-]";
                }
            }
            else
            {
                lblMessage.text = "[" + "ACACACFF]" + _message.Message + "[-]";
            }

            // The two conditions are exact opposites, so exactly one background is active. The
            // alliance background shows when the sender's clan is set and equals
            // GameState.selfClanId, and the common one otherwise.
            goAlliancePanelBG.SetActive(_message.ClanId > 0 && _message.ClanId == GameState.selfClanId);
            goCommonPanelBG.SetActive(_message.ClanId < 1 || _message.ClanId != GameState.selfClanId);


            // Every show starts in the unselected state.
            HideGlow();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        /// <summary>
        /// Swaps the usual panel for the action panel.
        /// </summary>
        public void ShowSelectedInfo()
        {
            goSelectedPanel.SetActive(true);
            goUsualPanel.SetActive(false);
        }

        bool glowClickContainerClick(GameObject go)
        {
            HideGlow();
            return true;
        }

        public void HideGlow()
        {
            goSelectedPanel.SetActive(false);
            goUsualPanel.SetActive(true);
        }

        bool fakeCardClick(GameObject go)
        {

            // Messages with a SenderId of 0 or less cannot be selected.
            if (_message.SenderId <= 0)
            {
                return false;
            }

            // The previously selected card loses its glow before this one is recorded, so at most
            // one card shows its actions.
            if ((parentControl as dalbelix.ui.Mobile.chat.ChatControlMobile).selectedCard != null)
            {
                (parentControl as dalbelix.ui.Mobile.chat.ChatControlMobile).selectedCard.HideGlow();
            }

            (parentControl as dalbelix.ui.Mobile.chat.ChatControlMobile).selectedCard = this;
            ShowSelectedInfo();

            return true;
        }

        bool answerButtonClick(GameObject go)
        {
            (parentControl as Mobile.chat.ChatControlMobile).answerToUser();
            return false;
        }

        bool writeButtonClick(GameObject go)
        {
            // The chat is hidden before the mail dialog opens, and the dialog gets no parent.
            parentControl.HideControl();
            Controls.get<MailUserDialogControl>().SetParentControl(null).SetUser(_message.SenderId).ShowControl();
            return false;
        }

        bool profileButtonClick(GameObject go)
        {
            // The profile gets this card as its parent; the chat is hidden after the profile
            // opens.
            Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_message.SenderId).ShowControl();
            parentControl.HideControl();
            return false;
        }

        bool complainButtonClick(GameObject go)
        {
            // Sends a wrapper request with the sender id as its argument.
            WrapperHelper.wrapperRequest(241, _message.SenderId.ToString());
            return false;
        }

        string getUserNameText(ManagedLabel managedLabel)
        {
            // A message with Id below 1 shows no sender name.
            if (_message.Id < 1) { return null; }

            return _message.SenderName;
        }

        string getTimeLabelText(ManagedLabel managedLabel)
        {
            if (_message.Id < 1) { return null; }

            return _message.Time.ToString();
        }
    }
}
