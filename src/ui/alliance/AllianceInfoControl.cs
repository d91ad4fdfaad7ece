/*
 * Displays one clan's profile screen: avatar, text labels filled by the ManagedLabel getter
 * methods, an editable description, a settings tooltip, and a table of diplomacy cards. SetClan
 * must run before ShowControl. ShowControl subscribes UpdateControl to clan, member, relationship,
 * invite and user data. UpdateControl reloads the clan and its leader, picks one of four show
 * types from whether the clan is the player's own and whether the player has lieutenant rights,
 * and rebuilds the card table. When the leader or the player's membership is not loaded yet, it
 * requests that data and returns early, leaving the rest to a later UpdateControl call.
 */
namespace dalbelix.ui.alliance
{
	using components;
	using data;
	using data.model;
	using communication;
	using UnityEngine;
	using System.Collections.Generic;
	using synelix;
	using popups;
	using mail;
	using norvavia;

	public class AllianceInfoControl : global::dalbelix.components.Control
	{
		[SerializeField] private UISprite spriteControlCloseButton;
		[SerializeField] private UISprite spritePlayerAvatar;
		[SerializeField] private UISprite spritePlayerAvatarColor;
		[SerializeField] private GameObject goEnemyClanToolTip;
		[SerializeField] private GameObject goMyClanLeaderToolTip;
		[SerializeField] private GameObject goChangeNameButton;
		[SerializeField] private GameObject goChangeLeaderButton;
		[SerializeField] private GameObject goDeleteClan;
		[SerializeField] private GameObject goMessageMyClanLeaderButton;
		[SerializeField] private GameObject goLeaveClanButton;
		[SerializeField] private GameObject goMyClanToolTip;
		[SerializeField] private GameObject goAboutInputButton;
		[SerializeField] private GameObject goAboutClanLabel;
		[SerializeField] private GameObject goInputArea;
		[SerializeField] private GameObject goColliderInputInfoLabel;
		[SerializeField] private GameObject goClanSquad;
		[SerializeField] private GameObject goRequestInvite;
		[SerializeField] private GameObject goDiplomacyBlock;
		[SerializeField] private GameObject goScrollView;
		[SerializeField] private GameObject goTable;
		[SerializeField] private UILabel lblOutputInfoLabel;
		[SerializeField] private GameObject goMainContentTable;

		/// <summary>
		/// Holds every card the fill methods create, so clearTable can remove them before a
		/// rebuild; without this list each update would add another set of cards.
		/// </summary>
		private List<Control> cards = new List<Control>();

		private Clan _clan;
		private User _clanLeader;
		private ClanMember _currentUserClanMember;

		/// <summary>
		/// The switch statements in UpdateControl and showToolTip use the literal values 1 to 4
		/// rather than these fields, so changing a value here means changing those case labels too.
		/// </summary>
		private readonly int SHOW_TYPE_ENEMY_CLAN = 1;
		private readonly int SHOW_TYPE_ENEMY_CLAN_TOP_ACCESS = 2;
		private readonly int SHOW_TYPE_SELF_CLAN_TOP_ACCESS = 3;
		private readonly int SHOW_TYPE_SELF_CLAN = 4;

		/// <summary>
		/// Passed to ResizeScrollViewOnMobiles in ShowControl.
		/// </summary>
		private readonly int TABS_HEIGHT = 100;

		private int _showType;
		
		private bool _isToolTipActive;

		private Control _parentControl;

		public AllianceInfoControl() {
		}

		public override ControlType getType()
		{
			return global::dalbelix.components.ControlType.Interface;
		}
		
		public AllianceInfoControl SetParentControl(Control control) {
			this._parentControl = control;			
			return this;
		}

		/// <summary>
		/// Loads the clan and its leader at once and returns this for chaining. It must be called
		/// before ShowControl, because UpdateControl reloads the clan from the stored id.
		/// </summary>
		public AllianceInfoControl SetClan(int clanId) {
			this._clanId = clanId;
			this._clan = getClanById(this._clanId);
			this._clanLeader = getUserById(this._clan.Leader);
			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();
			
			// Each subscription names UpdateControl, so a change to any of these five data sources
			// rebuilds the whole screen.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanRelationshipInvite, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanRelationship, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			
			// Gives the scroll view's panel the same depth as this control's panel before
			// registering it with ControlManager.
			goScrollView.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
			goScrollView.GetComponent<UIScrollView>().ResetPosition();

			this.UpdateControl();
		}

		/// <summary>
		/// Trace: another clan, where the player is in a clan and has lieutenant rights, gives 2;
		/// any other clan otherwise gives 1; the own clan with rights gives 3, and without rights
		/// 4. This reads _currentUserClanMember, so it must run after UpdateControl assigns that
		/// field.
		/// </summary>
		private void SetShowType() {
			if (this._clan.Id != GameState.selfClanId) {
				if (GameState.selfClanId > 0 && this._currentUserClanMember.hasLieutenantRights()) {
					this._showType = this.SHOW_TYPE_ENEMY_CLAN_TOP_ACCESS;
				} else {
					this._showType = this.SHOW_TYPE_ENEMY_CLAN;
				}
			} else {
				if (this._currentUserClanMember.hasLieutenantRights()) {
					this._showType = this.SHOW_TYPE_SELF_CLAN_TOP_ACCESS;
				} else {
					this._showType = this.SHOW_TYPE_SELF_CLAN;
				}
			}
		}

		public override void UpdateControl()
		{
			// Reloaded by id on every update so that subscription-driven calls see current clan
			// data.
			this._clan = getClanById(_clanId);
			
			if (this._clan.Id < 1) {
				this.HideControl();
			}

			this._clanLeader = getUserById(this._clan.Leader);

			this._currentUserClanMember = GameState.selfClanMember;

			this._clan.SetClanAvatarImages(spritePlayerAvatarColor, spritePlayerAvatar);

			// The request-invite button is enabled only when the player has no membership record
			// (Id 0) or no clan (ClanId 0).
			KHAWUIHelper.SetButtonState(this._currentUserClanMember.Id == 0 || this._currentUserClanMember.ClanId == 0, goRequestInvite);


			// With no leader loaded, this requests the leader's user record and returns before the
			// show type and cards are set, so no diplomacy cards are built yet.
			if (this._clanLeader.Id <= 0) {
				MyConn.GetData(DALBELIXDataSources.User, new int[]{this._clan.Leader});
				return;
			}

			this.SetShowType();

			// For other clans the description edit button is always disabled. For the own clan it
			// is enabled only with lieutenant rights, which in practice means show type 3.
			switch (this._showType) {
				case 1: 
				case 2:
					KHAWUIHelper.SetButtonState(false, goAboutInputButton);
					this.fillEnemyClanInfo();
					break;
				case 3:
				case 4:
					KHAWUIHelper.SetButtonState(this._currentUserClanMember.hasLieutenantRights(), goAboutInputButton);
					this.fillMyClanInfo();
					break;
			}

			// The cards are already built at this point; a missing membership only requests
			// ClanMember data by clan id and skips base.UpdateControl.
			if (this._currentUserClanMember.Id <= 0) {
				MyConn.GetData(DALBELIXDataSources.ClanMember, new int[]{this._clan.Id});
				return;
			}

			base.UpdateControl();
		}

		/// <summary>
		/// If the description editor is open, this switches back to the label without sending the
		/// edited text.
		/// </summary>
		public override void HideControl() {
			this.clearTable();
			this.hideToolTip();

			if (goInputArea.activeSelf) {
				goInputArea.SetActive(false);
				goAboutClanLabel.SetActive(true);
			}

			base.HideControl();
		}

		private void fillEnemyClanInfo() {
			this.clearTable();

			// Only show type 2 lists invites. Only those where the player's clan is either the
			// sender or the receiver are shown, with isMyProfile false.
			if (this._showType == this.SHOW_TYPE_ENEMY_CLAN_TOP_ACCESS) {
				foreach (ClanRelationshipInvite invite in this._clan.GetInvites()) {
					if (invite.ClanId == GameState.selfClanId || invite.OpponentClanId ==  GameState.selfClanId) {
						AllianceInfoDiplomacyInviteCard control = 
							Controls.get<AllianceInfoDiplomacyInviteCard>(this.goTable).SetInvite(invite, false);
						control.ShowControl();
						this.cards.Add(control);
					}
				}

				// Defaults.ClanRelationship is the fallback. The loop keeps the last relationship
				// that involves the player's clan.
				ClanRelationship resultRelation = Defaults.ClanRelationship;
				foreach (ClanRelationship relation in _clan.GetClanRelationShips()) {
					if (relation.ClanId == GameState.selfClanId || relation.OpponentClanId ==  GameState.selfClanId) {
						resultRelation = relation;
					}
				}
				// The relation card is added only while goTable has no children, so any invite
				// card added above suppresses it. When no relationship matched, it still gets the
				// default relationship.
				if (this.goTable.GetComponent<UITable>().GetChildList().Count == 0 || 
					(this.goTable.GetComponent<UITable>().GetChildList().Count == 0 && resultRelation.Id > 0)) {
					EnemyAllianceInfoDiplomacyCard control = 
						Controls.get<EnemyAllianceInfoDiplomacyCard>(this.goTable).SetCard(resultRelation, this._clanId);
					control.ShowControl();
					this.cards.Add(control);
				}
			}

			// The block card is added for both enemy show types, after any invite or relation
			// card.
			AllianceInfoDiplomacyBlockCard blockControl = 
				Controls.get<AllianceInfoDiplomacyBlockCard>(this.goTable).SetClan(this._clan);
			blockControl.ShowControl();
			this.cards.Add(blockControl);


			// The inner table is repositioned first so the outer table lays out the updated
			// content; the scroll view is then reset to the start.
			this.goTable.GetComponent<UITable>().Reposition();

			this.goMainContentTable.GetComponent<UITable>().Reposition();
			this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		private void fillMyClanInfo() {
			this.clearTable();

			// Own clan with lieutenant rights: every invite of the clan gets a card, with
			// isMyProfile true and no filtering.
			if (this._showType == this.SHOW_TYPE_SELF_CLAN_TOP_ACCESS) {
				foreach (ClanRelationshipInvite invite in this._clan.GetInvites()) {
					AllianceInfoDiplomacyInviteCard control = 
						Controls.get<AllianceInfoDiplomacyInviteCard>(this.goTable).SetInvite(invite, true);
					control.ShowControl();
					this.cards.Add(control);
				}
			}

			AllianceInfoDiplomacyBlockCard blockControl = 
				Controls.get<AllianceInfoDiplomacyBlockCard>(this.goTable).SetClan(_clan);
			blockControl.ShowControl();
			this.cards.Add(blockControl);

			this.goTable.GetComponent<UITable>().Reposition();

			this.goMainContentTable.GetComponent<UITable>().Reposition();
			this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		private void clearTable() {
			foreach (Control control in this.cards) {
				control.RemoveControl();
			}
			this.cards.Clear();
		}

		/// <summary>
		/// Show types 1 and 2 share the enemy tooltip, and type 4 has its own. In type 3 the leader
		/// gets rename, delete and change-leader. Any other member with rights gets message-leader
		/// and leave instead.
		/// </summary>
		private void showToolTip() {
			this._isToolTipActive = true;
			switch (this._showType) {
				case 1: 
				case 2:
					goEnemyClanToolTip.SetActive(true);
					break;
				case 4:
					goMyClanToolTip.SetActive(true);
					break;
				case 3:
					goMyClanLeaderToolTip.SetActive(true);
					KHAWUIHelper.SetButtonState(this._currentUserClanMember.isClanLeader(), goChangeNameButton);
					KHAWUIHelper.SetButtonState(this._currentUserClanMember.isClanLeader(), goDeleteClan);
					KHAWUIHelper.SetButtonState(!this._currentUserClanMember.isClanLeader(), goMessageMyClanLeaderButton);
					KHAWUIHelper.SetButtonState(this._currentUserClanMember.isClanLeader(), goChangeLeaderButton);
					KHAWUIHelper.SetButtonState(!this._currentUserClanMember.isClanLeader(), goLeaveClanButton);
 					break;
			}
		}

		/// <summary>
		/// Deactivates all three tooltips regardless of which one is shown, so it is safe to call
		/// from every button handler.
		/// </summary>
		private void hideToolTip() {
			this._isToolTipActive = false;
			goEnemyClanToolTip.SetActive(false);
			goMyClanToolTip.SetActive(false);
			goMyClanLeaderToolTip.SetActive(false);
		}
		
		/// <summary>
		/// Each getter registers its label for Clan data (getClanLeaderNameText also for User data)
		/// before returning a value from the cached clan or leader.
		/// </summary>
		protected string getClanNameText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return this._clan.Name;
		}

		protected string getClanSecurityLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return Localization.Get(this._clan.IsClanPrivacyClosed() ? "ALLIANCE_IS_CLOSED" : "ALLIANCE_IS_OPENED");
		}


		protected string getClanLevelLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return this._clan.Level.ToString();
		}

		protected string getClanMembersCountLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			// The capacity comes from clanLevelsDict indexed by level, so an invalid clan or a
			// level of 0 or below returns empty. Example: 12 members at a level whose UserCount is
			// 20 gives "12/20".
			if (this._clan.Id <= 0 || this._clan.Level <= 0) {
				return string.Empty;
			} else {
				return string.Format("{0}/{1}", this._clan.MemberCount, GameStateStatic.clanLevelsDict[this._clan.Level].UserCount);
			}
		}

		protected string getClanLeaderNameText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return this._clanLeader.Id > 0 ? this._clanLeader.Login: string.Empty;
		}

		protected string getClanPowerValueText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return this._clan.Id > 0 ? this._clan.Power.ToString() : string.Empty;
		}

		protected string getAboutClanLabelText(ManagedLabel mLabel)
		{
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return this._clan.Description;
		}

		protected string getCloseOpenClanButtonText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
			return Localization.Get(this._clan.IsClanPrivacyClosed() ? "OPEN_CLAN" : "CLOSE_CLAN");
		}

		protected bool clanSquadClick(GameObject go) {
			Controls.get<AllianceSquadControl>().SetParentControl(this).SetClan(this._clanId).ShowControl();
			this.HideControl();
			return true;
		}

		/// <summary>
		/// Toggles the description editor. Opening copies the current label text into both the
		/// input and the output label. Closing copies the output label back to the description
		/// label and sends request 147 with the clan id and the text encoded by Base64WebSave.
		/// </summary>
		bool aboutInputButtonClick(GameObject go) {
			if (!goInputArea.activeSelf) {
				goInputArea.SetActive(true);
				goAboutClanLabel.SetActive(false);
				goColliderInputInfoLabel.GetComponent<UIInput>().value = goAboutClanLabel.GetComponent<UILabel>().text;
				lblOutputInfoLabel.text = goAboutClanLabel.GetComponent<UILabel>().text;
			} else {
				goInputArea.SetActive(false);
				goAboutClanLabel.SetActive(true);
				goAboutClanLabel.GetComponent<UILabel>().text = lblOutputInfoLabel.text;
				WrapperHelper.wrapperRequest(147, this._clan.Id.ToString(), CryptoFunctionsHelper.Base64WebSave(lblOutputInfoLabel.text));
			}
			return true;
		}

		protected bool requestInviteClick(GameObject go) {
			// Example: 20 members where the level allows 20 shows the no-places notification and
			// sends nothing; 19 of 20 sends request 157 with the clan id.
			if (this._clan.MemberCount >= GameStateStatic.clanLevelsDict[this._clan.Level].UserCount) {
				Controls.get<NotificationControl>().SetMessage(Localization.Get("NO_PLACES_DESCRIPT"), string.Empty).ShowControl();
			}
			else {
				WrapperHelper.wrapperRequest(157, this._clan.Id.ToString());
			}
			return true;
		}

		protected bool messageEnemyClanLeaderButtonClick(GameObject go) {
			Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(this._clan.Leader).ShowControl();
			this.hideToolTip();
			return true;
		}

		protected bool messageMyClanLeaderButtonClick(GameObject go) {
			Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(this._clan.Leader).ShowControl();
			this.hideToolTip();
			return true;
		}

		protected bool closeOpenClanButtonClick(GameObject go) {
			this.hideToolTip();
			// actionVal is 0 when the clan is closed and 1 when it is open. The notification then
			// names the state being requested, so 1 shows ALLIANCE_IS_CLOSED, right after the
			// request is sent.
			int actionVal = this._clan.IsClanPrivacyClosed() ? 0 : 1;
			WrapperHelper.wrapperRequest(161, this._clan.Id.ToString(), actionVal.ToString());
			Controls.get<NotificationControl>().SetMessage(Localization.Get(actionVal == 1 ? "ALLIANCE_IS_CLOSED" : "ALLIANCE_IS_OPENED"), string.Empty).ShowControl();  
			return true;
		}

		protected bool changeAvatarButtonClick(GameObject go) {
			this.hideToolTip();
			Controls.get<AllianceChangeAvatar>().ShowControl();
			return false;
		}

		protected bool changeNameButtonClick(GameObject go) {
			this.hideToolTip();
			Controls.get<ChangeAllianceNameControl>().ShowControl();
			return true;
		}

		/// <summary>
		/// Opens the squad list for the player's own clan id, not for _clanId.
		/// </summary>
		protected bool changeLeaderButtonClick(GameObject go) {
			this.hideToolTip();
			Controls.get<AllianceSquadControl>().SetParentControl(this).SetClan(GameState.selfClanId).ShowControl();
			return true;
		}

		/// <summary>
		/// Confirmation is handed to AssistantSmallControl; this method itself sends no request.
		/// leaveClanButtonClick does the same with action 2 instead of 1.
		/// </summary>
		protected bool deleteClanClick(GameObject go) {
			this.hideToolTip();
			AssistantSmallControl assistant = Controls.get<AssistantSmallControl>();
			assistant.Set(2, Localization.Get("CLAN_DISBAND_CONFIRM"), Localization.Get("DISBAND_CLAN"));
			assistant.SetAction(1, 0).ShowControl();
			return true;
		}

		protected bool leaveClanButtonClick(GameObject go) {
			this.hideToolTip();
			AssistantSmallControl assistant = Controls.get<AssistantSmallControl>();
			assistant.Set(2, string.Format(Localization.Get("ASK_LEAVE_CLAN"), this._clan.Name), Localization.Get("LEAVE_CLAN"));
			assistant.SetAction(2, 0).ShowControl();
			return true;
		}

		/// <summary>
		/// The settings button toggles the tooltip using _isToolTipActive.
		/// </summary>
		protected bool clanSettingsButtonClick(GameObject go) {
			if (this._isToolTipActive) {
				this.hideToolTip();
			} else {
				this.showToolTip();
			}
			return true;
		}

		protected override bool controlBackButtonClick(GameObject go) {
			// The parent is shown again only when its exact runtime type is AllianceRatingControl
			// and it is inactive. A subclass would not match, because GetType is compared with
			// Equals.
			if (this._parentControl != null && this._parentControl.GetType().Equals(typeof(AllianceRatingControl)) && !this._parentControl.isActiveAndEnabled) {
				this._parentControl.ShowControl();
			}

			base.controlBackButtonClick(go);
			return true;
		}
	}
}
