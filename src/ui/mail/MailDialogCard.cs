/*
 * Shows one conversation in the mail list: the opponent's avatar, name, VIP badge, last mail time
 * and unread count. SetMails binds the card to a MailLast and the opponent's user id. ShowControl
 * subscribes to user and VIP info data and calls UpdateControl. UpdateControl requests missing
 * data and returns early until it arrives. A negative id stands for the administration.
 */
using UnityEngine;
using com.synelix.json;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;

namespace dalbelix.ui.mail
{
    public class MailDialogCard:Control
    {
        [SerializeField] UISprite spriteUserIcon;
        [SerializeField] GameObject goNotReadIcon;
        [SerializeField] GameObject goReadIcon;
        [SerializeField] GameObject goMailCountImage;
        [SerializeField] GameObject goMail;
        [SerializeField] GameObject goVipImage;
        private MailLast _mail;
        private int _notReadCount;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public MailDialogCard SetMails(MailLast mailLast)
        {
            // A negative opponent id is handled separately in UpdateControl, getUserNameText and
            // deleteButtonClick.
            _userId = mailLast.OpponentUserId();
            _mail = mailLast;

            return this;
        }

        public int GetUserId()
        {
            return _userId;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, _userId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");

            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
            if (_userId > 0)
            {
                // An Id below 1 means the user is not cached. The early return also skips the
                // unread-count styling until the user arrives.
                if (getUserById(_userId).Id < 1)
                {
                    MyConn.GetData(DALBELIXDataSources.User, _userId);
                    return;
                }
                var user = getUserById(_userId);
                KHAWUIHelper.setControlImage(spriteUserIcon, user.getUserAvatarName());

                // The avatar is already set at this point; only the VIP badge and unread styling
                // wait for the VIP info.
                if (user.getVipInfo().Id < 1)
                {
                    MyConn.GetUserVipInfoByUserId(_userId);
                    return;
                }
                Vip vip = user.getCurrentVip();
                // An expired VIP shows the default VIP card, the same as for the administration.
                if (vip.isVipActive(user.getVipInfo().ExpireDate))
                {
                    goVipImage.GetComponent<VipImageCard>().SetVipCard(vip);   
                }
                else
                {
                    goVipImage.GetComponent<VipImageCard>().SetVipCard(Defaults.Vip);
                }
            }
            else if (_userId < 0)
            {//администрация
                goVipImage.GetComponent<VipImageCard>().SetVipCard(Defaults.Vip);
            }

            // Unread count 0 dims the card to half alpha; 1 shows it fully with no count badge; 3
            // shows it fully with the badge.
            _notReadCount = _mail.NotReadMessagesCount();
            if (_notReadCount>0)
            {
                goMail.GetComponent<UIWidget>().alpha = 1;
            }
            else
            {
                goMail.GetComponent<UIWidget>().alpha = 0.5f;
            }
            goMailCountImage.SetActive(_notReadCount > 1);
        }

        private string getReportDateTimeText(ManagedLabel mLabel)
        {
            return _mail.Time.ToString();
        }

        private string getUserNameText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
            if (_userId < 0) return "Administration";
            // Returns null while the user is not loaded; the User subscription lets the label
            // refresh later.
            if (getUserById(_userId).Id < 1) return null;
            return getUserById(_userId).Login;
        }

        private string getMailCountText(ManagedLabel mLabel)
        {
            return _notReadCount.ToString();
        }

        private bool bGClick(GameObject go)
        {
            // Both the background and the open button open the same dialog with this card as
            // parent.
            Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(_userId).ShowControl();
            return true;
        }

        private bool openButtonClick(GameObject go)
        {
            Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(_userId).ShowControl();
            return true;
        }

        private bool deleteButtonClick(GameObject go)
        {
            // Builds {"data":[{"id":"<userId>"}]} and sends it as wrapper request 95.
            var data = new JSONObject();
            var delArray = new JSONArray();

            var delElement = new JSONObject();
            delArray.pushObject(delElement.putString("id", _userId.ToString()));

            if (_userId < 0)
            {
                delElement = new JSONObject();
                delArray.pushObject(delElement.putString("id", (-2).ToString()));
            }
            else
            {
                GameState.selfUser.RejectAllInvitesFromUser(_userId);
            }

            data.putArray("data", delArray);
            
            WrapperHelper.wrapperRequest(95, data.ToString());

            return true;
        }

        private bool userIconClick(GameObject go)
        {
            // Only real users have a profile to open; clicks on the administration's icon do
            // nothing.
            if (_userId > 0)
            {
                Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_userId).ShowControl();
            }

            return true;
        }
    }
}
