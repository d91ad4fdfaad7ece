/*
 * Renders one row of the alliance squad list in one of three layouts that SetCard picks: a member
 * row, a join-request row or an invite row. SetCard stores the user, type and index and switches
 * on the matching sub-card and decorations; the label getters then read those stored values. A
 * click hands the user id and the row's vertical position to the parent's AllianceSquadControl, so
 * SetParentControl must be called first.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.data;


namespace dalbelix.ui.alliance
{
	internal class AllianceSquadCard : Control
	{
		//Picture
		[SerializeField]
		UISprite spriteStatusIcon;

		[SerializeField]
		UISprite spriteOnlineStatusIcon;

		[SerializeField]
		UISprite spriteRangIcon;

		[SerializeField]
		GameObject goSquadCard;

		[SerializeField]
		GameObject goBgSelected;

		[SerializeField]
		GameObject goRequestCard;

		[SerializeField]
		GameObject goInviteCard;

		[SerializeField]
		GameObject goBg;

		Control _parentControl;
		ClanMember _clanMember;
		User _user;

		int _cardType;
		int _index;

		public AllianceSquadCard () : base(){
		}

		public override ControlType getType(){
			return ControlType.SliderCard;
		}

		public AllianceSquadCard SetParentControl(Control parent){
			_parentControl = parent;
			return this;
		}

		/// <summary>
		/// Sets the squad card.
		/// </summary>
		/// <returns>The squad card.</returns>
		/// <param name="cardType">cardType: 
		///														1 - member
		///														2 - request card
		///														3 - invite card</param>
		public AllianceSquadCard SetCard(User user, int cardType, int index){
			_user = user;
			_cardType = cardType;
			_index = index;
			// The rank icon is set for every card type, from the user's Title.
			string rankValue = string.Format("player_rank_lvl_{0}", _user.Title);
			spriteRangIcon.setControlImage(rankValue);
			switch(_cardType)
			{
			case 1:
				// Only member cards look up the ClanMember record, which supplies the battle-role
				// icon and the rank label.
				_clanMember = ClanHelper.getClanMemberByUserId (_user.Id);
				goInviteCard.SetActive(false);
				goRequestCard.SetActive(false);
				goSquadCard.SetActive(true);
				// The player's own row gets the selected background.
				if (_user.Id == GameState.selfUserId) {
					goBgSelected.SetActive (true);
				} 
				else {
					goBgSelected.SetActive (false);
				}
				// BattleRole 1 shows the attack marker; any other value shows the defend marker.
				spriteStatusIcon.setControlImage (_clanMember.BattleRole == 1 ? "icon_table_marker_attack_mob" : "icon_table_marker_defend_mob");
				// Online state shows only for users in the player's own clan.
				if (_user.ClanId == GameState.selfClanId) {
					spriteOnlineStatusIcon.gameObject.SetActive (_user.Online == 1);
				}
				else {
					spriteOnlineStatusIcon.gameObject.SetActive (false);
				}
				// Even indexes show the background, giving alternating row stripes.
				if (_index % 2 == 0) {
					goBg.SetActive (true);
				}
				else {
					goBg.SetActive (false);
				}
				break;
			case 2:
				goInviteCard.SetActive(false);
				goRequestCard.SetActive(true);
				goSquadCard.SetActive(false);
				goBgSelected.SetActive (false);
				break;
			case 3:
				goInviteCard.SetActive(true);
				goRequestCard.SetActive(false);
				goSquadCard.SetActive(false);
				goBgSelected.SetActive (false);
				break;
			}
			return this;
		}

		protected string getRankLabelText(ManagedLabel mLabel){
			// Rang goes through ConvertToRomeNumbers, and the label is empty when no clan member
			// record is set.
			return _clanMember.Id > 0 ? DALBELIXHelper.ConvertToRomeNumbers(_clanMember.Rang) : string.Empty ;
		}

		protected string getMemberNameLabelText(ManagedLabel mLabel){
			if (_user.Id < 1) return null;

			// Square-bracket colour tags give the player's own name a different colour from other
			// members; the power label uses the same pair.
			if (_user.Id == GameState.selfUserId)
				return string.Format ("[64CFCF]{0}[-]", _user.Login);
			else
				return string.Format ("[ACACAC]{0}[-]", _user.Login);
		}

		protected string getInvitedNameLabelText(ManagedLabel mLabel){
			return _user.Id > 0 ? _user.Login : string.Empty;
		}

		protected string getRequestedNameLabelText(ManagedLabel mLabel){
			return _user.Id > 0 ? _user.Login : string.Empty;
		}

		protected string getPowerLabelText(ManagedLabel mLabel){
			if (_user.Id < 1) return null;

			if (_user.Id == GameState.selfUserId)
				return string.Format ("[64CFCF]{0}[-]", DALBELIXHelper.AsQuantityString(_user.Power));
			else
				return string.Format ("[ACACAC]{0}[-]", DALBELIXHelper.AsQuantityString(_user.Power));
		}

		protected string getRequestedPowerLabelText(ManagedLabel mLabel){
			return _user.Id > 0 ? DALBELIXHelper.AsQuantityString(_user.Power) : string.Empty;
		}

		protected string getRequestedIndexLabelText(ManagedLabel mLabel){
			return _index.ToString();
		}

		protected string getInvitedIndexLabelText(ManagedLabel mLabel){
			return _index.ToString();
		}

		protected bool colliderClick(GameObject go){
			// Hands the user id and this card's local y to the parent's AllianceSquadControl; the
			// parent object must have that component.
			_parentControl.GetComponent<AllianceSquadControl> ().ShowDialogWindow (_user.Id, transform.localPosition.y);
			return true;
		}
	}
}
