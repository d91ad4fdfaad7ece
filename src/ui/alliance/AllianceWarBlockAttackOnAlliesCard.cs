/*
 * Slider card for one army heading toward a target. It shows the row position, a countdown to
 * arrival, the attacker's rank icon and login, the target's name and the destination coordinates.
 * SetRecord stores the record and position, alternates the background and sets the rank icon from
 * the attacker's data at that moment. ShowControl must follow SetRecord; it skips showing when the
 * record has no id or the army has arrived.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.common;
using dalbelix.data.model;
using dalbelix.data.model.events;


namespace dalbelix.ui.alliance
{
	public class AllianceWarBlockAttackOnAlliesCard : Control
	{  

		[SerializeField]
		private UISprite spriteOnline; 
		[SerializeField]
		private GameObject goTime;
		[SerializeField]
		private GameObject goBg;
		[SerializeField]
		private UISprite spriteRangIcon;
		
		private Control parentControl;
		
		private Army _armyRecord = Defaults.Army;

		private int _position;
		
		public AllianceWarBlockAttackOnAlliesCard() {
		}
		
		public override ControlType getType() {
			return ControlType.SliderCard;
		}
		
		public override void ShowControl(){

			if(_armyRecord.Id < 1) return;

			// Returning here skips base.ShowControl, so finished or empty records stay hidden.
			if(_armyRecord.MoveFinish <= GameState.currentServerTime) return;

	        goTime.GetComponent<KHAWUICountDown>().stop();
	        // Time left is MoveFinish minus current server time, e.g. 1000 minus 940 gives 60.
	        goTime.GetComponent<KHAWUICountDown>().time = (int)(_armyRecord.MoveFinish - GameState.currentServerTime);
	        goTime.GetComponent<KHAWUICountDown>().start();                                      

			base.ShowControl();
		}   

		public AllianceWarBlockAttackOnAlliesCard SetRecord(Army armyRecord, int position){  
			_armyRecord = armyRecord;
			_position = position;

			if(_position % 2 == 0) goBg.SetActive(true);
				else goBg.SetActive(false);

			// The icon is resolved when SetRecord runs, so a later change to the user's Title is
			// not picked up by this card.
			string spriteName = string.Format("player_rank_lvl_{0}", getUserById(_armyRecord.UserId).Title);
			KHAWUIHelper.setControlImage(spriteRangIcon, spriteName);

			return this;
		}   

		public AllianceWarBlockAttackOnAlliesCard SetParentControl(Control control){
			parentControl = control;
			return this;
		}        

		
		private string getPositionLabelText(ManagedLabel mLabel){
			if(_armyRecord.Id < 1) return string.Empty;

			return _position.ToString();
		} 
		
		private string getAttackerLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);

			if(_armyRecord.Id < 1) return string.Empty;

			User attacker = getUserById(_armyRecord.UserId);
			
			return attacker.Login;
		}


		private string getTargetAttackLabelText(ManagedLabel mLabel){
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);

			if(_armyRecord.Id < 1) return string.Empty;

			string resultString = string.Empty;

			City city = getCityById(_armyRecord.DestCityId);

			// Writes the target city's State and Id to the Unity console at error level every time
			// this label text is computed.
			Debug.LogError(city.State+"  "+city.Id);

			if(city.Id > 0){
				User targetUser = getUserById(city.UserId);

				// The owner's login is used only when the city does not belong to the army's own
				// user. A city owned by the attacker falls through to the field, zombie or monster
				// check, and is otherwise left empty.
				if(city.UserId > 0 && targetUser.Id > 0 && city.UserId != _armyRecord.UserId){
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

			// x is the remainder by 10000 and y the quotient, so 1230045 shows as "(45,123)".
			return "("+(_armyRecord.DestCoordinates % 10000)+","+(_armyRecord.DestCoordinates / 10000)+")";
		}


		protected virtual bool recordButtonClick(GameObject go){
			return false;
		}
	}
}
