/*
 * Card for one clan relationship invite. SetInvite works out everything up front: the shown clan's
 * name, level and avatar, which button panel is active, and the description key. The label getters
 * only return those stored values. The buttons send requests keyed by the invite id, and neither
 * the card nor the invite is changed locally.
 */
namespace dalbelix.ui.alliance
{
	using components;
	using communication;
	using data;
	using data.model;
	using synelix;
	using UnityEngine;

	internal class AllianceInfoDiplomacyInviteCard : global::dalbelix.components.Control
	{
		[SerializeField] ManagedLabel lblClanName;
		[SerializeField] ManagedLabel lblDescription;

		[SerializeField] private UISprite spritePlayerAvatarColor;
		[SerializeField] private UISprite spritePlayerAvatar;

		[SerializeField] private GameObject goSentButtonsPanel;
		[SerializeField] private GameObject goReceivedButtonsPanel;

		private ClanRelationshipInvite _invite;

		private Clan _receivedInviteClan;
		private Clan _sendedInviteClan;

		private string _descriptionText;
		private string _clanName;
		private int _clanLevel;
		private string _clanIcon;
		private bool _isSenderIsSelfClan;

		public AllianceInfoDiplomacyInviteCard() {
		}

		/// <summary>
		/// When _isSenderIsSelfClan equals isMyProfile, the receiving clan is shown, otherwise the
		/// sending clan. Trace: on the own profile (true), an invite the player's clan sent shows
		/// the receiver, and one it received shows the sender. On another clan's profile (false) it
		/// shows the player's own clan either way.
		/// </summary>
		public AllianceInfoDiplomacyInviteCard SetInvite(ClanRelationshipInvite invite, bool isMyProfile) {
			this._invite = invite;

			this._sendedInviteClan = getClanById(this._invite.ClanId);
			this._receivedInviteClan = getClanById(this._invite.OpponentClanId);

			this._isSenderIsSelfClan = this._invite.ClanId == GameState.selfClanId;
			this._clanName = (this._isSenderIsSelfClan == isMyProfile ? this._receivedInviteClan.Name : this._sendedInviteClan.Name);
			this._clanLevel = (this._isSenderIsSelfClan == isMyProfile ? this._receivedInviteClan.Level : this._sendedInviteClan.Level);

			if (this._isSenderIsSelfClan == isMyProfile) {
				this._receivedInviteClan.SetClanAvatarImages(this.spritePlayerAvatarColor, this.spritePlayerAvatar);
			} else {
				this._sendedInviteClan.SetClanAvatarImages(this.spritePlayerAvatarColor, this.spritePlayerAvatar);
			}

			// The sent-buttons panel is active when the player's clan is the sender; otherwise the
			// received-buttons panel is active.
			if (this._isSenderIsSelfClan) {
				NGUITools.SetActive(this.goSentButtonsPanel, true);
				NGUITools.SetActive(this.goReceivedButtonsPanel, false);
			} else {
				NGUITools.SetActive(this.goSentButtonsPanel, false);
				NGUITools.SetActive(this.goReceivedButtonsPanel, true);
			}
			
			// Relationship 0 uses the war texts and 2 the peace texts, with the YOU_ variant under
			// the same condition that picks the receiving clan. Any other value leaves
			// _descriptionText unchanged.
			switch (invite.Relationship) {
				case 0:
					this._descriptionText = Localization.Get(this._isSenderIsSelfClan == isMyProfile ? "YOU_OFFER_WAR" : "OFFER_WAR");
					break;
				case 2:
					this._descriptionText = Localization.Get(this._isSenderIsSelfClan == isMyProfile ? "YOU_OFFER_PEACE" : "OFFER_PEACE");
					break;
			}
			
			return this;
		}

		public override ControlType getType()
		{
			return global::dalbelix.components.ControlType.SliderCard;
		}

		public override void ShowControl()
		{
			base.ShowControl();
		}

        public override void UpdateControl()
        {
			base.UpdateControl();
		}

		public override void HideControl()
		{
			base.HideControl();
		}

		protected string getClanNameText(ManagedLabel mLabel)
		{
			// Example: a clan at level 5 renders as its name followed by "(5 " plus the localized
			// LVL text and ")".
			return string.Format("{0} ({1} {2})", this._clanName, this._clanLevel, Localization.Get("LVL"));
		}

		protected string getDescriptionText(ManagedLabel mLabel)
		{
			return this._descriptionText;
		}

		/// <summary>
		/// Cancel and refuse send the same request, 152, with the invite id; only accept uses 168.
		/// </summary>
		protected bool cancelButtonClick(GameObject go)
		{
			//send cancel invite
			WrapperHelper.wrapperRequest(152, this._invite.Id.ToString());
			return true;
		}

		protected bool acceptButtonClick(GameObject go)
		{
			WrapperHelper.wrapperRequest(168, this._invite.Id.ToString());
			return true;
		}

		protected bool refuseButtonClick(GameObject go)
		{
			//send refuse invite
			WrapperHelper.wrapperRequest(152, this._invite.Id.ToString());
			return true;
		}
	}
}
