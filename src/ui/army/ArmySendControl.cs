/*
 * Drives the window for sending an army from the player's city to a target city, field, camp or
 * camp marker. ShowControl resets the selection and subscribes to user, city, troop, building,
 * science and bonus data, all of which call back UpdateControl. UpdateControl loads the target,
 * rebuilds one card per troop type and per troop through FillSlider, and sets the visible blocks
 * through SetControlState. Troop cards report slider changes to onTroopsValueChanged, which
 * re-sums the selection totals that the label text getters read. sendButtonClick checks the
 * selection and the march limit, builds the army JSON, picks a send, create-group or join-group
 * action from the mission and attack type, then hides the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using dalbelix.components;
using synelix.subscription;
using com.synelix.json;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.server;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.ui.popups;
using dalbelix.ui.city_profile;
using dalbelix.ui.science;
using dalbelix.ui.camp;
using dalbelix.ui.treasury;
using dalbelix.ui.@field;
using dalbelix.ui.monsters;


namespace dalbelix.ui.army {
public class ArmySendControl : Control {
	/// <summary>
	/// Public aliases of the mission ids for this window's send modes, so callers can pass them to
	/// SetControl without referring to Missions directly.
	/// </summary>
	public const int ARMY_SEND_REINFORCEMENT = Missions.MISSION_REINFORCEMENT, ARMY_SEND_CLANMATE_FIELD_ATTACK = Missions.MISSION_ZONE_ATTACK, ARMY_SEND_CLANMATE_FIELD_SCOUTING = Missions.MISSION_SCOUTS;


	[SerializeField]
	ManagedLabel lblAllyTime;
	[SerializeField]
	ManagedLabel lblAttackTypeLabel;
	[SerializeField]
	ManagedLabel lblTargetCityName;
	[SerializeField]
	ManagedLabel lblTargetCityCoords;
	[SerializeField]
	ManagedLabel lblTime;
	[SerializeField]
	ManagedLabel lblButtonCheckLabel;
	[SerializeField]
	ManagedLabel lblCheckedTroopsCount;
	[SerializeField]
	ManagedLabel lblCheckedTroopsAttack;
	[SerializeField]
	ManagedLabel lblCheckedTroopsCapacity;

	[SerializeField]
	UISprite spriteAvatar;
	[SerializeField]
	UISprite spriteMyCity;
	[SerializeField]
	UISprite spriteTargetCity;
	[SerializeField]
	UISprite spriteControlCloseButton;

	[SerializeField]
	GameObject goScrollView;
	[SerializeField]
	GameObject goTable;
	[SerializeField]
	GameObject goScrollBar;
	[SerializeField]
	GameObject goCheckbox;
	[SerializeField]
	GameObject goCheckboxArrow;
	[SerializeField]
	GameObject goDefenceContainer;
	[SerializeField]
	GameObject goAttackContainer;
	[SerializeField]
	GameObject goCounterBg;
	[SerializeField]
	GameObject goMinusButton;
	[SerializeField]
	GameObject goPlusButton;
	[SerializeField]
	GameObject goClanCounterBg;
	[SerializeField]
	GameObject goAllyTimeLeft;
	[SerializeField]
	GameObject goArrowMissionLeft;
	[SerializeField]
	GameObject goArrowMissionRight;
	[SerializeField]
	GameObject goArrowRight;
	[SerializeField]
	GameObject goArrowLeft;
	[SerializeField]
	GameObject goBuffsContainer;
	[SerializeField]
	GameObject goNoGain;
	[SerializeField]
	GameObject goNoTroops;
	[SerializeField]
	GameObject goMissionTypePanel;
	[SerializeField]
	GameObject goAttackBlock;
	[SerializeField]
	GameObject goDefenceBlock;
	/// <summary>
	/// Attack type id to localization key. The keys run from 1 up to Count, which lets the arrow
	/// handlers step attackType by one and compare it with attackTypes.Count. The camp ids reuse 1
	/// and 2, so the same attackType value means a different mode once attackTypes is switched to
	/// the camp dictionary.
	/// </summary>
	Dictionary<int, string> attackTypesSingle = new Dictionary<int, string> { { ATTACK_TYPE_SINGLE, "SINGLE" } };
	Dictionary<int, string> attackTypesNormal = new Dictionary<int, string> { { ATTACK_TYPE_SINGLE, "SINGLE" }, {  ATTACK_TYPE_GROUP, "GROUP" } };
	Dictionary<int, string> attackTypesCamp = new Dictionary<int, string> { { ATTACK_TYPE_ATTACK_CAMP, "ATTACK" }, {  ATTACK_TYPE_REFOUND_CAMP, "CAPTURE" } };
	/// <summary>
	/// The dictionary in use; SetControlState points it at one of the three above, and the label
	/// and arrow code index it with attackType.
	/// </summary>
	Dictionary<int, string> attackTypes = new Dictionary<int, string>();

	const int SCROLL_OFFSET = 622;

	const int ATTACK_TYPE_SINGLE = 1;
	const int ATTACK_TYPE_GROUP = 2;
	const int ATTACK_TYPE_ATTACK_CAMP = 1;
	const int ATTACK_TYPE_REFOUND_CAMP = 2;

	/// <summary>
	/// Order in which troop type groups are listed; a type that is missing from this array never
	/// gets a card, even when the city has such troops.
	/// </summary>
	int[] typesSort = new int[] { 1, 2, 3, 11, 5, 4, 6 };

	int attackType = ATTACK_TYPE_SINGLE;

	/// <summary>
	/// Group attack wait time; the plus and minus buttons move it in steps of 5 between 5 and 30,
	/// and sendButtonClick sends it as "wait_time" for a group attack.
	/// </summary>
	int groupAttackTime = 10;
	const int GROUP_ATTACK_TIME_STEP = 5;
	const int GROUP_ATTACK_TIME_MIN = 5;
	const int GROUP_ATTACK_TIME_MAX = 30;
	int allTroopsCount = 0;
	float checkedTroopsAttackPoints;
	float checkedTroopsCapacityPoints;
	float checkedTroopsDefenceInfantryPoints;
	float checkedTroopsDefenceArtilleryPoints;
	float checkedTroopsDefenceMachineryPoints;
	float checkedTroopsDefenceAviationPoints;

	public int checkedTroopsCount = 0;
	public int maxTroops;

	public int mission;
	int clanAttackId = -1;
	ClanAttack clanAttack = Defaults.ClanAttack;
	int clanAttackMaxTime;
	City city = Defaults.City;
	public int _destCityId = -1;
	City _destCity = Defaults.City;

	/// <summary>
	/// Troop id to the last count a card reported; getTimeText uses only the ids whose count is
	/// above zero to compute travel time.
	/// </summary>
	Dictionary<int, int> checkedTroops = new Dictionary<int, int>();
	/// <summary>
	/// Holds the type header cards and the troop cards so that RemoveCards can destroy all of them;
	/// scards holds only the troop cards, which are the ones that are summed and sent.
	/// </summary>
	List<Control> cards = new List<Control>();
	List<ArmySendTroopCard> scards = new List<ArmySendTroopCard>();
	List<Control> bonusCards = new List<Control>();

	/// <summary>
	/// Slider positions saved by troop id across a rebuild, so a data refresh does not clear what
	/// the player picked.
	/// </summary>
	Dictionary<int, float> sliderValues = new Dictionary<int, float>();

	int currentBonusPage;
	const int BONUS_CARDS_IN_PAGE = 3;
	int bonusCount;
	int bonusPageCount;

	List<UserBonus> attackBonusList = new List<UserBonus>(); 
	public bool withHero = true;

	Control parentControl;

	public override ControlType getType() {
		return ControlType.Interface;
	}

	public ArmySendControl SetParentControl(Control control) {
		parentControl = control;
		return this;
	}

	/// <summary>
	/// The user, city and hero ids are read before the subscriptions and before base.ShowControl,
	/// so everything run afterwards works on the current player's city.
	/// </summary>
	public override void ShowControl() {
        _userId = GameState.selfUserId;
        _cityId = GameState.selfCityId;
        _heroId = GameState.selfHeroId;

        DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityTroop, 0, "UpdateControl");
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding, 0, "UpdateControl");
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");
		DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserBonus, 0, "UpdateControl");

		// Clears the totals left from a previous opening before any card or label is drawn.
		checkedTroopsCount = 0;
		checkedTroopsAttackPoints = 0;
		checkedTroopsCapacityPoints = 0;
		checkedTroopsDefenceInfantryPoints = 0;
		checkedTroopsDefenceArtilleryPoints = 0;
		checkedTroopsDefenceMachineryPoints = 0;
		checkedTroopsDefenceAviationPoints = 0;

		attackType = ATTACK_TYPE_SINGLE;

		base.ShowControl();

		// Gives the scroll view panel the same depth as the window and registers it with the
		// ControlManager, so the troop list draws at the window's level rather than at its own
		// depth.
		goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth; 
		ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>()); 
		goScrollView.GetComponent<UIScrollView>().ResetPosition();
		goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_OFFSET);
		goMissionTypePanel.SetActive(false);
		// The hero is offered by default; SetHero and SetControlState turn it off again when the
		// hero is away or dead, or when the mission is scouting.
		checkHero(true);

		UpdateControl();
	}

	/// <summary>
	/// Must be called before ShowControl; clanAttackId above zero means joining an existing group
	/// attack instead of starting a new one.
	/// </summary>
	public ArmySendControl SetControl(int destCityId, int missionType, int clanAttackId = -1) {
		_destCityId = destCityId;
		mission = missionType;
		this.clanAttackId = clanAttackId;
		return this;
	}

	/// <summary>
	/// The hero counts as available only when it is in the city and not dead or resurrecting;
	/// otherwise the greyed avatar is shown, the checkbox is hidden and the hero is taken out of
	/// the army.
	/// </summary>
	private void SetHero() { 
		if (city.HeroInCity<=0 || getHero().isKilledAndResurrection()) { 
			KHAWUIHelper.setControlImage(spriteAvatar, GameState.selfUser.getHeroAvatarName());
			goCheckbox.SetActive(false);
			checkHero(false);
		}else{ 
			KHAWUIHelper.setControlImage(spriteAvatar, GameState.selfUser.getHeroAvatarName(true));
			goCheckbox.SetActive(true);
		}
	}

	public override void UpdateControl() {
		base.UpdateControl();

		city = getCity();

		SetHero();

		// A camp marker targets a map cell rather than a city, so only the other missions need a
		// loaded target. If the target is not loaded yet, it is requested from the server and the
		// method stops here with no cards built; the cards are built only when UpdateControl runs
		// again, for example through the City subscription.
		_destCity = getCityById(_destCityId); 
		if (mission != Missions.MISSION_ESTABLISH_CAMP_MARKER) { 
			if (_destCity.Id <= 0) {
				MyConn.GetData( DALBELIXDataSources.City, new int[] { _destCityId });
				return;
			}

			lblTargetCityCoords.SetLabelChanged();
			lblTargetCityName.SetLabelChanged();
		}

		if (mission == Missions.MISSION_REINFORCEMENT){ 
			goAttackBlock.SetActive(false);
			goDefenceBlock.SetActive(true);
		}else{ 
			goAttackBlock.SetActive(true);
			goDefenceBlock.SetActive(false);
		}

		KHAWUIHelper.setControlImageAndRestrictImageSize(spriteMyCity, GameState.selfCity.GetCityIcon());
		if (mission == Missions.MISSION_ESTABLISH_CAMP_MARKER) {
			KHAWUIHelper.setControlImageAndRestrictImageSize(spriteTargetCity, "player_encampment_1_miniature");
		} else {
			KHAWUIHelper.setControlImageAndRestrictImageSize(spriteTargetCity, _destCity.GetCityIcon());
		}

		if (mission == Missions.MISSION_DEFEND) {
			goMissionTypePanel.SetActive(false);
		} else {
			goMissionTypePanel.SetActive(true);
		}

		// Saved slider values are kept only when the troop limit did not grow. Example: a limit
		// going from 500 to 400 keeps every slider position; a limit going from 400 to 500 clears
		// them, so each card starts at zero.
		int mMaxTroops = maxTroops;
		maxTroops = city.MaxTroopsInArmy(withHero);
		sliderValues.Clear();

		if (mMaxTroops >= maxTroops) {
			foreach (ArmySendTroopCard sendTroopCard in scards) {
				sliderValues.Add(sendTroopCard.troop.Id, sendTroopCard.sliderValue);
			}
		}

		// The cards are rebuilt on every update, so the old ones are destroyed first to avoid
		// duplicates in the table.
		RemoveCards();
		FillSlider();
		// SetControlState must run before the clan attack block below, because that block indexes
		// attackTypes, which SetControlState has just chosen.
		SetControlState();

		// When joining a group attack, the countdown runs to that attack's start and the type is
		// locked to group. The clan attack's maximum army time is kept so that getTimeText never
		// shows a travel time below it.
		if (clanAttackId > 0) {
			int index = GameState.clanAttacksList.FindIndex(x => x.Id == clanAttackId);
			if (index >= 0) {
				clanAttack = GameState.clanAttacksList[index];
				clanAttackMaxTime = DALBELIXHelper.getMaxAllianceArmyTime(clanAttack);
				goAllyTimeLeft.GetComponent<KHAWUICountDown>().time = (float) (clanAttack.StartTime - GameState.currentServerTime);
				goAllyTimeLeft.GetComponent<KHAWUICountDown>().start();
				attackType = ATTACK_TYPE_GROUP;
				lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
			}
		}
	}

	/// <summary>
	/// Destroys the cards and clears the selection and the target so that the next opening starts
	/// empty; attackType is set back to single in ShowControl.
	/// </summary>
	public override void HideControl() {
		RemoveCards();
		sliderValues.Clear();
		checkedTroops.Clear();
		attackType = 0;
		_destCity = Defaults.City;
		_destCityId = -1;
		allTroopsCount = 0;
		checkedTroopsCount = 0;
		
		base.HideControl();
	}

	private void RemoveCards() {
		foreach (Control control in cards) {
			control.RemoveControl();
		}
		scards.Clear();
		cards.Clear();

		RemoveBonusCards();
	}

	private void RemoveBonusCards() {
		foreach (Control control in bonusCards) {
			control.RemoveControl();
		}
		bonusCards.Clear();
	}

	/// <summary>
	/// Shows at most three bonus cards for currentBonusPage. Example: with 7 bonuses, page 1 covers
	/// indices 3 to 5 and page 2 covers only index 6, because of the break at bonusCount.
	/// </summary>
	private void SetBonusCardsPage() {
		RemoveBonusCards();

		int startBonus = BONUS_CARDS_IN_PAGE * currentBonusPage;
		int endBonus = startBonus + BONUS_CARDS_IN_PAGE;

		for (int i = startBonus; i < endBonus; i++) {
			if (i >= bonusCount) {
				break;
			}

			ArmySendBonusCard control = Controls.get<ArmySendBonusCard>(goBuffsContainer);
			control.premiumItem = GameStateStatic.premiumItemsDict[attackBonusList[i].PremiumItemId];
			control.ShowControl();
			bonusCards.Add(control);
		}

		goBuffsContainer.GetComponent<UIGrid>().Reposition();
		goNoGain.SetActive(bonusCount <= 0);
	}

	/// <summary>
	/// Picks the attack types and the counter panels by mission. Attacking another player's camp
	/// offers the two camp modes; a clan member may choose single or group; anyone else is forced
	/// to single with the selector hidden.
	/// </summary>
	private void SetControlState() {
		switch (mission) {
			case Missions.MISSION_ATTACK:
            case Missions.MISSION_ZONE_ATTACK:
            case Missions.MISSION_ESTABLISH_CAMP:

				if(_destCity.State == ResourcePointState.STATE_CAMP && _destCity.UserId != UserId){
					goAttackContainer.SetActive(true);
					attackTypes = attackTypesCamp;
					lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
				}else if (GameState.selfUser.ClanId > 0) {
					goAttackContainer.SetActive(true);
					attackTypes = attackTypesNormal;
					lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
				} else {
					attackTypes = attackTypesSingle;
					attackType = ATTACK_TYPE_SINGLE;
					lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
					goAttackContainer.SetActive(false);
				}

				// Joining a group attack shows the clan counter. A camp target shows neither
				// counter. Any other target shows the normal counter, and LockUnlockArrows then
				// hides it again for a single attack.
				if (clanAttackId > 0) {
					goCounterBg.SetActive(false);
					goClanCounterBg.SetActive(true);
				} else {
					if( _destCity.State == ResourcePointState.STATE_CAMP){
						goCounterBg.SetActive(false);
						goClanCounterBg.SetActive(false);
					}else{
						goCounterBg.SetActive(true);
						goClanCounterBg.SetActive(false);
					}

					LockUnlockArrows();
				}

				goDefenceContainer.SetActive(false);
				break;
			case Missions.MISSION_REINFORCEMENT:
				goAttackContainer.SetActive(false);
				goDefenceContainer.SetActive(true);
				break;
			// Scouts never carry the hero, so the hero is removed and the checkbox hidden even if
			// SetHero just showed it.
			case Missions.MISSION_SCOUTS:
				goAttackContainer.SetActive(false);
				goDefenceContainer.SetActive(false);
				checkHero(false);
				goCheckbox.SetActive(false);
				break;

			default:
				goAttackContainer.SetActive(false);
				goDefenceContainer.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Groups the city's sendable troops by type, with heroes merged into super troops. Each group
	/// is sorted by tier and drawn as a type header followed by one card per troop, in typesSort
	/// order. Each card starts from its saved slider value, and its share is added into the totals
	/// at once, so the labels match the restored sliders.
	/// </summary>
	private void FillSlider() {
		Dictionary<int, CityTroop> cityTroops = city.troops();
		Dictionary<int, List<CityTroop>> troopTypes = new Dictionary<int, List<CityTroop>>();

		// The "no troops" notice stays visible unless at least one troop passes the count and
		// mission filter.
		goNoTroops.SetActive(true);
		foreach (CityTroop cityTroop in cityTroops.Values) {
			if (cityTroop.TroopCount <= 0) continue;
			Troop troop = GameStateStatic.troopsDict[cityTroop.TroopId];
			if (!checkAvailableTroop(troop, mission)) continue;
			if (goNoTroops.activeSelf) goNoTroops.SetActive(false);
			int type;
			if (troop.FType == TroopType.FTYPE_SUPERTROOPS || troop.FType == TroopType.FTYPE_HEROES) {
				type = TroopType.FTYPE_SUPERTROOPS;
			} else {
				type = troop.FType;
			}
			if (!troopTypes.ContainsKey(type)) troopTypes[type] = new List<CityTroop>();
			troopTypes[type].Add(cityTroop);
		}

		allTroopsCount = 0;
		checkedTroopsCount = 0;
		checkedTroopsAttackPoints = 0;
		checkedTroopsCapacityPoints = 0;
		checkedTroopsDefenceInfantryPoints = 0;
		checkedTroopsDefenceArtilleryPoints = 0;
		checkedTroopsDefenceMachineryPoints = 0;
		checkedTroopsDefenceAviationPoints = 0;;
		foreach (int type in typesSort) {
			if (troopTypes.ContainsKey(type)) {
				List<CityTroop> troops = troopTypes[type];
				troops.Sort((a, b) => a.TroopId.getTroopTierById().CompareTo(b.TroopId.getTroopTierById()));

				ArmySendTroopTypeCard typeCard = Controls.get<ArmySendTroopTypeCard>(goTable);
				typeCard.troopType = TroopExt.getTroopTypeName(type);
				typeCard.ShowControl();
				cards.Add(typeCard);
				
				foreach (CityTroop cityTroop in troops) {
					Troop troop = GameStateStatic.troopsDict[cityTroop.TroopId];
					allTroopsCount += cityTroop.TroopCount;
					ArmySendTroopCard card = Controls.get<ArmySendTroopCard>(goTable).createCard(this, cityTroop);
					card.sliderValue = sliderValues.ContainsKey(troop.Id) ? sliderValues[troop.Id] : 0;
					card.ShowControl();

					checkedTroopsCount += card.selectTroopCount;
					checkedTroopsAttackPoints += card.attackPoints;
					checkedTroopsCapacityPoints += card.capacityPoints;
					checkedTroopsDefenceInfantryPoints += card.defenceInfantryPoints;
					checkedTroopsDefenceArtilleryPoints += card.defenceArtilleryPoints;
					checkedTroopsDefenceMachineryPoints += card.defenceMachineryPoints;
					checkedTroopsDefenceAviationPoints += card.defenceAviationPoints;

					cards.Add(card);
					scards.Add(card);
				}
			}
		}

		goTable.GetComponent<UITable>().Reposition();
		goScrollView.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Traps are never sent. Against zombie targets or camps, super troops and heroes are not
	/// allowed. Each mission then adds its own rule: attacks exclude scouts, scouting allows only
	/// scouts, defence excludes scouts, super troops and heroes. Any mission not listed gets no
	/// troops at all.
	/// </summary>
	private bool checkAvailableTroop(Troop troop, int mission) {
		if (troop.IsTrap == 1) return false;
		if (_destCity.ZombieLevel > 0 || _destCity.State == ResourcePointState.STATE_CAMP) {
			if (troop.FType == TroopType.FTYPE_SUPERTROOPS || troop.FType == TroopType.FTYPE_HEROES) {
				return false;
			}
		}
		switch (mission) {
			case Missions.MISSION_ATTACK:
            case Missions.MISSION_ZONE_ATTACK:
				if (troop.FType == TroopType.FTYPE_SCOUTS) return false;
				break;
			case Missions.MISSION_REINFORCEMENT:
				if (troop.FType == TroopType.FTYPE_SUPERTROOPS || troop.FType == TroopType.FTYPE_HEROES) return false;
				return true;
			case Missions.MISSION_SCOUTS:
				if (troop.FType != TroopType.FTYPE_SCOUTS) return false;
				break;
			case Missions.MISSION_DEFEND:
				if (troop.FType == TroopType.FTYPE_SCOUTS || troop.FType == TroopType.FTYPE_SUPERTROOPS || troop.FType == TroopType.FTYPE_HEROES) return false;
				break;
			case Missions.MISSION_ESTABLISH_CAMP_MARKER:
            case Missions.MISSION_ESTABLISH_CAMP:
				if(troop.FType == TroopType.FTYPE_SUPERTROOPS || troop.FType == TroopType.FTYPE_HEROES) return false;
				return true;

			default:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Called by a troop card when its count changes. The totals are rebuilt from every card, not
	/// adjusted by the change, so they stay correct however many cards changed before.
	/// </summary>
	public void onTroopsValueChanged(int troopId, int troopCount) {
		checkedTroops[troopId] = troopCount;
		checkedTroopsCount = 0;
		checkedTroopsAttackPoints = 0;
		checkedTroopsCapacityPoints = 0;
		checkedTroopsDefenceInfantryPoints = 0;
		checkedTroopsDefenceArtilleryPoints = 0;
		checkedTroopsDefenceMachineryPoints = 0;
		checkedTroopsDefenceAviationPoints = 0;

		foreach (ArmySendTroopCard card in scards) {
			checkedTroopsAttackPoints += card.attackPoints;
			checkedTroopsCapacityPoints += card.capacityPoints;
			checkedTroopsDefenceInfantryPoints += card.defenceInfantryPoints;
			checkedTroopsDefenceArtilleryPoints += card.defenceArtilleryPoints;
			checkedTroopsDefenceMachineryPoints += card.defenceMachineryPoints;
			checkedTroopsDefenceAviationPoints += card.defenceAviationPoints;
			checkedTroopsCount += card.selectTroopCount;
		}

		lblTime.SetLabelChanged();
		lblCheckedTroopsCount.SetLabelChanged();
		lblCheckedTroopsAttack.SetLabelChanged();
		lblCheckedTroopsCapacity.SetLabelChanged();
		lblButtonCheckLabel.SetLabelChanged();
	}

	/// <summary>
	/// Travel time is computed from the selected troop ids, the hero flag, and the group flag for
	/// attacks. Camp markers use the raw cell id as the destination. It shows "0" until both cities
	/// are known.
	/// </summary>
	private string getTimeText(ManagedLabel managedLabel) {
		int time = 0;

		if (mission == Missions.MISSION_ESTABLISH_CAMP_MARKER) {
			time = ArmyHelper.getTimeToWalk(checkedTroops.Where(x => x.Value > 0).Select(x => x.Key).ToList(), city.CellCoordinates, _destCityId, withHero, false);
			return city.Id > 0 && _destCityId > 0 ? time.ToString() : "0";
		}
		
		if (mission == Missions.MISSION_SCOUTS) {
			time = ArmyHelper.getTimeToWalk(checkedTroops.Where(x => x.Value > 0).Select(x => x.Key).ToList(), city.CellCoordinates, _destCity.CellCoordinates, withHero, false);
			return city.Id > 0 && _destCity.Id > 0 ? time.ToString() : "0";
		}
		
		if (mission == Missions.MISSION_REINFORCEMENT) {
			time = ArmyHelper.getTimeToWalk(checkedTroops.Where(x => x.Value > 0).Select(x => x.Key).ToList(), city.CellCoordinates, _destCity.CellCoordinates, withHero, false);
			// Clan members get a reinforcement speed bonus from their clan level. Example: a time
			// of 201 with Speed 10 gives 201 × 0.9 = 180.9, which rounds up to 181.
			if (GameState.selfClan.Id > 0) {
				float bonus = 1f -  GameStateStatic.clanLevelsDict[GameState.selfClan.Level].Speed / 100f;
				time = (int)Mathf.Ceil(time * bonus);
			}
			return city.Id > 0 && _destCity.Id > 0 ? time.ToString() : "0";
		}

		time = ArmyHelper.getTimeToWalk(checkedTroops.Where(x => x.Value > 0).Select(x => x.Key).ToList(), city.CellCoordinates, _destCity.CellCoordinates, withHero, attackType == ATTACK_TYPE_GROUP);
		// A joining army cannot be shown arriving earlier than the clan attack's maximum army
		// time.
		if (clanAttackId > 0 && time < clanAttackMaxTime) {
			time = clanAttackMaxTime;
		}
		return city.Id > 0 && _destCity.Id > 0 ? time.ToString() : "0";
	}

	private string getTitleText(ManagedLabel managedLabel) {
		string title;
		switch (mission) {
			case Missions.MISSION_ATTACK:
            case Missions.MISSION_ZONE_ATTACK:
				title = Localization.Get("ATTACK");
				break;
			case Missions.MISSION_REINFORCEMENT:
				title = Localization.Get("REINFORCEMENT");
				break;
			case Missions.MISSION_SCOUTS:
				title = Localization.Get("SCOUTS");
				break;
			case Missions.MISSION_ESTABLISH_CAMP_MARKER:
            case Missions.MISSION_ESTABLISH_CAMP:
				title = Localization.Get("FOUND_CAMP");
				break;
			default:
				title = Localization.Get("ATTACK");
				break;
		}
		return title;
	}

	private string getMyCityNameText(ManagedLabel mLabel) {
		DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
		return city.GetName();
	}

	private string getTargetCityNameText(ManagedLabel managedLabel) {
		DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
		if (mission == Missions.MISSION_ESTABLISH_CAMP_MARKER) {
			return Localization.Get("CAMP");
		}
		return _destCity.Id > 0 ? _destCity.GetName() : string.Empty;
	}

	private string getMyCityCoordsText(ManagedLabel mLabel) {
		DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
		return city.GetCoordString();
	}

	/// <summary>
	/// For a camp marker, _destCityId is a grid cell index, so the column is the remainder and the
	/// row is the quotient of a division by GRID_SIDE.
	/// </summary>
	private string getTargetCityCoordsText(ManagedLabel managedLabel) {
		DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);
		if (mission == Missions.MISSION_ESTABLISH_CAMP_MARKER) {
			return string.Format("{0}:{1}", _destCityId % GameConstants.GRID_SIDE, _destCityId / GameConstants.GRID_SIDE);
		}
		return _destCity.Id > 0 ? _destCity.GetCoordString() : string.Empty;
	}

	/// <summary>
	/// Totals are floats summed from the cards and rounded up only for display.
	/// </summary>
	private string getCheckedTroopsAttackText(ManagedLabel managedLabel) {
		return Mathf.CeilToInt(checkedTroopsAttackPoints).ToString();
	}

	private string getCheckedTroopsCapacityText(ManagedLabel managedLabel) {
		return Mathf.CeilToInt(checkedTroopsCapacityPoints).ToString();
	}

	private string getDefenceInfantryCountLabelText(ManagedLabel mLabel) {
		return Mathf.CeilToInt(checkedTroopsDefenceInfantryPoints).ToString();
	}

	private string getDefenceArtilleryCountLabelText(ManagedLabel mLabel) {
		return Mathf.CeilToInt(checkedTroopsDefenceArtilleryPoints).ToString();
	}

	private string getDefenceMachineryCountLabelText(ManagedLabel mLabel) {
		return Mathf.CeilToInt(checkedTroopsDefenceMachineryPoints).ToString();
	}

	private string getDefenceAviationCountLabelText(ManagedLabel mLabel) {
		return Mathf.CeilToInt(checkedTroopsDefenceAviationPoints).ToString();
	}

	private string getCheckedTroopsCountText(ManagedLabel managedLabel) {
		DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityBuilding, 0);
		return checkedTroopsCount + "/" + maxTroops;
	}

	/// <summary>
	/// Shows the marches that belong to this city against the embassy's limit plus the army limit
	/// bonus.
	/// </summary>
	private string getMarchCountText(ManagedLabel managedLabel) {
		DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.Army, 0);
		Building building = GameState.selfCity.getBuildingInCityByType(BuildingType.EMBASSY);
		int attackBonus = (int)Bonus.getBonusAmountByType(UserBonusType.AMRY_INCREASE_LIMIT, true);
		int baseMarchCount = GameState.armysList.Aggregate(0, (acc, x) => acc + (x.HomeCityId == GameState.selfCityId ? 1 : 0));
		return baseMarchCount + "/" + (building.Specific + attackBonus);
	}

	private string getHeroLevelCountText(ManagedLabel managedLabel) {
		return this.getHero().Level.ToString();
	}

	/// <summary>
	/// Works as a toggle. If the selection already equals the troop limit or every available troop,
	/// all cards are cleared and the hero is dropped. Otherwise every card is set to its maximum,
	/// and the hero is added when it is in the city and alive. The totals are zeroed here and then
	/// rebuilt by onTroopsValueChanged.
	/// </summary>
	private bool checkAllButtonClick(GameObject go) {
		if (checkedTroopsCount == maxTroops || checkedTroopsCount == allTroopsCount) {
			checkedTroopsCount = 0;
			checkedTroopsAttackPoints = 0;
			checkedTroopsCapacityPoints = 0;
			checkedTroopsDefenceInfantryPoints = 0;
			checkedTroopsDefenceArtilleryPoints = 0;
			checkedTroopsDefenceMachineryPoints = 0;
			checkedTroopsDefenceAviationPoints = 0;
			checkHero(false);
			foreach (ArmySendTroopCard card in scards) {
				card.SetZeroTroopsCount();
			}
		} else {
			checkedTroopsCount = 0;
			checkedTroopsAttackPoints = 0;
			checkedTroopsCapacityPoints = 0;
			checkedTroopsDefenceInfantryPoints = 0;
			checkedTroopsDefenceArtilleryPoints = 0;
			checkedTroopsDefenceMachineryPoints = 0;
			checkedTroopsDefenceAviationPoints = 0;
			if (city.HeroInCity > 0 && !getHero().isKilledAndResurrection()) checkHero(true);
			foreach (ArmySendTroopCard card in scards) {
				card.SetMaxTroopsCount();
			}
		}
		lblButtonCheckLabel.SetLabelChanged();
		return true;
	}

	private string getButtonCheckLabelText(ManagedLabel managedLabel) {
		return checkedTroopsCount == maxTroops || checkedTroopsCount == allTroopsCount ? Localization.Get("UNSELECT_ALL") :  Localization.Get("SELECT_ALL");
	}

	/// <summary>
	/// With the normal types (Count 2): attackType 1 enables only the right arrow and hides the
	/// counter; attackType 2 enables only the left arrow and shows the counter. Camp targets never
	/// show the counter.
	/// </summary>
	private void LockUnlockArrows() {
		if (attackTypes.Count <= 0) return;

		if(_destCity.State == ResourcePointState.STATE_CAMP){
			goCounterBg.SetActive(false);
			return;
		}

		goArrowMissionRight.GetComponent<UIButton>().enabled = attackType < attackTypes.Count;
		goArrowMissionLeft.GetComponent<UIButton>().enabled = attackType > 1;

		switch (attackType) {
			case ATTACK_TYPE_SINGLE:
				goCounterBg.SetActive(false);
				break;
			case ATTACK_TYPE_GROUP:
				goCounterBg.SetActive(true);
				break;
		}
		SetControlChanged();
	}

	/// <summary>
	/// Changing the attack type is refused while joining an existing group attack, because that
	/// type is fixed to group.
	/// </summary>
	private bool arrowMissionLeftClick(GameObject go) {
		if (clanAttackId > 0) return false;
		if (attackType > 1) {
			attackType--;
			lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
		}
		LockUnlockArrows();

		return true;
	}

	private bool arrowMissionRightClick(GameObject go) {
		if (clanAttackId > 0) return false;
		if (attackType < attackTypes.Count) {
			attackType++;
			lblAttackTypeLabel.setResourcesLocalizedKey(attackTypes[attackType]);
		}
		LockUnlockArrows();

		return true;
	}

	private bool minusButtonClick(GameObject gameObject) {
		if (groupAttackTime > GROUP_ATTACK_TIME_MIN) {
			groupAttackTime -= GROUP_ATTACK_TIME_STEP;
			lblAllyTime.SetLabelChanged();
		}
		return true;
	}

	private bool plusButtonClick(GameObject gameObject) {
		if (groupAttackTime < GROUP_ATTACK_TIME_MAX) {
			groupAttackTime += GROUP_ATTACK_TIME_STEP;
			lblAllyTime.SetLabelChanged();
		}
		return true;
	}

	private string getAllyTimeText(ManagedLabel managedLabel) {
		return groupAttackTime.ToString();
	}

	/// <summary>
	/// Opens the info window that matches the target's state; zombie targets and targets that are
	/// not loaded have no info window.
	/// </summary>
	private bool infoButtonClick(GameObject gameObject) {
		if (_destCity.Id <= 0 || _destCity.ZombieLevel > 0) return false;
		switch (_destCity.State) {
			case ResourcePointState.STATE_RESOURCE:
				Controls.get<ResourceFieldControl>().SetField(_destCity.Id).ShowControl();
				break;
			case ResourcePointState.STATE_ZOMBIE:
				Controls.get<MonsterFieldControl>().SetField(_destCity.Id).ShowControl();
				break;
			case ResourcePointState.STATE_CAMP:
				Controls.get<CampControl>().SetCamp(_destCity.Id).ShowControl();
				break;
			default:
				if (_destCity.UserId == GameState.selfUserId) {
					Controls.get<CityProfile>().SetCity(_destCity.Id).ShowControl();
				} else {
					Controls.get<CityProfileEnemy>().SetCity(_destCity.Id).ShowControl();
				}
				break;
		}
		return true;
	}

	private bool arrowLeftClick(GameObject gameObject) {
		if (currentBonusPage > 0) {
			currentBonusPage--;
			SetBonusCardsPage();
		}
		return true;
	}

	private bool arrowRightClick(GameObject gameObject) {
		if (currentBonusPage < bonusPageCount - 1) {
			currentBonusPage++;
			SetBonusCardsPage();
		}
		return true;
	}

	private bool buffButtonClick(GameObject gameObject) {
		Controls.get<TreasureLightControl>().SetCategory(PremiumItemCategory.ATTACK).ShowControl();
		return true;
	}
	
	/// <summary>
	/// Checks run in order: at least one troop must be selected; the city needs an embassy; the
	/// marches from this city must be below the embassy limit plus the bonus. Example: a limit of 3
	/// with a bonus of 1 and 4 marches blocks the send. The player is offered a fixed premium item
	/// when no limit bonus is active, and is told the maximum is reached otherwise.
	/// </summary>
	private bool sendButtonClick(GameObject gameObject) {
		if (checkedTroopsCount <= 0) {
			Controls.get<AssistantSmallControl>().Set(AssistantSmallControl.TYPE_INFORMATIVE, Localization.Get("NEED_SELECT_ARMY"), Localization.Get("OK"), null).ShowControl();
			return false;
		}

		Building embassy = GameState.selfCity.getBuildingInCityByType(BuildingType.EMBASSY);
		if (embassy.Id > 0) {

			int baseMarchCount = GameState.armysList.Aggregate(0, (acc, x) => acc + (x.HomeCityId == city.Id ? 1 : 0));
			int attackBonus = (int)Bonus.getBonusAmountByType(UserBonusType.AMRY_INCREASE_LIMIT, withHero);
			if (embassy.Specific + attackBonus <= baseMarchCount) {
				if (!GameState.activeUserBonuses.ContainsKey(UserBonusType.AMRY_INCREASE_LIMIT)) {
					Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemById(1310), Localization.Get("FOR_SEND_MORE_ARMY_YOU_NEED"), string.Empty, 0).ShowControl();
					return false;
				}
				Controls.get<AssistantSmallControl>().Set(AssistantSmallControl.TYPE_INFORMATIVE, Localization.Get("MAX_ARMIES_COUNT"), Localization.Get("OK"), null).ShowControl();
				return false;
			}
		} else {
			Controls.get<AssistantSmallControl>().Set(AssistantSmallControl.TYPE_INFORMATIVE, Localization.Get("RALLY_POINT_EXCEPTION"), Localization.Get("OK"), null).ShowControl();
			return false;
		}

		// The army JSON maps the city id to an object of troop id and count, plus a "heroes"
		// object mapping the city id to the hero id when the hero goes along.
		JSONObject armyJson = new JSONObject();
		JSONObject cityCards = new JSONObject();

		int count = 0;
		foreach (ArmySendTroopCard card in scards) {
			if (card.selectTroopCount > 0) {
				count += card.selectTroopCount;
				cityCards.putInt(card.troop.Id.ToString(), card.selectTroopCount);
			}
		}

		armyJson.putObject(CityId.ToString(), cityCards);

		if (withHero) {
			JSONObject heroCard = new JSONObject();
			heroCard.putInt(CityId.ToString(), GameState.selfHeroId);
			armyJson.putObject("heroes", heroCard);
		}

		// Logs an error and sends nothing if no card has a count above zero, even though
		// checkedTroopsCount passed the earlier check.
		if (count <= 0) {
			Debug.LogError("ЕСЛИ ВЫ ВИДИТЕ ЭТО СООБЩЕНИЕ НЕ ВЫРУБАЙТЕ ЮНИТИ И НАПИШИТЕ ОЛЕГУ!"); 
			return false;
		}

		// For another player's camp (unless scouting), the camp modes become missions: the first
		// mode sends a plain attack and the second sends an establish-camp mission.
		if (_destCity.State == ResourcePointState.STATE_CAMP && _destCity.UserId != UserId && mission != Missions.MISSION_SCOUTS) {
			if (attackType == ATTACK_TYPE_SINGLE) {
				Action_WRAPPER_ARMY_SEND.create(CityId, _destCityId, Missions.MISSION_ATTACK, armyJson);
			}else if(attackType == ATTACK_TYPE_GROUP){
				Action_WRAPPER_ARMY_SEND.create(CityId, _destCityId, Missions.MISSION_ESTABLISH_CAMP, armyJson);
			}
		}else{
			switch (mission) {
				case Missions.MISSION_ATTACK:
            	case Missions.MISSION_ZONE_ATTACK:
					if (clanAttackId > 0) {
						Action_WRAPPER_ARMY_JOIN_CLAN_ATTACK.create(CityId, clanAttackId, armyJson);
					} else {
						// For a target whose state equals 1, the attack is sent as a zone attack.
						// A group attack creates a clan attack that carries the chosen wait time;
						// a single attack is sent directly.
						if (_destCity.State == 1) {
							mission = Missions.MISSION_ZONE_ATTACK;
						}
						if (attackType == ATTACK_TYPE_GROUP) {
							armyJson.putInt("wait_time", groupAttackTime);
							Action_WRAPPER_ARMY_CREATE_CLAN_ATTACK.create(CityId, _destCityId, mission, armyJson);
						} else {
							Action_WRAPPER_ARMY_SEND.create(CityId, _destCityId, mission, armyJson);
						}
					}
					break;
				case Missions.MISSION_REINFORCEMENT:
				case Missions.MISSION_SCOUTS:
				case Missions.MISSION_DEFEND:
				case Missions.MISSION_ESTABLISH_CAMP_MARKER:
				case Missions.MISSION_ESTABLISH_CAMP:
					Action_WRAPPER_ARMY_SEND.create(CityId, _destCityId, mission, armyJson);
					break;
			}
		}
		// Hides the window after the action is created; nothing here waits for the server's reply.
		HideControl();
		return true;
	}
	
	private bool checkboxClick(GameObject gameObject) {
		checkHero(!withHero);
		return true;
	}

	/// <summary>
	/// Turning the hero on is ignored for scouting. Any change recomputes the troop limit, because
	/// it depends on the hero. It also makes every card re-apply its slider, so counts over the new
	/// limit are updated and reported back through onTroopsValueChanged.
	/// </summary>
	private void checkHero(bool h) {
		if (h && mission == Missions.MISSION_SCOUTS) return;
		withHero = h;
		goCheckboxArrow.SetActive(withHero);
		maxTroops = city.MaxTroopsInArmy(withHero);
		lblTime.SetLabelChanged();
		lblCheckedTroopsCount.SetLabelChanged();
		foreach (ArmySendTroopCard card in scards) {
			card.OnSliderValueChange();
		}
	}
}
}
