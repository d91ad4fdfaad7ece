/*
 * Card for one clan attack that shows the attacker and defender avatars with VIP badges, their
 * cities and coordinates, the defender's clan, slot use, and a progress bar and countdown to the
 * attack's start. SetAttack resolves the attacker and both cities and uses the attack's armies to
 * decide whether the local player started or already joined the attack. It also starts both
 * timers. ShowControl subscribes the card to User and City data and calls UpdateControl, which
 * resolves the defender and, if that user is not loaded yet, requests it and returns early.
 * parentControl, set by SetParentControl and cleared on hide, decides whether clicks open the
 * details control or user profiles.
 */
using System;
using System.Collections.Generic;
using apexwidgets;
using dalbelix.components;
using dalbelix.communication;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.army;
using dalbelix.ui.map;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using UnityEngine;
using System.Linq;

namespace dalbelix.ui.alliance
{
    public class AllianceAttackCard : Control
    {
        public AllianceAttackCard() : base()
        {
        }

        #region Types

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #endregion

        #region Unity Objects

        [SerializeField]
        private UISprite spriteAttackerUserImage;
        [SerializeField]
        private UISprite spriteAttackerUserVipImage;
        [SerializeField]
        private UISprite spriteDefenderUserImage;
        [SerializeField]
        private UISprite spriteDefenderUserVipImage;
        [SerializeField]
        private GameObject goProgressBar;
        [SerializeField]
        private GameObject goAttackerUserBorderVipImage;
        [SerializeField]
        private GameObject goDefenderUserBorderVipImage;
        [SerializeField]
        private GameObject goDefenderAllianceImage;
        [SerializeField]
        private GameObject goDefenderAllianceLabel;
		[SerializeField]
		private GameObject goTakePlaceButton;
		[SerializeField]
		private GameObject goBG;
		[SerializeField]
		private GameObject goTimeLabel;
		[SerializeField]
		private GameObject goTimeRemainLabel;

        /// <summary>
        /// One object per VIP level, with level n turning on element n-1 after all are hidden; a
        /// level above the list count shows no number.
        /// </summary>
        public List<GameObject> AttackerVipNums = new List<GameObject>();
        public List<GameObject> DefenderVipNums = new List<GameObject>();

        #endregion

        #region Vars

        /// <summary>
        /// Number of ClanAttackArmy entries for this attack, shown against SlotsCount and used to
        /// decide whether joining needs an extra slot.
        /// </summary>
        private int _busySlots;
		private ClanAttack _attack = Defaults.ClanAttack;
		private User _attacker = Defaults.User;
		private City _attackerCity = Defaults.City;
		private User _defender = Defaults.User;
		private City _defenderCity = Defaults.City;
		private Clan _defenderClan = Defaults.Clan;
        private string	_description = string.Empty;

#pragma warning disable 0649
        /// <summary>
        /// Null while the card has no parent: a background click then opens the details control,
        /// and the avatar clicks open details instead of profiles.
        /// </summary>
        private Control parentControl;
#pragma warning restore 0649

        #endregion

        #region Methods

        public AllianceAttackCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public AllianceAttackCard SetAttack(ClanAttack attack)
        {
			_userId = GameState.selfUserId;
            _attack = attack;

			_attackerCity = getCityById(_attack.InitiatorCityId);
			_attacker = getUserById(_attack.InitiatorUserId);
			_defenderCity = getCityById(_attack.DestCityId);

			List<ClanAttackArmy> cArmy = GameState.clanAttackArmysList.Where(x => x.ClanAttackId == _attack.Id).ToList();
			// Three cases: the local player started the attack, which shows the background, the
			// "your attack" text and no join button; the player already has an army here, which
			// shows the background and the "you in attack" text; otherwise the background is
			// hidden, the join button shown and _description left unchanged.
			if (_attack.InitiatorUserId != GameState.selfUserId)
			{
				if (cArmy.Exists(x => x.UserId == GameState.selfUserId))
				{
					goBG.SetActive(true);
					_description = Localization.Get("CLAN_ATTACK_YOU_IN_ATTACK");
					goTakePlaceButton.SetActive(false);
				}
				else
				{
					goBG.SetActive(false);
					goTakePlaceButton.SetActive( true );
				}
			}
			else
			{
				goBG.SetActive(true);
				_description = Localization.Get("CLAN_ATTACK_YOUR_ATTACK");
				goTakePlaceButton.SetActive(false);
			}

			_busySlots = cArmy.Count();

			// Both values count from creation; created 1000, start 1600, server time 1250 gives
			// full 600, passed 250 and a countdown of 350.
			float startTime = _attack.StartTime - _attack.CreateTime;
			float passedTime = (int)(GameState.currentServerTime - _attack.CreateTime);
			goProgressBar.GetComponent<KHAWUIProgress>().full = startTime;
			goProgressBar.GetComponent<KHAWUIProgress>().passed = passedTime;
			goProgressBar.GetComponent<KHAWUIProgress>().start();

			goTimeRemainLabel.GetComponent<KHAWUICountDown>().time = startTime - passedTime;
			goTimeRemainLabel.GetComponent<KHAWUICountDown>().start();


            // The attacker's avatar and badge are drawn once here, while the defender's are
            // redrawn in UpdateControl.
            if (_attacker.Id > 0)
            {
                KHAWUIHelper.setControlImage(spriteAttackerUserImage, UserExt.getUserAvatarName(_attacker));

                Vip userVip = UserExt.getCurrentVip(_attacker);

                // A badge needs a VIP that is active for the user's expire date, with a positive
                // Id and Level; the Level check keeps the Level - 1 index below from going
                // negative.
                if (VipExt.isVipActive(userVip, UserExt.getVipInfo(_attacker).ExpireDate) && userVip.Id > 0 && userVip.Level > 0)
                {
                    goAttackerUserBorderVipImage.SetActive(true);

                    // Only FType 1 and 2 set an icon; any other type leaves the sprite's previous
                    // image.
                    if (userVip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (userVip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerUserVipImage, "gui_icon_prestige_mob");
                    }

                    foreach (GameObject nums in AttackerVipNums)
                    {
                        nums.SetActive(false);
                    }

                    if (AttackerVipNums.Count >= userVip.Level)
                    {
                        AttackerVipNums[userVip.Level - 1].SetActive(true);
                    }
                }
                else
                {
                    goAttackerUserBorderVipImage.SetActive(false);
                }
            }

			return this;
        }

        #endregion


        #region overwriten

        public override void ShowControl()
        {
			// Subscribes under the name UpdateControl before the base show, then draws once
			// directly.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");

            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            base.UpdateControl();

			// For a zombie city the defender becomes the default user; for a city without a
			// positive Id, _defender keeps its previous value.
			if (_defenderCity.Id > 0)
			{
				if(_defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE)
				{
					_defender = Defaults.User;
				}
				else
				{
					_defender = getUserById (_defenderCity.UserId);
					// When the owner is not loaded yet, it requests the user and the VIP info,
					// then returns before any clan or avatar update in this pass.
					if(_defender.Id < 1)
					{
						MyConn.GetData (DALBELIXDataSources.User, new int[]{_defenderCity.UserId});
						MyConn.GetUserVipInfoByUserId( _defenderCity.UserId );		
						return;
					}
					
				}
			}

			// _defenderClan is refreshed only for a positive ClanId, so otherwise it keeps its
			// earlier value for the alliance label.
			goDefenderAllianceImage.SetActive (_defender.ClanId > 0);
			goDefenderAllianceLabel.SetActive (_defender.ClanId > 0);
			if (_defender.ClanId > 0)
			{
				_defenderClan = getClanById(_defender.ClanId);
			}
			if (_defender.Id > 0)
			{
				KHAWUIHelper.setControlImage(spriteDefenderUserImage, UserExt.getUserAvatarName(_defender));

				Vip userVip = UserExt.getCurrentVip(_defender);
				
				if (VipExt.isVipActive (userVip, UserExt.getVipInfo (_defender).ExpireDate) && userVip.Id > 0 && userVip.Level > 0) 
				{

					goDefenderUserBorderVipImage.SetActive (true);
					
					if (userVip.FType == 1)
					{
                        KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_vip_mob");
					}
					else if (userVip.FType == 2)
					{
                        KHAWUIHelper.setControlImage(spriteDefenderUserVipImage, "gui_icon_prestige_mob");
					}


					foreach (GameObject nums in DefenderVipNums) {
						nums.SetActive(false);
					}
					
					if (DefenderVipNums.Count >= userVip.Level) 
					{	
						DefenderVipNums[userVip.Level - 1].SetActive (true);
					}
				} 
				else 
				{
						goDefenderUserBorderVipImage.SetActive (false);	
				}
			}
			else 
			{
				// A defender without a positive Id is drawn with the rebel_1 avatar and no VIP
				// border.
				KHAWUIHelper.setControlImage(spriteDefenderUserImage, "rebel_1");
				goDefenderUserBorderVipImage.SetActive (false);

			}
        }

        public override void HideControl()
        {
            parentControl = null;
            base.HideControl();
        }

        #endregion

        #region Callbacks

        private string getSlotsLabelText(ManagedLabel mLabel)
        {
            // With 3 armies and 5 slots this gives "SLOTS 3/5".
            return Localization.Get("SLOTS") + " " + _busySlots + "/" + _attack.SlotsCount;
        }

		private string getTimeLabelText(ManagedLabel mLabel)
		{
			return DALBELIXHelper.getMaxAllianceArmyTime(_attack).ToString();
		}

        private string getDescriptionLabelText( ManagedLabel mLabel )
        {
            return _description;
        }

        private string getAttackerPlayerLabelText( ManagedLabel mLabel )
        {
            return _attacker.Login;
        }

        private string getAttackerCityLabelText( ManagedLabel mLabel )
        {
			if (_attackerCity.Id < 1)
			{
				return null;
			}

            return _attackerCity.GetName();
        }

        private string getAttackerCityCoordLabelText( ManagedLabel mLabel )
        {
			if (_attackerCity.Id < 1)
			{
				return null;
			}

            return "(" + _attackerCity.GetCoordString() + ")";
        }

        private string getAttackerRangLabelText( ManagedLabel mLabel )
        {
			// Subscribes the label to ClanMember data; a user with no clan member Id above 0 gets
			// an empty string.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);

			ClanMember attackerClanMember = ClanHelper.getClanMemberByUserId(_attacker.Id);

			return attackerClanMember.Id > 0 ? Localization.Get("RANK") + " " + DALBELIXHelper.ConvertToRomeNumbers (attackerClanMember.Rang) : string.Empty;
        }

        private string getDefenderPlayerLabelText( ManagedLabel mLabel )
        {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);

			// A negative owner id is looked up in darkLegionLeadersDict before the loaded-user
			// check.
			if (_defenderCity.UserId < 0) 
			{
				return GameStateStatic.darkLegionLeadersDict[_defenderCity.UserId].GetName();
			}

			if (_defender.Id < 1) 
			{
				return null;
			}

            return DALBELIXHelper.translitString(_defender.Login);
        }

        private string getDefenderCityLabelText( ManagedLabel mLabel )
        {
			if (_defenderCity.Id < 1)
			{
				return null;
			}

            return _defenderCity.GetName();
        }

        private string getDefenderCityCoordLabelText( ManagedLabel mLabel )
        {
			if (_defenderCity.Id < 1)
			{
				return null;
			}

            return "(" + _defenderCity.GetCoordString() + ")";
		}

		private string getDefenderAllianceLabelText( ManagedLabel mLabel )
		{
			// Returns an empty string rather than null when no clan is known.
			if (_defenderClan.Id < 1)
			{
				return string.Empty;
			}

            return _defenderClan.Name;
		}


		#endregion
		
		#region Util Methods
		
        private bool takePlaceButtonClick( GameObject go )
        {
            // When every slot is taken and bonus type 296 is 0 or less, this offers premium item
            // type 28 with the attack Id as an extra argument instead of sending an army.
            if ( _busySlots == _attack.SlotsCount && Bonus.getBonusAmountByType(296, true) <= 0 )
            {
			    Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription( 
				    PremiumItemHelper.getPremiumItemByType( 28 ),
				    Localization.Get("CLAN_ATTACK_ADD_NEW_SLOT"),
				    _attack.Id.ToString()).ShowControl();
			    return true;
            }

            int hostUserProtectionType = GameState.selfUser.getUserProtectionType();

			// For protection types 2 and 6, the configured ArmySendControl is handed to an
			// AssistantSmallControl prompt instead of being shown directly.
			if (hostUserProtectionType == 2 || hostUserProtectionType == 6) 
			{	
				Controls.get<AssistantSmallControl>().Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("INTO_BATTLE"),
				                                          Controls.get<ArmySendControl>().SetParentControl(this).SetControl(_attack.DestCityId, _attack.MissionType, _attack.Id)).ShowControl();
			}
			else
			{
				Controls.get<ArmySendControl>().SetParentControl(this).SetControl(_attack.DestCityId, _attack.MissionType, _attack.Id).ShowControl();
			}



            return true;
        }
		
		private bool bGCardClick( GameObject go )
		{
			// With a parent set, the background click does nothing and reports false.
			if (parentControl != null)
				return false;

			OpenDetails();
			
			return true;
			
		}
		
		private void OpenDetails()
		{
			Controls.get<AllianceAttackDetailsControl>().SetAttack(_attack).ShowControl();
			
		}
		
		/// <summary>
		/// Without a parent it opens details and returns false; otherwise it opens the player's own
		/// profile or the enemy's, and it does nothing for an attacker without a positive Id.
		/// </summary>
		private bool attackerUserImageClick( GameObject go )
		{
			if (parentControl == null)
			{
				OpenDetails();
				return false;
			}

			if (GameState.selfUserId == _attacker.Id)
			{
				Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
			}
			else if (_attacker.Id > 0)
			{
				Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_attacker.Id).ShowControl();
			}

			return true;
		}
		
		private bool defenderUserImageClick( GameObject go )
		{
			if (parentControl == null)
			{
				OpenDetails();
				return false;
			}

			// A zombie city opens the global map on its tile, zooms in and then shows the lens for
			// the decoded map object; the visible stack controls are hidden right after the map
			// call.
			if (_defenderCity.Id > 0 && _defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_ZOMBIE)
			{
				Vector2 cellCoord = _defenderCity.getVectorCoordinates ();	
				GameController.ShowGlobalMapOnTile (cellCoord, delegate { 
					GlobalMapController.getInstance().ZoomMapIn(delegate
					{
						Controls.get<LensControl>().SetMapObject( GlobalMapController.decode( cellCoord ) ).ShowControl();
					});
				} );				
				
				ControlManager.HideAllVisibleStackControls();
			}
			else if (_defender.Id > 0) 
			{	
				Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(_defender.Id).ShowControl();
			}

			return true;
		} 

        #endregion
    }
}
