/*
 * Renders one row of the alliance help window in one of three modes: 1 speeds up a clanmate's
 * queued item, 2 sends reinforcements to a clanmate's city, and 3 sends resources to a clanmate.
 * Each Set*Card method picks the mode, caches the user, city and clan member for the row, and
 * stripes the background by row index. The label getters and click handlers then read only those
 * cached fields, so a Set*Card call must come before the card is shown.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.alliance {
    class AllianceHelpCard :Control {
        [SerializeField] private UISprite spriteReinforceOnlineIcon;
        [SerializeField] private UISprite spriteResourcesOnlineIcon;
		[SerializeField] private GameObject goAccelerateHelp;
		[SerializeField] private GameObject goSendReinforceHelp;
		[SerializeField] private GameObject goSendResourceHelp;
		[SerializeField] private GameObject goSendReinforceButton;
		[SerializeField] private GameObject goSendReinforceButtonInactive;

        [SerializeField] private GameObject goBg;

        private City _userCurrentCity;
        private User _user;
	    private ClanMateHelpRecord _accelerateHelpRecord;
		private ClanMember _clanMember;

        private int _cardType;
        private Control _parentControl;
		public override ControlType getType() {
	        return ControlType.SliderCard;
        }

		/// <summary>
		/// Resource mode: the target is the user passed in, and the city shown is that user's
		/// capital.
		/// </summary>
		public AllianceHelpCard SetSendResourcesCard(User user, Control parent, int index) {
			setCardType(3);
			_parentControl = parent;
			_user = user;
		    _clanMember = ClanHelper.getClanMemberByUserId(_user.Id);
			_userCurrentCity = getCityById(_user.Capital);
			// Alternating stripes: even rows (0, 2, 4) show the background and odd rows hide it.
			// The same check is repeated in each Set*Card method.
			if (index % 2 == 0) {
			    goBg.SetActive(true);
			} else {
                goBg.SetActive(false);
			}
			return this;
        }
	    /// <summary>
	    /// Accelerate mode: the help record supplies the user, and the capital is looked up from
	    /// that user. The record is kept because the limit, object-name and help-button handlers
	    /// read it directly.
	    /// </summary>
	    public AllianceHelpCard SetAccelerateCard(ClanMateHelpRecord helpRecord, Control parent, int index = 0) {
			setCardType(1);
			_parentControl = parent;
			_accelerateHelpRecord = helpRecord;
			_user = getUserById(helpRecord.userId);
			_clanMember = ClanHelper.getClanMemberByUserId(_user.Id);
			_userCurrentCity = getCityById(_user.Capital);
			if (index % 2 == 0) {
			    goBg.SetActive(true);
			} else {
                goBg.SetActive(false);
			}
			return this;
        }
	    /// <summary>
	    /// Reinforce mode works the other way from the other two modes: the city comes first, from
	    /// the army's destination, and the user is that city's owner rather than its capital's.
	    /// </summary>
	    public AllianceHelpCard SetReinforceCard(Army army, Control parent, int index) {
			setCardType(2);
			_parentControl = parent;
			_userCurrentCity = getCityById(army.DestCityId);
			_user = getUserById(_userCurrentCity.UserId);
			_clanMember = ClanHelper.getClanMemberByUserId(_user.Id);
			if (index % 2 == 0) {
			    goBg.SetActive(true);
			} else {
                goBg.SetActive(false);
			}
			return this;
        }
	    /// <summary>
	    /// Shows exactly one of the three sub-panels for values 1 to 3. Any other value stores the
	    /// type but leaves the panels as they were.
	    /// </summary>
	    private void setCardType(int cardType) {
			_cardType = cardType;
		    switch (_cardType) {
			    case 1:
			        goAccelerateHelp.SetActive(true);
		            goSendReinforceHelp.SetActive(false);
		            goSendResourceHelp.SetActive(false);
			        break;
		        case 2:
		            goAccelerateHelp.SetActive(false);
		            goSendReinforceHelp.SetActive(true);
		            goSendResourceHelp.SetActive(false);
					break;
		        case 3:
		            goAccelerateHelp.SetActive(false);
		            goSendReinforceHelp.SetActive(false);
		            goSendResourceHelp.SetActive(true);
		            break;
		    }
        }

		protected string  getResourcesRangLabelText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.ClanMember, 0);
			// The rank is shown as a Roman numeral. It is empty when the cached clan member has no
			// positive Id, for example when the lookup found nothing.
			return _clanMember.Id > 0 ? DALBELIXHelper.ConvertToRomeNumbers(_clanMember.Rang) : string.Empty;
		}

		protected string getResourcesPlayerNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			return _user.Id > 0 ? _user.Login : string.Empty;
		}

        protected string getResourcesCityNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			return _userCurrentCity.Id > 0 ? _userCurrentCity.GetName() : string.Empty;
		}

		protected string getResourcesCityCoordinatesText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			// When the city isn't loaded (Id not above 0), "(0:0)" is shown instead of an empty
			// string, so the bracketed layout stays the same.
			return _userCurrentCity.Id > 0 ? string.Format("({0})", _userCurrentCity.GetCoordString()) : "(0:0)";
		}

		protected bool sendResourcesButtonClick(GameObject go) {
			// If the player's own city has no building of type 11, a MARKET_IS_MISSING popup
			// appears instead of the send dialog. The dialog is addressed to the cached user with
			// mode 2.
			if (BuildingHelper.getMyCityBuildingByType(11).Id > 0) {
				Controls.get<AllianceSendResourceControl>().SetParentControl(_parentControl).SetRecipient(_user.Id, 2).ShowControl();
			} else {
				Controls.get<popups.AssistantSmallControl>().Set(1, Localization.Get("MARKET_IS_MISSING"), Localization.Get("OK")).ShowControl();
			}
			return false;
		}
        
		protected string getReinforceNeedTroopsText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.CityBuilding, 0);
			// Besides returning the count, this also turns the send button on. Zero or negative
			// troops disable and gray the button and display "0". For example, -3 shows "0" and is
			// not clickable.
			int troops = _userCurrentCity.GetAvailableDefenceTroopsInCity();
		    goSendReinforceButton.SetActive(true);
            if (troops <= 0) {
                KHAWUIHelper.SetButtonState(false, goSendReinforceButton);
                KHAWUIHelper.SetSpriteGrayForScroll(true, goSendReinforceButton);
                return "0";
            }
            KHAWUIHelper.SetButtonState(true, goSendReinforceButton);
            KHAWUIHelper.SetSpriteGrayForScroll(false, goSendReinforceButton);
			return troops.ToString();
		}

		protected string getReinforcePlayerNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			return _user.Id > 0 ? _user.Login : string.Empty;
		}

        protected string getReinforceCityNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			return _userCurrentCity.Id > 0 ? _userCurrentCity.GetName() : string.Empty;
		}

		protected string getReinforceCityCoordinatesText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
			return _userCurrentCity.Id > 0 ? string.Format("({0})", _userCurrentCity.GetCoordString()) : "(0:0)";
		}

		protected bool sendReinforceButtonClick(GameObject go) {
			// Opens the army dispatch screen aimed at the destination city with mode 3, then hides
			// the whole help window this card belongs to.
			Controls.get<army.ArmySendControl>().SetControl(_userCurrentCity.Id, 3).ShowControl();
			_parentControl.HideControl();
			return false;
		}

		protected string getAccelerateLimitText(ManagedLabel mLabel) {
			// Produces text such as "2/5" from the record's helpCount and maxHelpCount.
			return string.Format("{0}/{1}", _accelerateHelpRecord.helpCount, _accelerateHelpRecord.maxHelpCount);
		}

		protected string getAcceleratePlayerNameText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
			return _user.Id > 0 ? _user.Login : string.Empty;
		}

		protected string getAccelerateObjectNameText(ManagedLabel mLabel) {
			return string.Format("{0} {1} {2}", _accelerateHelpRecord.objectName, Localization.Get("LVL"), _accelerateHelpRecord.objectLevel);
		}

		protected bool helpButtonClick(GameObject go) {
	        // Stops with a DAILY_HELP_LIMIT popup once the player's own help count has reached the
	        // clan maximum. Otherwise it rebuilds the record with queueForCard and sends it as a
	        // one-item list. Type 1 goes to the building action and type 2 to the science action.
	        // Any other type sends nothing but still returns true.
	        if (GameState.selfClanMember.MyHelpCount >= GameState.selfClanMember.getMaxClanHelpCount()) {
		        Controls.get<popups.AssistantSmallControl>().Set(1, Localization.Get("DAILY_HELP_LIMIT"), Localization.Get("OK")).ShowControl();
		        return false;
            }
	        var recordss = new System.Collections.Generic.List<ClanMateHelpRecord>();
	        var record = ClanMateHelpRecord.queueForCard(_accelerateHelpRecord.type,
				_accelerateHelpRecord.userId, _accelerateHelpRecord.queueId);
			recordss.Add(record);
		    switch (record.type) {
		        case 1:
		            communication.action.Action_WRAPPER_BUILDING_ACCELERATE_CLANMATE.create(recordss);
		            break;
		        case 2:
		            communication.action.Action_WRAPPER_SCIENCE_ACCELERATE_CLANMATE.create(recordss);
		            break;
		    }
		    return true;
		}
		
	}
}
