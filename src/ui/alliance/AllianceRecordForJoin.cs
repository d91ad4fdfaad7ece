/*
 * Shows one clan as a row in the list of clans the user can join, and handles invites and join
 * requests for it. SetClan stores the clan, and ShowControl subscribes to invite changes and then
 * runs UpdateControl. UpdateControl loads data in a chain: first the clan leader, then that
 * leader's capital city. Each missing step is subscribed to and requested, and the method returns
 * early so that a later update continues the chain. Once both are present it sets the clan sprites
 * and finds any invite between this clan and the current user. The found invite, or the default,
 * decides the tooltip texts and what the invite button does.
 */
using System.Runtime.InteropServices.ComTypes;
using dalbelix.action;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.mail;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.alliance
{
    public class AllianceRecordForJoin : Control
    {
        private const int DIALOG_TYPE_INFO = 1;
        /// <summary>
        /// Request codes passed to WrapperHelper.wrapperRequest for creating and deleting an
        /// invite.
        /// </summary>
        private const int WRAPPER_CLAN_INVITE_CREATE = 157;
        private const int WRAPPER_CLAN_INVITE_DELETE = 159;

        [SerializeField] private ManagedLabel lblToolTipEnterLabel;
        [SerializeField] private ManagedLabel lblToolTipInviteLabel;

        [SerializeField] private UISprite spriteFinalEmblemIcon;
        [SerializeField] private UISprite spriteFinalLogoIcon;

        [SerializeField] private GameObject goClanStateIcon;
        [SerializeField] private GameObject goInviteIcon;
        [SerializeField] private GameObject goInviteTime;

        [SerializeField] private GameObject goIviteButton;
        [SerializeField] private GameObject goIviteCancelButton;

        [SerializeField] private GameObject goToolTipInvite;

        /// <summary>
        /// Defaults keep Id not positive, so the getters return empty strings until real data is
        /// loaded.
        /// </summary>
        private Clan clan = Defaults.Clan;
        private User user = Defaults.User;
        private City city = Defaults.City;
        private ClanInvite clanInvite = Defaults.ClanInvite;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public AllianceRecordForJoin SetClan(Clan clan)
        {
            this.clan = clan;
            return this;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateControl");
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            // The base refresh runs first, so it still happens when the method returns early
            // below.
            base.UpdateControl();
            this.user = this.getUserById(clan.Leader);
            if (user.Id <= 0)
            {
                // Subscribed to this leader's Id, so only that user's arrival runs UpdateControl
                // again.
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, clan.Leader, "UpdateControl");
                MyConn.GetData(DALBELIXDataSources.User, this.clan.Leader);
                return;
            }

            city = getCityById(user.Capital);
            if (city.Id <= 0)
            {
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, user.Capital, "UpdateControl");
                MyConn.GetData(DALBELIXDataSources.City, user.Capital);
                return;
            }

            clan.SetClanAvatarImages(spriteFinalEmblemIcon, spriteFinalLogoIcon);

            // Reset on each run so that an invite no longer in the list also clears the invite
            // icon.
            this.clanInvite = Defaults.ClanInvite;
            int index = GameState.clanInvitesList.FindIndex( x=> x.ClanId == clan.Id && x.UserId == GameState.selfUserId);
            if (index >= 0)
            {
                goInviteIcon.SetActive(true);
                goClanStateIcon.SetActive(false);

                clanInvite = GameState.clanInvitesList[index];
                // The countdown starts at the invite's age and runs forward: a server time of 5000
                // and an invite time of 4200 start it at 800.
                goInviteTime.GetComponent<KHAWUICountDown>().time = (float)GameState.currentServerTime - clanInvite.Time;
                goInviteTime.GetComponent<KHAWUICountDown>().startForward();
            }
            else
            {
                goInviteIcon.SetActive(false);
                // Without an invite, the clan state icon is shown only when FPrivate is 1.
                goClanStateIcon.SetActive(clan.FPrivate == 1);
            }

            this.SetControlChanged();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        private string getToolTipInviteLabelText(ManagedLabel mLabel)
        {
            // With no invite the tooltip text is ALLIANCE_IS_CLOSED. With an invite, FType 1 gives
            // the invited text and any other FType gives the request-sent text.
            if (clanInvite.Id <= 0)
            {
                return Localization.Get("ALLIANCE_IS_CLOSED");
            }

            return clanInvite.Id <= 0 || clanInvite.FType == 1
                ? Localization.Get("YOU_HAS_BEEN_INVITED_IN_CLAN")
                : Localization.Get("REQUEST_IN_CLAN_ALREADY_SENT");
        }

        private string getToolTipEnterLabelText(ManagedLabel mLabel)
        {
            // The enter text is shown with no invite or an FType 1 invite; any other invite shows
            // the cancel-request text.
            return Localization.Get(clanInvite.Id <= 0 || clanInvite.FType == 1 ? "ENTER_CLAN_UPPER" : "CANCEL_REQUEST_IN_CLAN");
        }

        private string getClanNameText(ManagedLabel managedLabel)
        {
            // Each call subscribes the label itself to updates of this clan.
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Clan, clan.Id);
            return clan.Name;
        }

        private string getPowerText(ManagedLabel managedLabel)
        {
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Clan, clan.Id);
            return DALBELIXHelper.AsQuantityString(clan.Power);
        }

        private string getPlacesCountText(ManagedLabel managedLabel)
        {
            if (clan.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Clan, clan.Id);
            }
            // 12 members at a level whose UserCount is 20 give "12/20". clan.Level must be a key
            // in clanLevelsDict, or the indexer throws.
            return clan.Id > 0
                ? string.Format("{0}/{1}",
                    clan.MemberCount, GameStateStatic.clanLevelsDict[clan.Level].UserCount)
                : string.Empty;
        }

        private string getUserTargetNameText(ManagedLabel managedLabel)
        {
            if (user.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.User, user.Id);
            }
            return user.Id > 0 ? user.Login : string.Empty;
        }

        private string getCityTargetNameText(ManagedLabel managedLabel)
        {
            if (city.Id > 0)
            {
                DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, city.Id);
            }
            return city.Id > 0 ? city.GetName() : string.Empty;
        }

        private bool recordButtonClick(GameObject gameObject)
        {
            // The parent must carry an AllianceCreateControl; the row's local Y is passed so the
            // dialog can be placed beside it.
            this.getParentControl().GetComponent<AllianceCreateControl>().ShowDialogWindow(clan.Id, this.clanInvite, this.transform.localPosition.y);
            return true;
        }

        private bool infoButtonClick(GameObject gameObject)
        {
            Controls.get<AllianceInfoControl>().SetParentControl(this).SetClan(clan.Id).ShowControl();

            return true;
        }

        private bool mailButtonClick(GameObject gameObject)
        {
            // The mail dialog is addressed to the clan leader's user Id.
            Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(clan.Leader).ShowControl();
            return true;
        }

        /// <summary>
        /// With no invite, a create request is sent, and the parent list hides only for a clan
        /// whose FPrivate is 0. With an FType 1 invite the user joins if the clan has room. A
        /// leader of another clan gets a message instead, another member is first sent through the
        /// exclude action, and a user without a clan accepts the invite. An invite of any other
        /// FType does nothing here. The method returns true on every path.
        /// </summary>
        private bool iviteButtonClick(GameObject gameObject)
        {
            if (clanInvite.Id <= 0)
            {
                WrapperHelper.wrapperRequest(WRAPPER_CLAN_INVITE_CREATE, clan.Id.ToString());

                if (clan.FPrivate == 0)
                {
                    this.getParentControl().HideControl();
                }
            }
            else if (clanInvite.FType == 1)
            {
                // The room check compares members with the level's limit: 20 of 20 members opens
                // the full-clan message.
                if (clan.MemberCount < GameStateStatic.clanLevelsDict[clan.Level].UserCount)
                {
                    if (GameState.selfClanId > 0)
                    {
                        if (GameState.selfClanMember.isClanLeader())
                        {
                            Controls.get<AssistantSmallControl>().Set(DIALOG_TYPE_INFO, Localization.Get("YOU_ARE_LEADER_CANT_INVITE_INTO_CLAN"), Localization.Get("OK")).ShowControl();
                        }
                        else
                        {
                            Action_WRAPPER_CLAN_USER_EXCLUDE.create(GameState.selfUserId, clan.Id);
                            this.getParentControl().HideControl();
                        }
                    }
                    else
                    {
                        Action_WRAPPER_CLAN_ACCEPT_INVITE.create(clan.Id);
                        this.getParentControl().HideControl();
                    }
                }
                else
                {
                    Controls.get<AssistantSmallControl>().Set(DIALOG_TYPE_INFO, Localization.Get("CLAN_MEMBER_IS_FULL"), Localization.Get("CLOSE")).ShowControl();
                }
            }

            return true;
        }

        private bool iviteCancelButtonClick(GameObject gameObject)
        {
            // Sends the delete request with the invite Id and the current user's Id.
            WrapperHelper.wrapperRequest(WRAPPER_CLAN_INVITE_DELETE, clanInvite.Id.ToString(), GameState.selfUserId.ToString());
            return true;
        }
    }
}
