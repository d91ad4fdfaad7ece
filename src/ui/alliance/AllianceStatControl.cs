/*
 * Shows the player's own clan statistics: emblem, name, level, creation time, member and online
 * counts, attack totals and rating points. ShowControl subscribes this control to Clan data for
 * the player's clan and to User data, with UpdateControl as the callback. It then copies
 * GameState.selfClan into _clan, sets the emblem sprites and requests the clan's users before
 * showing. Every label getter reads only _clan and returns null or an empty string while _clan.Id
 * is below 1.
 */
using UnityEngine;
using System.Linq;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.model.events;


namespace dalbelix.ui.alliance
{
	public class AllianceStatControl : Control
	{ 
		[SerializeField]
		private UISprite spriteEmblemIcon; 
		[SerializeField] 
		private UISprite spriteEmblemIconBG;  

		/// <summary>
		/// Read by every label getter; assigned only in ShowControl, so UpdateControl does not swap
		/// in a different clan record.
		/// </summary>
		private Clan _clan = Defaults.Clan;
		
		public override ControlType getType(){
			return ControlType.Interface;
		}
		
		public override void ShowControl(){
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, GameState.selfClanId, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");	

			_clan = GameState.selfClan;
			ClanExt.SetClanAvatarImages(_clan, spriteEmblemIconBG, spriteEmblemIcon);
 

			MyConn.GetUsersByClanId(GameState.selfClanId); 
			base.ShowControl();
		}
		
		public override void UpdateControl(){
			// A player with no clan (id below 1) hides the control, but execution still continues
			// into base.UpdateControl and SetControlChanged.
			if(GameState.selfClanId < 1) {
       			HideControl();
      		} 
			base.UpdateControl();
			SetControlChanged();
		}
		
		public override void HideControl(){
			base.HideControl();
		}    

		private string getNameLabelText(ManagedLabel mLabel){
			// The name, attack and rating getters return null for a missing clan, while level,
			// creation time, members and online return an empty string.
			if(_clan.Id < 1) return null;
			return _clan.Name;
		}   

		private string getLevelLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return string.Empty;
			return _clan.Level.ToString();
		}	

		private string getDateCreationLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return string.Empty;
			return _clan.CreationTime.ToString();
		}	
 

		private string getMembersLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return string.Empty;
			return _clan.MemberCount.ToString();
		}	



		private string getOnlineLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return string.Empty;
			// Counts this clan's entries in GameState.clanMembersList whose user has Online equal
			// to 1, looking up each user by id; five members with two online gives "2".
			return GameState.clanMembersList.Where(x => x.ClanId == _clan.Id && getUserById(x.UserId).Online == 1).ToList().Count.ToString();
		}		 


		private string getAttacksLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return null;
			return _clan.GlobalAttacksCount.ToString();
		}	 


		private string getRatingPowerLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_clan.Power);
		}

		private string getRatingAttackLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_clan.AttackPoints);
		}		 


		private string getRatingDefenceLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_clan.DefencePoints);
		}		 


		private string getResourceLabelText(ManagedLabel mLabel){
			if(_clan.Id < 1) return null;
			return DALBELIXHelper.getFormattedNumber(_clan.PlunderPoints);
		}
	}
}
