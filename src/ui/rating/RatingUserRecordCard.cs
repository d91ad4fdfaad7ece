/*
 * Shows one row of a player or alliance rating list and opens the parent list's detail dialog when
 * the row is clicked. A caller first runs SetUserRecord or SetAllianceRecord, which choose the
 * side for the rank icon and the side for the clan avatar, build the color-tagged label strings
 * and, where needed, subscribe to clan updates. SetParentControl must also have run before a
 * click. ShowControl then subscribes to the record's user and runs UpdateControl. UpdateControl
 * fills the icons once the user and clan are cached; otherwise it requests them through MyConn and
 * waits for the subscriptions to call it again.
 */
using System;
using UnityEngine;
using dalbelix.data;
using synelix.collection;
using synelix.subscription;
using dalbelix.data.model;
using dalbelix.ui.troops_enter_page;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.ui.clan_details;
using dalbelix.ui.about;
using dalbelix.ui.viewport;

namespace dalbelix.ui.rating
{
    public class RatingUserRecordCard : Control
    {
        [SerializeField]
        UISprite spriteLeftRangIcon;
        [SerializeField]
        UISprite spriteRightRangIcon;
        [SerializeField]
        UISprite spriteLeftClanAvatar;
        [SerializeField]
        UISprite spriteLeftClanAvatarColor;
        [SerializeField]
        UISprite spriteRightClanAvatar;
        [SerializeField]
        UISprite spriteRightClanAvatarColor;
        [SerializeField]
        GameObject goBgSelected;
        [SerializeField]
        GameObject goBgMyRecord;
        /// <summary>
        /// Set by SetUserRecord or SetAllianceRecord and read by ShowControl, UpdateControl and the
        /// click handler, so one of those Set methods must run first.
        /// </summary>
        RatingRecord _record;
        /// <summary>
        /// The Set methods reset user and clan to the Defaults placeholders; an Id below 1 means
        /// not loaded yet, and UpdateControl replaces them once the cache holds the real objects.
        /// </summary>
        User user;
        Clan clan;
        bool isMyRecord;
        bool allianceRecord;
        private string _position = string.Empty;
        private string name1 = string.Empty;
        private string name2 = string.Empty;
        private string _ratingValue = string.Empty;
        Control parentControl;
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override void ShowControl()
        {
            // Reads _record, so a Set method must already have run; the subscription names
            // UpdateControl as the method to rerun when this user's data changes.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, _record.UserId, "UpdateControl");
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
            // A user whose Id is below 1 is still the placeholder, so the cache is tried first,
            // and a server request follows only if the cache also misses.
            if (user.Id < 1)
            {
                user = getUserById(_record.UserId);
            }
            if (user.Id < 1)
            {
                MyConn.GetData(DALBELIXDataSources.User, _record.UserId);
                // Nothing is drawn yet; the user subscription made in ShowControl reruns this
                // method when the requested data arrives.
                return;
            }
            if (_record.ClanId > 0)
            {
                if (clan.Id < 1)
                {
                    clan = getClanById(_record.ClanId);
                }
                if (clan.Id < 1)
                {
                    MyConn.GetData(DALBELIXDataSources.Clan, _record.ClanId);
                    return;
                }
            }
            // Sprite name built from the user's title, e.g. title 3 gives "player_rank_lvl_3".
            String setValue = string.Format("player_rank_lvl_{0}", user.Title);
            if (!allianceRecord)
            {
                KHAWUIHelper.setControlImage(spriteLeftRangIcon, setValue);
                // Left is user, left icon for user, right icon for clan
                if (_record.ClanId > 0) clan.SetClanAvatarImages(spriteRightClanAvatarColor, spriteRightClanAvatar);
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteRightRangIcon, setValue);
                if (_record.ClanId > 0) clan.SetClanAvatarImages(spriteLeftClanAvatarColor, spriteLeftClanAvatar);
            }
        }

        public RatingUserRecordCard SetUserRecord(RatingRecord record, int position)
        {
            allianceRecord = false;
            user = Defaults.User;
            clan = Defaults.Clan;
            spriteLeftRangIcon.gameObject.SetActive(true);
            spriteLeftClanAvatarColor.gameObject.SetActive(false);
            spriteLeftClanAvatar.gameObject.SetActive(false);

            spriteRightRangIcon.gameObject.SetActive(false);
            _record = record;
            if (_record.ClanId > 0)
            {
                DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, _record.ClanId, "UpdateControl");
                spriteRightClanAvatarColor.gameObject.SetActive(true);
                spriteRightClanAvatar.gameObject.SetActive(true);
            }
            else
            {
                spriteRightClanAvatarColor.gameObject.SetActive(false);
                spriteRightClanAvatar.gameObject.SetActive(false);
            }
            isMyRecord = GameState.selfUserId == _record.UserId;
            // Shades every second row: positions 2, 4 and 6 get the selected background, while 1,
            // 3 and 5 do not.
            goBgSelected.SetActive(position % 2 == 0);
            if (goBgMyRecord != null)
            {
                if (isMyRecord) goBgMyRecord.SetActive(true);
                else goBgMyRecord.SetActive(false);
            }
            // The own row uses the same 64CFCF tag for every label, and other rows use one color
            // per column; in NGUI markup, [-] ends the color.
            _position = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[E2B63F]{0}[-]", position);
            name1 = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[ACACAC]{0}[-]", _record.UserName);
            name2 = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[C7EFFF]{0}[-]", _record.ClanName);
            // The stored rating is negated before display, e.g. a RatingValue of -1500 becomes the
            // quantity string for 1500; the long conversion drops any fraction toward zero.
            _ratingValue = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[ACACAC]{0}[-]", DALBELIXHelper.AsQuantityString((long)(-(decimal)_record.RatingValue)));

            return this;
        }

        public RatingUserRecordCard SetAllianceRecord(RatingRecord record, int position)
        {
            allianceRecord = true;
            user = Defaults.User;
            clan = Defaults.Clan;
            spriteRightRangIcon.gameObject.SetActive(true);
            spriteRightClanAvatarColor.gameObject.SetActive(false);
            spriteRightClanAvatar.gameObject.SetActive(false);
                        
            spriteLeftRangIcon.gameObject.SetActive(false);
            spriteLeftClanAvatarColor.gameObject.SetActive(true);
            spriteLeftClanAvatar.gameObject.SetActive(true);
            _record = record;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, _record.ClanId, "UpdateControl");
            // Requires a positive selfClanId, so a player without a clan (id 0) is not highlighted
            // on rows whose ClanId is also 0.
            isMyRecord = GameState.selfClanId > 0 && GameState.selfClanId == record.ClanId;
            goBgSelected.SetActive(position % 2 == 0);
            if (goBgMyRecord != null)
            {
                if (isMyRecord) goBgMyRecord.SetActive(true);
                else goBgMyRecord.SetActive(false);
            }
            _position = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[E2B63F]{0}[-]", position);
            // The columns are swapped relative to SetUserRecord: the first name label shows the
            // clan and the second shows the user.
            name1 = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[ACACAC]{0}[-]", _record.ClanName);
            name2 = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[C7EFFF]{0}[-]", _record.UserName);
            _ratingValue = string.Format(isMyRecord ? "[64CFCF]{0}[-]" : "[ACACAC]{0}[-]", DALBELIXHelper.AsQuantityString((long)(-(decimal)_record.RatingValue)));

            return this;
        }

        public RatingUserRecordCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// The label getters return the strings built by the Set method; the label argument is not
        /// used.
        /// </summary>
        string getPositionLabelText(ManagedLabel mLabel)
        {
            return _position;
        }

        string getName1LabelText(ManagedLabel mLabel)
        {
            return name1;
        }

        string getName2LabelText(ManagedLabel mLabel)
        {
            return name2;
        }

        string getPointsLabelText(ManagedLabel mLabel)
        {
            return _ratingValue;
        }

        private bool recordButtonClick(GameObject go)
        {
            // The parent's component type decides the dialog. A player rating list gets the user
            // id and an alliance rating list gets the clan id, both with this row's local y
            // position. The method returns false when the parent has neither component.
            if (parentControl.GetComponent<ui.rating.RatingControl>())
            {
                parentControl.GetComponent<ui.rating.RatingControl>().SetDialogWindow(_record.UserId, this.transform.localPosition.y);
                return true;
            }
            else if (parentControl.GetComponent<ui.alliance.AllianceRatingControl>())
            {
                parentControl.GetComponent<ui.alliance.AllianceRatingControl>().SetDialogWindow(_record.ClanId, this.transform.localPosition.y);
                return true;
            }

            return false;
        }
    }

}
