/*
 * A chat-style dialog with one correspondent, built as message cards inside a scrollable table.
 * ShowControl subscribes to Mail and ClanInvite updates, sets up panel depths, and asks the server
 * for the mail chain when no local mail id exists. It then calls UpdateControl, which adds cards
 * only for mails not already listed. lastMessageId skips rebuilds when the newest mail id has not
 * changed. Invite details are held in fields set by ShowInvitePanel and cleared by
 * HideInvitePanel; the accept and cancel buttons send the matching requests. HideControl removes
 * the cards and restores the bottom chat panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using dalbelix.ui.viewport;
using UnityEngine;

namespace dalbelix.ui.mail
{
  public class MailUserDialogControl : Control
  {
    private const int HEADER_HEIGHT = 120;
    private const int CHAT_OFFSET = -780;
    private const int FIRST_OPEN_DIALOG = -1;
    private const int DIALOG_HAS_DATA = 0;
    [SerializeField]
    private UISprite spriteControlCloseButton;
    [SerializeField]
    private GameObject goScrollBar;
    [SerializeField]
    private GameObject goScrollView;
    [SerializeField]
    private GameObject goTable;
    [SerializeField]
    private GameObject goColliderInputMessage;
    [SerializeField]
    private GameObject goSendButton;
    [SerializeField]
    private GameObject goInvitePanel;
    [SerializeField]
    private GameObject goButtonsPanel;
    /// <summary>
    /// -1 means the chain was just requested and the first UpdateControl only moves it to 0. After
    /// that it holds the newest mail id already rendered.
    /// </summary>
    private int lastMessageId = -1;
    /// <summary>
    /// Ids that already have a card. The list is cleared in ShowControl, while the cards themselves
    /// are removed in HideControl.
    /// </summary>
    private List<int> _mailsIds = new List<int>();
    private List<Control> _cards = new List<Control>();
    private string _inviteDescription;
    private int _inviteClanId;
    private int _inviteType;
    private int _inviteId;
    private int _senderId;
    private Clan _inviteClan;
    private Control parentControl;

    public override ControlType getType()
    {
      return ControlType.Interface;
    }

    public MailUserDialogControl SetUser(int userId)
    {
      // A correspondent id of -1 disables the send button and titles the dialog "Admin".
      this._userId = userId;
      return this;
    }

    public MailUserDialogControl SetParentControl(Control control)
    {
      this.parentControl = control;
      return this;
    }

    public override void ShowControl()
    {
      this._mailsIds.Clear();
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Mail, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateInvite");
      base.ShowControl();
      // The scroll and invite panels get this control's depth and are registered with
      // ControlManager.
      this.goScrollView.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
      ControlManager.AddPanel(this.goScrollView.GetComponent<UIPanel>(), false);
      if (this._userId == -1)
        KHAWUIHelper.SetButtonState(false, this.goSendButton, 1f);
      else
        KHAWUIHelper.SetButtonState(true, this.goSendButton, 1f);
      this.goInvitePanel.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
      ControlManager.AddPanel(this.goInvitePanel.GetComponent<UIPanel>(), false);
      this.goInvitePanel.SetActive(false);
      UISlider component = this.goScrollBar.GetComponent<UISlider>();
      // Track length is the panel height minus the thumb height. Example: a 600-high panel with a
      // 40-high thumb gives 560.
      component.foregroundWidget.height = (int) this.goScrollView.GetComponent<UIPanel>().height - component.thumb.gameObject.GetComponent<UISprite>().height;
      Controls.get<ViewPortBottomMobile>().HideChatPanel();
      // A result of 0 means no local mail with this user, so the chain is fetched and the next
      // UpdateControl only sets lastMessageId to 0.
      int idForDialog = GameState.selfUser.getLastMailIdWithUser(this._userId, true);
      if (idForDialog == 0)
      {
        MyConn.GetMailMessagesChain(idForDialog, this._userId, GameState.selfUserId);
        this.lastMessageId = -1;
      }
      else
        this.lastMessageId = 0;
      this.UpdateControl();
    }

    private void UpdateInvite()
    {
    }

    public override void UpdateControl()
    {
      int idForDialog = GameState.selfUser.getLastMailIdWithUser(this._userId, false);
      if (this.lastMessageId == -1)
      {
        this.lastMessageId = 0;
      }
      else
      {
        if (this.lastMessageId == idForDialog)
          return;
        // The user record is not loaded yet (Id < 1), so it is requested and the method returns.
        // lastMessageId is left unchanged, so a later update retries.
        if (this._userId > 0 && this.getUserById(this._userId).Id < 1)
        {
          MyConn.GetData(DALBELIXDataSources.User, new int[] { this._userId });
        }
        else
        {
          // Sorted by ascending id so cards are added oldest first.
          List<Mail> dialogMails = GameState.selfUser.getMailListWithUser(this._userId).OrderBy<Mail, int>(x => x.Id).ToList<Mail>();
          this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
          // If any mail addressed to this user is unread, request 92 is sent with the
          // correspondent's id.
          if (dialogMails.Any<Mail>(x =>
          {
            if (x.ReceiverRead == 0)
              return x.ReceiverId == GameState.selfUserId;
            return false;
          }))
            WrapperHelper.wrapperRequest(92, this._userId.ToString());
          foreach (Mail mail in dialogMails)
          {
            if (!this._mailsIds.Contains(mail.Id))
            {
              this._mailsIds.Add(mail.Id);
              if (mail.SenderId == GameState.selfUserId)
              {
                // Own mails with InviteId -2 get no card. Sender -1 gets a system card. Other
                // senders' invite messages are not shown or kept in _cards.
                if (mail.InviteId != -2)
                {
                  MyMessageCard component = Controls.get<MyMessageCard>(this.goTable).SetMail(mail);
                  component.ShowControl();
                  this._cards.Add(component);
                }
              }
              else if (mail.SenderId == -1)
              {
                SystemMessageCard component = Controls.get<SystemMessageCard>(this.goTable).SetMail(mail);
                component.ShowControl();
                this._cards.Add(component);
              }
              else
              {
                OtherUserMessageCard component = Controls.get<OtherUserMessageCard>(this.goTable).SetMail(mail, this);
                if (!component.isInviteMessage())
                {
                  component.ShowControl();
                  this._cards.Add(component);
                }
              }
            }
          }
          // If the pending invite's clan is not loaded, it is requested and the method returns
          // before lastMessageId updates. The next update finishes the layout, and mails already
          // in _mailsIds are skipped.
          if (this._inviteId > 0 && this._inviteClanId > 0)
          {
            this._inviteClan = this.getClanById(this._inviteClanId);
            if (this._inviteClan.Id < 1)
            {
              MyConn.GetData(DALBELIXDataSources.Clan, new int[] { this._inviteClanId });
              return;
            }
          }
          this.lastMessageId = idForDialog;
          this.goTable.GetComponent<UITable>().Reposition();
          this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
          base.UpdateControl();
          this.SetControlChanged();
        }
      }
    }

    public override void HideControl()
    {
      this.goColliderInputMessage.GetComponent<UIInput>().value = null;
      this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
      foreach (Control card in this._cards)
        card.RemoveControl();
      this._cards.Clear();
      this.HideInvitePanel();
      base.HideControl();
      Controls.get<ViewPortBottomMobile>().ShowChatPanel();
    }

    private string getTitleText(ManagedLabel mLabel)
    {
      // Subscribing the label to User refreshes the title once the correspondent's data arrives.
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
      if (this.getUserById(this._userId).Id > 0)
        return string.Format(Localization.Get("DIALOG_WITH"), this.getUserById(this._userId).Login);
      if (this._userId == -1)
        return string.Format(Localization.Get("DIALOG_WITH"), "Admin");
      return Localization.Get("MESSAGE_TO_SUPPORT");
    }

    private bool sendButtonClick(GameObject go)
    {
      string switchToDialog = this.goColliderInputMessage.GetComponent<UIInput>().value;
      // Rejects null or empty text, but unlike sendMessage it sends whitespace-only text. The
      // input is cleared before the mail is sent.
      if (switchToDialog == null || switchToDialog == string.Empty)
        return false;
      this.goColliderInputMessage.GetComponent<UIInput>().value = null;
      return Action_WRAPPER_SEND_MAIL.create(this._userId, switchToDialog);
    }

    public void sendMessage()
    {
      string switchToDialog = this.goColliderInputMessage.GetComponent<UIInput>().value;
      if (switchToDialog == null || switchToDialog == string.Empty || switchToDialog.Trim().Length <= 0)
        return;
      this.goColliderInputMessage.GetComponent<UIInput>().value = null;
      Action_WRAPPER_SEND_MAIL.create(this._userId, switchToDialog);
    }

    /// <summary>
    /// Stores the invite so the accept and cancel buttons can act on it, then shows the panel.
    /// </summary>
    public void ShowInvitePanel(int inviteClanId, string desciprionMessage, int inviteType, int inviteId, int senderId)
    {
      this._inviteDescription = desciprionMessage;
      this._inviteClanId = inviteClanId;
      this._inviteType = inviteType;
      this._inviteId = inviteId;
      this._senderId = senderId;
      this._inviteClan = this.getClanById(this._inviteClanId);
      this.goInvitePanel.SetActive(true);
    }

    private void HideInvitePanel()
    {
      this._inviteDescription = string.Empty;
      this._inviteClanId = 0;
      this._inviteType = 0;
      this._inviteId = 0;
      this._senderId = 0;
      this._inviteClan = Defaults.Clan;
      this.goInvitePanel.SetActive(false);
    }

    private string getInviteDescriptionLabelText(ManagedLabel mLabel)
    {
      return this._inviteDescription;
    }

    private bool acceptButtonClick(GameObject go)
    {
      // Returns false only when no invite clan id is set; otherwise true whatever branch runs.
      if (this._inviteClanId < 1)
        return false;
      Clan clan = this.getClanById(this._inviteClanId);
      if (this._inviteType == 1)
      {
        // Type 1 needs room in the clan, measured against the member limit for the clan's level in
        // clanLevelsDict.
        if (clan.MemberCount < GameStateStatic.clanLevelsDict[clan.Level].UserCount)
        {
          // A current clan leader only gets a message. Any other current member sends the exclude
          // action with their own id and the invite clan id.
          if (GameState.selfClanId > 0)
          {
            if (GameState.selfClanMember.isClanLeader())
            {
              Controls.get<AssistantSmallControl>().Set(1, Localization.Get("YOU_ARE_LEADER_CANT_INVITE_INTO_CLAN"), Localization.Get("OK"), null).ShowControl();
            }
            else
            {
              Action_WRAPPER_CLAN_USER_EXCLUDE.create(GameState.selfUserId, this._inviteClanId);
              this.HideInvitePanel();
            }
          }
          else
          {
            Action_WRAPPER_CLAN_ACCEPT_INVITE.create(this._inviteClanId);
            this.HideInvitePanel();
          }
        }
        else
          Controls.get<AssistantSmallControl>().Set(1, Localization.Get("CLAN_MEMBER_IS_FULL"), Localization.Get("CLOSE"), null).ShowControl();
      }
      else if (this._inviteType == 3)
      {
        // Type 3 sends request 168 with the invite id.
        WrapperHelper.wrapperRequest(168, this._inviteId.ToString());
        this.HideInvitePanel();
      }
      return true;
    }

    private bool cancelButtonClick(GameObject go)
    {
      // Declining sends request 159 with the invite and sender ids for type 1, or request 152 with
      // the invite id for type 3. Other types leave the panel open.
      if (this._inviteType == 1)
      {
        WrapperHelper.wrapperRequest(159, this._inviteId.ToString(), this._senderId.ToString());
        this.HideInvitePanel();
      }
      else if (this._inviteType == 3)
      {
        WrapperHelper.wrapperRequest(152, this._inviteId.ToString());
        this.HideInvitePanel();
      }
      return true;
    }
  }
}
