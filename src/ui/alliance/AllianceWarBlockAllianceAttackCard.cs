/*
 * Slider card for one army movement. It shows the remaining travel countdown, the initiator's rank
 * icon and login, the number of armies in the group, the target's name and the destination
 * coordinates. SetRecord must be called before ShowControl because ShowControl and every label
 * read _armyRecord. ShowControl leaves the card unshown when the record has no id or the army has
 * already arrived. SetBg alternates the row background by index.
 */
using UnityEngine;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.common;
using dalbelix.data.model.events;


namespace dalbelix.ui.alliance
{
	public class AllianceWarBlockAllianceAttackCard : Control
	{  
		

		[SerializeField]
		private GameObject goTime;
		[SerializeField]
		private GameObject goBg;
		[SerializeField]
		private UISprite spriteRangIcon;
		
		private Control parentControl;
		
		private Army _armyRecord = Defaults.Army;
		
		
		public AllianceWarBlockAllianceAttackCard() {
		}
		
		public override ControlType getType() {
			return ControlType.SliderCard;
		}
		
		public override void ShowControl(){

			// These early returns skip base.ShowControl, so an empty or finished record never
			// displays.
			if(_armyRecord.Id < 1) return;

			if(_armyRecord.MoveFinish <= GameState.currentServerTime) return;

			goTime.GetComponent<KHAWUICountDown>().stop();
	        // The countdown gets the time left as MoveFinish minus current server time; a finish
	        // of 1000 at time 940 sets it to 60.
	        goTime.GetComponent<KHAWUICountDown>().time = (int)(_armyRecord.MoveFinish - GameState.currentServerTime);
	        goTime.GetComponent<KHAWUICountDown>().start();                                     

			base.ShowControl();
		}   

		public AllianceWarBlockAllianceAttackCard SetRecord(Army armyRecord){
			_armyRecord = armyRecord;

			// The rank sprite name comes from the army owner's Title, so Title 3 gives
			// "player_rank_lvl_3".
			string spriteName = string.Format("player_rank_lvl_{0}", getUserById(_armyRecord.UserId).Title);
			KHAWUIHelper.setControlImage(spriteRangIcon, spriteName);

			return this;
		}   

		public AllianceWarBlockAllianceAttackCard SetBg(int index){

			// Even indexes show the background and odd ones hide it, so rows alternate.
			if(index % 2 == 0) goBg.SetActive(true);
				else goBg.SetActive(false);

			return this;
		}  
		

		public AllianceWarBlockAllianceAttackCard SetParentControl(Control control){
			parentControl = control;
			return this;
		}        

		private string getPlayersCountLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Army, 0);

			if(_armyRecord.Id < 1) return string.Empty;
			
			// Counts armies whose InitiatorArmyId is this army, plus one for this army itself; two
			// joined armies give "3".
			return (GameState.armysList.Where(x => x.InitiatorArmyId == _armyRecord.Id).ToList().Count + 1).ToString();
		} 
		
		private string getAttackerLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);

			if(_armyRecord.Id < 1) return string.Empty;

			return getUserById(_armyRecord.UserId).Login;
		}


		private string getTargetAttackLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);

			if(_armyRecord.Id < 1) return string.Empty;

			string resultString = string.Empty;

			City city = getCityById(_armyRecord.DestCityId);

			// A city owned by a found user shows that login, with the clan name in parentheses
			// when the clan is found. Field, zombie and monster cities show their transliterated
			// name, and any other case stays empty.
			if(city.Id > 0){
				User targetUser = getUserById(city.UserId);

				if(city.UserId > 0 && targetUser.Id > 0){
					resultString = targetUser.Login;
					if(targetUser.ClanId > 0){
						Clan userClan = getClanById(targetUser.ClanId);
						if(userClan.Id > 0){
							resultString = resultString + " (" + userClan.Name + ")";
						}
					}	
				} else if(city.State == CommonConstants.CityStateTypes.CITY_STATE_FIELD || city.State == CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE || city.State == CommonConstants.CityStateTypes.CITY_STATE_MONSTER){
					resultString = DALBELIXHelper.translitString(city.Name, 0);
				}
			}
			return resultString;
		}


		private string getCoordsLabelText(ManagedLabel mLabel){
			if(_armyRecord.Id < 1) return string.Empty;

			// DestCoordinates holds x as the remainder by 10000 and y as the quotient, so 1230045
			// shows as "(45,123)".
			return "("+(_armyRecord.DestCoordinates % 10000)+","+(_armyRecord.DestCoordinates / 10000)+")";
		}


		protected virtual bool recordButtonClick(GameObject go){
			return false;
		}
	}
}
