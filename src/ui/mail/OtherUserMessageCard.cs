using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.mail
{
    /// <summary>
    /// A mail from another player, in a conversation: sender, text and time. A mail carrying an
    /// invite (InviteId above 0, its Message a JSON object whose "type" is 1 for a clan invite or
    /// 3 for a diplomacy offer) gets no card: while the invite is still pending, the dialog's
    /// invite panel offers it instead.
    /// </summary>
    public class OtherUserMessageCard : Control
    {
        private Mail _mail;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public OtherUserMessageCard SetMail(Mail mail, MailUserDialogControl dialog)
        {
            _mail = mail;
            _userId = mail.SenderId;
            if (isInviteMessage())
            {
                int inviteType = JSONObject.FromString(mail.Message).getInt("type");
                if (inviteType == 1)
                {
                    int index = GameState.clanInvitesList.FindIndex(x => x.Id == mail.InviteId);
                    if (index >= 0)
                        dialog.ShowInvitePanel(GameState.clanInvitesList[index].ClanId, Localization.Get("YOU_HAS_BEEN_INVITED_IN_CLAN"), inviteType, mail.InviteId, mail.SenderId);
                }
                else if (inviteType == 3)
                {
                    int index = GameState.clanRelationshipInvitesList.FindIndex(x => x.Id == mail.InviteId);
                    if (index >= 0)
                    {
                        ClanRelationshipInvite invite = GameState.clanRelationshipInvitesList[index];
                        // Relationship 0 is a war offer and 2 a peace offer; another has no text.
                        string description = invite.Relationship == 0 ? Localization.Get("OFFER_WAR") : invite.Relationship == 2 ? Localization.Get("OFFER_PEACE") : string.Empty;
                        dialog.ShowInvitePanel(invite.ClanId, description, inviteType, mail.InviteId, mail.SenderId);
                    }
                }
            }
            return this;
        }

        public bool isInviteMessage()
        {
            return _mail.InviteId > 0;
        }

        private string getUserNameText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, _userId);
            // Null while the sender is still loading.
            if (getUserById(_userId).Id < 1) return null;
            return getUserById(_userId).Login;
        }

        private string getMessageText(ManagedLabel mLabel)
        {
            return _mail.Message;
        }

        private string getTimeLabelText(ManagedLabel mLabel)
        {
            return _mail.Time.ToString();
        }

        private bool userIconClick(GameObject go)
        {
            Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_userId).ShowControl();
            return true;
        }
    }
}
