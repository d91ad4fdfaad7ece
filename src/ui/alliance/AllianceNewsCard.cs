/*
 * Shows one clan news entry in the news grid. SetAllianceNewsCard stores the entry, and the label
 * getters return its text and time, or empty strings while the entry's Id is below 1. ShowControl
 * picks the leader or default title block from the current user's lieutenant rights. Deleting only
 * opens a question dialog that carries the removal action code and the news Id; the removal itself
 * is left to that dialog.
 */
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;
using Action = dalbelix.communication.action.AbstractAction;

namespace dalbelix.ui.alliance
{
    public class AllianceNewsCard : Control
    {
        /// <summary>
        /// Dialog type and action code handed to AssistantSmallControl by deleteIconClick.
        /// </summary>
        private const int DIALOG_TYPE_QUESTION = 2;
        private const int ACTION_CLAN_NEWS_REMOVE = 5;

        [SerializeField] private GameObject goLeaderTitle;
        [SerializeField] private GameObject goDefaultTitle;

        private Control parentControl;
        private ClanNews _clanNew = Defaults.ClanNews;
        private ClanMember _currentUserClanMember = Defaults.ClanMember;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override string getName()
        {
            return "AllianceNewsCard";
        }

        public override void ShowControl()
        {
            // The membership is looked up again on every show, so a change of rights takes effect
            // the next time the card is shown.
            this._currentUserClanMember = ClanHelper.getClanMemberByUserId(GameState.selfUserId);
            if (this._currentUserClanMember.hasLieutenantRights())
            {
                this.goLeaderTitle.SetActive(true);
                this.goDefaultTitle.SetActive(false);
            }
            else
            {
                this.goLeaderTitle.SetActive(false);
                this.goDefaultTitle.SetActive(true);
            }
            base.ShowControl();
        }

        public AllianceNewsCard SetParentControl(Control control)
        {
            this.parentControl = control;
            return this;
        }

        public AllianceNewsCard SetAllianceNewsCard(ClanNews clanNew)
        {
            this._clanNew = clanNew;
            return this;
        }

        private string getNewsLabelText(ManagedLabel mLabel)
        {
            if (this._clanNew.Id < 1) { return string.Empty; }

            return this._clanNew.News;
        }

        private string getCreationTimeText(ManagedLabel mLabel)
        {
            if (this._clanNew.Id < 1) { return string.Empty; }
            // The time is printed as its raw number, without date formatting.
            return this._clanNew.Time.ToString();
        }

        private bool deleteIconClick(GameObject go)
        {
            // Returns false, and opens no dialog, for an entry with no real Id.
            if (this._clanNew.Id < 1) { return false; }

            var cont = Controls.get<AssistantSmallControl>();
            // The dialog text is the localized DELETE_NEWS string with "?" appended.
            cont.Set(DIALOG_TYPE_QUESTION, Localization.Get("DELETE_NEWS") + "?", Localization.Get("OK"));
            cont.SetAction(ACTION_CLAN_NEWS_REMOVE, _clanNew.Id).ShowControl();

            return true;
        }
    }
}
