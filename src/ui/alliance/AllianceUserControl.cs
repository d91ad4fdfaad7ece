/*
 * Shows the player's own membership card in their clan: a battle-point progress bar, avatar,
 * battle-role icon, and labels for rank, join date, bonus, help and reinforcement counts.
 * ShowControl copies the player's user, city and clan ids from GameState into inherited fields and
 * subscribes to User, Clan and ClanMember changes, all calling UpdateControl. It then requests
 * ClanMember data for the clan, shows the control and refreshes it at once. UpdateControl re-reads
 * the member record for _userId into _userClanInfo, which every label getter reads, or hides the
 * control when the player has no clan.
 */
using UnityEngine;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.model.events;


namespace dalbelix.ui.alliance
{
	public class AllianceUserControl : Control
	{

		[SerializeField]
		private UISprite spriteControlCloseButton;
		[SerializeField]
		private UISprite spriteAvatarIcon;
		[SerializeField]
		private UISprite spriteBonusStatusIcon;
		[SerializeField]
		private GameObject goBonusProgressBar;

		private Control _parentControl;

		private UIProgressBar _progress;
		
		/// <summary>
		/// Starts as Defaults.ClanMember so the label getters have a record to read before the
		/// first UpdateControl replaces it.
		/// </summary>
		private ClanMember _userClanInfo;
		
		
		public AllianceUserControl(){
			_userClanInfo = Defaults.ClanMember;
		}
		
		public override ControlType getType(){
			return ControlType.Interface;
		}
		
		public AllianceUserControl SetParentControl(Control parent){
			_parentControl = parent;
			return this;
		}
		
		public override void ShowControl(){
			// These ids are inherited fields; they must be set before UpdateControl, which looks
			// up the member by _userId.
			_userId = GameState.selfUserId;
			_cityId = GameState.selfCityId;
			_clanId = GameState.selfClanId;

			//Data binding for all clan members control (to redraw it on any change in DB)
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
			// Requests ClanMember rows for the player's clan, passing the clan id in an array.
			MyConn.GetData(DALBELIXDataSources.ClanMember, new int[]{_clanId});
			base.ShowControl();	
			// Fills the bar and icons right away instead of waiting for the first subscription
			// event.
			UpdateControl();
		}
		
		public override void UpdateControl(){
			if(GameState.selfClanId < 1) {
       			HideControl();
       			// The return keeps the rest of the method from looking up a membership for a
       			// player without a clan.
       			return;
      		}
			_userClanInfo = ClanHelper.getClanMemberByUserId(_userId);
      		// The bar fill is BattlePoints divided by the needed points as floats, so 250 of 1000
      		// gives 0.25.
      		goBonusProgressBar.GetComponent<UIProgressBar>().Set(((float)_userClanInfo.BattlePoints/(float)ClanMemberExt.getNeededBattlePoints(_userClanInfo)), true);
      		KHAWUIHelper.setControlImage(spriteAvatarIcon, GameState.selfUser.getUserAvatarName());
      		// BattleRole 1 selects the attack icon; any other value selects the defence icon.
      		KHAWUIHelper.setControlImage(spriteBonusStatusIcon, _userClanInfo.BattleRole == 1 ? "stat_icon_attack" : "stat_icon_defence");
			SetControlChanged();
			base.UpdateControl();
		}
		
		public override void HideControl(){
			base.HideControl();
		}    

		private string getUserNameLabelText(ManagedLabel mLabel){
			// This is the only label getter with no check on the member Id; it reads the inherited
			// getUser().
			return getUser().Login;
		}   

		private string getProgressLabelText(ManagedLabel mLabel){
			// Shows earned and needed battle points, e.g. "250/1000", each formatted with
			// getFormattedNumber.
			return string.Format("{0}/{1}", DALBELIXHelper.getFormattedNumber(_userClanInfo.BattlePoints), DALBELIXHelper.getFormattedNumber(_userClanInfo.getNeededBattlePoints()));
		}

		private string getRankLabelText(ManagedLabel mLabel){
			if(_userClanInfo.Id < 1) return null;
			return DALBELIXHelper.ConvertToRomeNumbers(_userClanInfo.Rang);
		}

		private string getDateJoinLabelText(ManagedLabel mLabel){
			if(_userClanInfo.Id < 1) return null;
			return _userClanInfo.EntryTime.ToString();
		}


		private string getBonusStatusLabelText(ManagedLabel mLabel){
			if(_userClanInfo.Id < 1) return null;
      		// Produces the localized role word followed by the current clan bonus, e.g. ATTACK
      		// with a bonus of 15 gives "<localized ATTACK> (15%)".
      		return string.Format("{0} ({1}%)", Localization.Get(_userClanInfo.BattleRole == 1 ? "ATTACK" : "DEFENCE"), Bonus.getClanMemberCurrentClanBonus(_userClanInfo));
		}
 
		private string getHelpGetLabelText(ManagedLabel mLabel){
			// The help and reinforcement getters subscribe their own label to ClanMember changes
			// each time they compute text.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			if(_userClanInfo.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_userClanInfo.GetSpeedUp);
		}

		private string getHelpSentLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			if(_userClanInfo.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_userClanInfo.SendSpeedUp);
		}

		private string getAttacksLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			if(_userClanInfo.Id < 1) return null;
			return _userClanInfo.ClanAttack.ToString();
		}

		private string getReinforceCountLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			if(_userClanInfo.Id < 1) return null;
			return _userClanInfo.GetDefence.ToString();
		}

	    private string getReinforceSentLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			if(_userClanInfo.Id < 1) return null;
			return _userClanInfo.SendDefence.ToString(); 
		}
	}
}
