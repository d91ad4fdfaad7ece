using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.Mobile.chat;
using UnityEngine;

namespace dalbelix.ui.viewport
{
    /// <summary>
    /// Bottom bar on mobiles: the menu buttons, which the windows they open reset when they close,
    /// and the chat panel, which opens the chat, shows the newest common message and counts the
    /// messages that came after the last one read. The chat hides the panel while it is open.
    /// </summary>
    public class ViewPortBottomMobile : Control
    {
        [SerializeField]
        private GameObject goChatPanel;
        [SerializeField]
        private List<UIToggle> buttons = new List<UIToggle>();

        /// <summary>
        /// Id of the newest message read in the common and in the alliance chat.
        /// </summary>
        private int _lastReadCommonId;
        private int _lastReadAllianceId;

        public override ControlType getType()
        {
            return ControlType.Viewport;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ChatMessageRedis, 0, "UpdateControl");
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            UpdatePosition();
            base.UpdateControl();
            SetControlChanged();
        }

        public void HideChatPanel()
        {
            goChatPanel.SetActive(false);
        }

        public void ShowChatPanel()
        {
            goChatPanel.SetActive(true);
        }

        /// <summary>
        /// Everything the chat holds now counts as read, in the alliance chat or the common one.
        /// </summary>
        public void SetChatMessagesRead(bool isAllianceChat)
        {
            var messages = GameState.redisChatMessages.Where(x => (x.ClanId > 0) == isAllianceChat).ToList();
            if (messages.Count > 0)
            {
                if (isAllianceChat) _lastReadAllianceId = messages.Max(x => x.Id);
                else _lastReadCommonId = messages.Max(x => x.Id);
            }
            UpdateControl();
        }

        public void ResetButtons()
        {
            foreach (var button in buttons)
            {
                if (button != null) button.ResetControl();
            }
        }

        public override void UpdatePosition()
        {
            MoveToBottom(0f, 0);
            base.UpdatePosition();
        }

        private bool chatPanelClick(GameObject go)
        {
            Controls.get<ChatControlMobile>().ShowControl();
            return true;
        }

        private string getLastMessageText(ManagedLabel mLabel)
        {
            var messages = GameState.redisChatMessages.Where(x => x.ClanId < 1).ToList();
            if (messages.Count == 0) return null;
            var last = messages.OrderBy(x => x.Id).Last();
            return string.Format("{0}: {1}", last.SenderName, last.Message);
        }

        /// <summary>
        /// Messages of others after the last read, in the common chat and, for a clan member, in
        /// the alliance chat. Nothing unread gives an empty label.
        /// </summary>
        private string getUnreadCountText(ManagedLabel mLabel)
        {
            var count = GameState.redisChatMessages.Count(x => x.SenderId != GameState.selfUserId &&
                (x.ClanId < 1 ? x.Id > _lastReadCommonId : GameState.selfClanId > 0 && x.Id > _lastReadAllianceId));
            return count > 0 ? count.ToString() : null;
        }
    }
}
