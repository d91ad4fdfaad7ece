/*
 * Slider card for one army movement whose details are revealed according to the player's city
 * intelligence level. ShowControl reads that level, looks up the attacker and the defending city's
 * owner, and sets their rank icons. It starts the countdown only at level 7 or more and shows the
 * defender's online marker. SetRecord stores the record and row position and alternates the
 * background; it must precede ShowControl. The label getters read the _attacker and _defender that
 * ShowControl cached, so before ShowControl they see default users and return null.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.army_moving;
using dalbelix.ui.common;
using dalbelix.data.model;
using dalbelix.data.model.events;


namespace dalbelix.ui.alliance
{
	public class AllianceWarBlockAlliesAttackCard : Control
	{  

		[SerializeField]
		private UISprite spriteOnline; 
		[SerializeField]
		private GameObject goTime;
		[SerializeField]
		private GameObject goBg;
		[SerializeField]
		private UISprite spriteRangAttackerIcon;
		[SerializeField]
		private UISprite spriteRangDefenderIcon;

		/// <summary>
		/// Compared against 3 (attacker login), 7 (countdown) and 11 (attacker clan) in ShowControl
		/// and the attacker label.
		/// </summary>
		private int intelligenceLevel;
		
		private Control parentControl;
		
		private Army _armyRecord;

		private User _attacker; 		
		private User _defender;
		private int _position;

		public AllianceWarBlockAlliesAttackCard() {
			_armyRecord = Defaults.Army;

			_attacker = Defaults.User;
			_defender = Defaults.User;
		}
		
		public override ControlType getType() {
			return ControlType.SliderCard;
		}
		
		public override void ShowControl(){

			// Returning early leaves _attacker and _defender as they were and skips
			// base.ShowControl.
			if(_armyRecord.Id < 1) return;

			if(_armyRecord.MoveFinish <= GameState.currentServerTime) return;

			intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();

			_attacker = getUserById(_armyRecord.UserId);

			string spriteName = string.Empty;

			if(_attacker.Id > 0){
				spriteName = string.Format("player_rank_lvl_{0}", _attacker.Title);
				KHAWUIHelper.setControlImage(spriteRangAttackerIcon, spriteName);
				spriteRangAttackerIcon.gameObject.SetActive(true);
			} else {
				spriteRangAttackerIcon.gameObject.SetActive(false);
			}

			City city = getCityById(_armyRecord.DestCityId);

			if(city.Id > 0){

				// The defender is the owner of the destination city; with no such city it is reset
				// to the default user.
				_defender = getUserById(city.UserId);				
				if(_defender.Id > 0){
					spriteName = string.Format("player_rank_lvl_{0}", _defender.Title);
					KHAWUIHelper.setControlImage(spriteRangDefenderIcon, spriteName);
					spriteRangDefenderIcon.gameObject.SetActive(true);	
				} else {
					spriteRangDefenderIcon.gameObject.SetActive(false);
				}

			} else {
				_defender = Defaults.User;
			}

			// Below level 7 the countdown object is hidden rather than started.
			if(intelligenceLevel >= 7){
				goTime.SetActive(true);
				goTime.GetComponent<KHAWUICountDown>().stop();
		        goTime.GetComponent<KHAWUICountDown>().time = (int)(_armyRecord.MoveFinish - GameState.currentServerTime);
		        goTime.GetComponent<KHAWUICountDown>().start();            
			} else {
				goTime.SetActive(false);
			}

			if(_defender.Id > 0){
				// The online marker is only changed when a defender exists, so otherwise it keeps
				// its earlier state.
				spriteOnline.gameObject.SetActive(_defender.Online == 1);	
			}						                           
			                           

			base.ShowControl();
		}   

		public AllianceWarBlockAlliesAttackCard SetRecord(Army armyRecord, int position){  
			_armyRecord = armyRecord;
			_position = position;

			if(_position % 2 == 0) goBg.SetActive(true);
				else goBg.SetActive(false);
			return this;
		}   

		public AllianceWarBlockAlliesAttackCard SetParentControl(Control control){
			parentControl = control;
			return this;
		}        

		
		private string getPositionLabelText(ManagedLabel mLabel){
			if(_armyRecord.Id < 1) return string.Empty;

			return _position.ToString();
		} 
		
		private string getAttackerLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);

			if(_armyRecord.Id < 1 || _attacker.Id < 1) return null;

			string attackerString = string.Empty;

			// Below level 3 the login is masked as "???". Below 11 the clan is always masked as "
			// (???)", even for a clanless attacker, so level 5 gives "Name (???)". At 11 or more,
			// a clanless attacker gets no suffix.
			if(intelligenceLevel >= 3){		
				attackerString = _attacker.Login;
			} else {
				attackerString = "???";
			}	

			if(intelligenceLevel >= 11){
				if(_attacker.ClanId > 0){
					Clan userClan = getClanById(_attacker.ClanId);
					if(userClan.Id > 0){
						attackerString = attackerString + " (" + userClan.Name + ")";
					}
				}	
			} else {
				attackerString += " (???)";
			}

			return attackerString;
		}


		private string getDefenderLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);

			if(_armyRecord.Id < 1  || _defender.Id < 1) return null;
			 
			return _defender.Login;
		}


		private string getCoordsLabelText(ManagedLabel mLabel){
			if(_armyRecord.Id < 1) return string.Empty;

			// Same x and y split as the other cards, but joined with a colon, so 1230045 shows as
			// "(45:123)".
			return "("+(_armyRecord.DestCoordinates % 10000)+":"+(_armyRecord.DestCoordinates / 10000)+")";
		}


		protected bool recordButtonClick(GameObject go){

			if(_armyRecord.Id > 0){
				// Opens the army movement details for this record with this card as parent; the
				// method returns true even when there is no record.
				Controls.get<ArmyMovingDetailsControl>(null).SetParentControl(this).SetArmy(_armyRecord, false).ShowControl();
			}

			return true;
		}
	}
}
