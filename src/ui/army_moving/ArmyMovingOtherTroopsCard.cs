/*
 * Fills one slider card for a moving army or trade carriage that belongs to someone else, hiding
 * details according to the viewer's own intelligence level. SetArmy or SetCarriage must be called
 * first to store the subject and start its timers. ShowControl then subscribes to data sources,
 * sets the help controls and calls UpdateControl. UpdateControl resolves the home (attacker) and
 * destination (defender) city, user and clan through cached lookups, requesting whatever is
 * missing and stopping early until it arrives. The label getters read the fields UpdateControl
 * filled and return "???" for masked details or null while data is absent, and the click handlers
 * open details, profiles or the map.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.map;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.army_moving
{
  /// <summary>
  /// Only one of _army and _carriage is meaningful at a time: each setter overwrites the other with
  /// its default, and later methods test _army.Id first, then _carriage.Id.
  /// </summary>
  public class ArmyMovingOtherTroopsCard : Control
  {
    [SerializeField]
    private UISprite spriteBG;
    [SerializeField]
    private UISprite spriteProgressArrow;
    [SerializeField]
    private UISprite spriteAttackerUserImage;
    [SerializeField]
    private UISprite spriteAttackerUserVipImage;
    [SerializeField]
    private UISprite spriteDefenderUserImage;
    [SerializeField]
    private UISprite spriteDefenderUserVipImage;
    [SerializeField]
    private UISprite spriteMissionTypeImage;
    [SerializeField]
    private GameObject goProgressBar;
    [SerializeField]
    private GameObject goAttackerUserBorderVipImage;
    [SerializeField]
    private GameObject goAttackerAllianceImage;
    [SerializeField]
    private GameObject goAttackerAllianceLabel;
    [SerializeField]
    private GameObject goDefenderUserBorderVipImage;
    [SerializeField]
    private GameObject goDefenderAllianceImage;
    [SerializeField]
    private GameObject goDefenderAllianceLabel;
    [SerializeField]
    private GameObject goTimeLabel;
    [SerializeField]
    private GameObject goHelpButton;
    [SerializeField]
    private GameObject goHelpSentLabel;
    [SerializeField]
    private GameObject goBlueBG;
    [SerializeField]
    private GameObject goRedBG;
    /// <summary>
    /// Digit objects indexed by VIP level minus one; the VIP setters activate the single entry for
    /// the current level.
    /// </summary>
    public List<GameObject> AttackerVipNums = new List<GameObject>();
    public List<GameObject> DefenderVipNums = new List<GameObject>();
    /// <summary>
    /// The attacker side is the home city of the army or carriage and the defender side is its
    /// destination; these start as defaults and are replaced by UpdateControl.
    /// </summary>
    private User attackerUser = Defaults.User;
    private User defenderUser = Defaults.User;
    private City attackerCity = Defaults.City;
    private City defenderCity = Defaults.City;
    private Clan attackerClan = Defaults.Clan;
    private Clan defenderClan = Defaults.Clan;
    private Army _army;
    private TradeCarriage _carriage;
    /// <summary>
    /// Text for the mission label, kept as "???" until SetArmy decodes a type the viewer may see.
    /// </summary>
    private string _armyMissionType;
    /// <summary>
    /// Time label text used when the countdown is not running: empty, "???" when timing is masked,
    /// or the localized CITY_ARMY text for an army with no movement times.
    /// </summary>
    private string _armyStatus;
    /// <summary>
    /// True when the card is already shown inside a details view; clicks then act directly instead
    /// of opening details again.
    /// </summary>
    private bool _details;
    /// <summary>
    /// The viewer's own city intelligence level, read in each setter. Thresholds used below: above
    /// 2 shows the attacker name, above 4 the attacker city and coordinates, above 6 the timer,
    /// above 8 the mission type, and 11 or more the attacker alliance and enemy profile. A defence
    /// mission reveals all of them.
    /// </summary>
    private int intelligenceLevel;

    public override ControlType getType()
    {
      return ControlType.SliderCard;
    }

    public ArmyMovingOtherTroopsCard SetArmy(Army army, bool details = false)
    {
      this._carriage = Defaults.TradeCarriage;
      this.intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
      this._armyStatus = string.Empty;
      // Mission text and icon are reset to masked before the type is checked, so a viewer below
      // the threshold keeps "???" and an empty icon.
      this._armyMissionType = "???";
      KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, string.Empty);
      // Defence missions get a blue arrow and background; every other type gets red.
      if (army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
      {
        this.spriteProgressArrow.color = KHAWUIHelper.SetColor(112f, 115f, 172f, 255f);
        this.goBlueBG.SetActive(true);
        this.goRedBG.SetActive(false);
      }
      else
      {
        this.spriteProgressArrow.color = KHAWUIHelper.SetColor(252f, 3f, 35f, 204f);
        this.goBlueBG.SetActive(false);
        this.goRedBG.SetActive(true);
      }
      this._army = army;
      this._details = details;
      // Timing is shown only for an army that is actually moving, meaning both timestamps are
      // positive.
      if (this._army.MoveStart > 0 && this._army.MoveFinish > 0)
      {
        if (this.intelligenceLevel > 6 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        {
          this.goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.Ignored;
          // Worked example: MoveStart 1000, MoveFinish 1600 and server time 1250.7 give full 600,
          // passed 250 (the cast truncates the fraction) and a countdown of 350.
          float full_time = this._army.MoveFinish - this._army.MoveStart;
          float passed_time = (int) (GameState.currentServerTime - this._army.MoveStart);
          this.goTimeLabel.GetComponent<KHAWUICountDown>().time = full_time - passed_time;
          this.goProgressBar.GetComponent<KHAWUIProgress>().full = full_time;
          this.goProgressBar.GetComponent<KHAWUIProgress>().passed = passed_time;
          this.goTimeLabel.GetComponent<KHAWUICountDown>().start();
          this.goProgressBar.GetComponent<KHAWUIProgress>().start();
        }
        else
        {
          // When timing is masked, the countdown stops and the label switches to code-managed
          // text, so getTimeLabelText supplies "???" instead.
          this.goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.CodeManaged;
          this.goTimeLabel.GetComponent<KHAWUICountDown>().stop();
          this.goProgressBar.GetComponent<KHAWUIProgress>().stop();
          this._armyStatus = "???";
        }
      }
      else
      {
        // An army with no movement times is shown as stationed: the timers stop and the label
        // shows CITY_ARMY.
        this.goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.CodeManaged;
        this.goTimeLabel.GetComponent<KHAWUICountDown>().stop();
        this.goProgressBar.GetComponent<KHAWUIProgress>().stop();
        this._armyStatus = Localization.Get("CITY_ARMY");
      }
      if (this.intelligenceLevel > 8 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
      {
        // A positive MissionType is decoded directly. Otherwise SendMissionType is checked for
        // defence, and any other value only logs a warning and leaves the masked text.
        if (this._army.MissionType > 0)
        {
          switch (this._army.MissionType)
          {
            // Types 1 and 11 both show as attack; type 6 (capture) reuses the attack icon.
            case 1:
            case 11:
              this._armyMissionType = Localization.Get("ATTACK");
              KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_attack_mob");
              break;
            case 3:
              this._armyMissionType = Localization.Get("DEFENCE");
              KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_reinforcement_mob");
              break;
            case 6:
              this._armyMissionType = Localization.Get("CAPTURE");
              KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_attack_mob");
              break;
            case 5:
              this._armyMissionType = Localization.Get("SCOUTS");
              KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_reconnaissance_mob");
              break;
            default:
              Debug.LogWarning("Mission type " + this._army.MissionType + " is not processed");
              break;
          }
        }
        else if (this._army.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        {
          this._armyMissionType = Localization.Get("DEFENCE");
          KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_defend_mob");
        }
        else
          Debug.LogWarning("Mission type " + this._army.SendMissionType + " is not processed");
      }
      return this;
    }

    public ArmyMovingOtherTroopsCard SetCarriage(TradeCarriage carriage, bool details = false)
    {
      // Clearing _army makes later checks on _army.Id fall through to the carriage branches.
      this._army = Defaults.Army;
      this.intelligenceLevel = GameState.selfCity.GetIntelligenceLevel();
      this._armyStatus = string.Empty;
      this._carriage = carriage;
      this._details = details;
      // Unlike an army, carriage timing is never masked by intelligence level; the same full and
      // passed arithmetic as in SetArmy applies.
      if (this._carriage.MoveStart > 0 && this._carriage.MoveFinish > 0)
      {
        this.goTimeLabel.GetComponent<ManagedLabel>().managedType = ManagedType.Ignored;
        float full_time = this._carriage.MoveFinish - this._carriage.MoveStart;
        float passed_time = (int) (GameState.currentServerTime - this._carriage.MoveStart);
        this.goTimeLabel.GetComponent<KHAWUICountDown>().time = full_time - passed_time;
        this.goProgressBar.GetComponent<KHAWUIProgress>().full = full_time;
        this.goProgressBar.GetComponent<KHAWUIProgress>().passed = passed_time;
        this.goTimeLabel.GetComponent<KHAWUICountDown>().start();
        this.goProgressBar.GetComponent<KHAWUIProgress>().start();
      }
      // Carriages always show the resource-sending mission, whatever the intelligence level.
      this._armyMissionType = Localization.Get("SENDING_RESOURCES");
      KHAWUIHelper.setControlImage(this.spriteMissionTypeImage, "icon_table_marker_movement_mob");
      return this;
    }

    public override void ShowControl()
    {
      // The User and City subscriptions use id 0, while the army or carriage subscription is keyed
      // to its own id; all of them name UpdateControl as the method to run.
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, nameof (UpdateControl));
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, nameof (UpdateControl));
      if (this._army.Id > 0)
      {
        DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, this._army.Id, nameof (UpdateControl));
        // The destination city lookup feeds the help-button check below, which excludes camp and
        // field destinations.
        City cityById = this.getCityById(this._army.DestCityId);
        List<int> ownCityIds = GameState.citysList.Where<City>(x => x.UserId == GameState.selfUserId).Select<City, int>(x => x.Id).ToList<int>();
        // Help can be requested only by a clan member who has a city, for a non-defence army
        // heading to one of the viewer's own cities, when help has not yet been asked
        // (NeedClanHelp is 0) and the destination is not a camp or field.
        this.goHelpButton.SetActive(GameState.selfClanId > 0 && GameState.selfCityId > 0 && ownCityIds.Contains(this._army.DestCityId) && this._army.NeedClanHelp == 0 && this._army.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE && cityById.State != CommonConstants.CityStateTypes.CITY_STATE_CAMP && cityById.State != CommonConstants.CityStateTypes.CITY_STATE_FIELD);
        // The sent label appears instead once NeedClanHelp is positive, under the same clan, city
        // and non-defence conditions.
        this.goHelpSentLabel.SetActive(GameState.selfClanId > 0 && GameState.selfCityId > 0 && this._army.NeedClanHelp > 0 && this._army.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE);
        // attackerCity holds the value from the previous UpdateControl pass, because UpdateControl
        // is only called at the end of this method. This prefetch of the attacker user and VIP
        // info therefore applies only to a card that was updated before.
        if (this.attackerCity.Id > 0 && this.attackerCity.UserId > 0)
        {
          communication.MyConn.GetData(DALBELIXDataSources.User, new int[1]{ this.attackerCity.UserId });
          communication.MyConn.GetUserVipInfoByUserId(this.attackerCity.UserId);
        }
      }
      else if (this._carriage.Id > 0)
      {
        DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeCarriage, this._carriage.Id, nameof (UpdateControl));
        // Carriages never offer clan help.
        this.goHelpButton.SetActive(false);
        this.goHelpSentLabel.SetActive(false);
      }
      // The base ShowControl runs after the subscriptions are registered and before the first
      // UpdateControl pass.
      base.ShowControl();
      this.UpdateControl();
    }

    public override void UpdateControl()
    {
      base.UpdateControl();
      // Both ids stay 0 when neither an army nor a carriage is set, and home id 0 is still passed
      // to the lookup below.
      int homeCityId = 0;
      int destCityId = 0;
      if (this._army.Id > 0)
      {
        homeCityId = this._army.HomeCityId;
        destCityId = this._army.DestCityId;
      }
      else if (this._carriage.Id > 0)
      {
        homeCityId = this._carriage.HomeCityId;
        destCityId = this._carriage.DestCityId;
      }
      // Resolution is a chain: home city, then its user, then that user's clan, then the
      // destination city, user and clan. Each missing link is requested from the connection and
      // the method returns, so the card relies on being called again to continue. Only a complete
      // pass reaches SetControlChanged.
      this.attackerCity = this.getCityById(homeCityId);
      if (this.attackerCity.Id < 1)
      {
        communication.MyConn.GetData(DALBELIXDataSources.City, new int[1]{ homeCityId });
      }
      else
      {
        // A home city with no positive UserId is drawn as a rebel, with no VIP border or alliance
        // image.
        if (this.attackerCity.UserId > 0)
        {
          this.attackerUser = this.getUserById(this.attackerCity.UserId);
          if (this.attackerUser.Id < 1)
          {
            // User data and VIP info are requested together because SetAttackerVip needs both.
            communication.MyConn.GetData(DALBELIXDataSources.User, new int[1]{ this.attackerCity.UserId });
            communication.MyConn.GetUserVipInfoByUserId(this.attackerCity.UserId);
            return;
          }
          KHAWUIHelper.setControlImage(this.spriteAttackerUserImage, this.attackerUser.getUserAvatarName());
          if (this.attackerUser.ClanId > 0)
          {
            this.attackerClan = this.getClanById(this.attackerUser.ClanId);
            if (this.attackerClan.Id < 1)
            {
              communication.MyConn.GetData(DALBELIXDataSources.Clan, new int[1]{ this.attackerUser.ClanId });
              return;
            }
            this.goAttackerAllianceImage.SetActive(true);
          }
          else
          {
            this.attackerClan = Defaults.Clan;
            this.goAttackerAllianceImage.SetActive(false);
          }
          this.SetAttackerVip();
          // This runs after the alliance image was switched on, so a viewer below level 11 never
          // sees it for a non-defence army.
          if (this.intelligenceLevel < 11 && this._army.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE)
            this.goAttackerAllianceImage.SetActive(false);
        }
        else
        {
          KHAWUIHelper.setControlImage(this.spriteAttackerUserImage, "rebel_1");
          this.attackerUser = Defaults.User;
          this.goAttackerUserBorderVipImage.SetActive(false);
          this.goAttackerAllianceImage.SetActive(false);
        }
        // With no destination, the defender side stays at defaults and all defender requests are
        // skipped.
        if (destCityId > 0)
        {
          this.defenderCity = this.getCityById(destCityId);
          if (this.defenderCity.Id < 1)
          {
            communication.MyConn.GetData(DALBELIXDataSources.City, new int[1]{ destCityId });
            return;
          }
          if (this.defenderCity.UserId > 0)
          {
            this.defenderUser = this.getUserById(this.defenderCity.UserId);
            if (this.defenderUser.Id < 1)
            {
              communication.MyConn.GetData(DALBELIXDataSources.User, new int[1]{ this.defenderCity.UserId });
              communication.MyConn.GetUserVipInfoByUserId(this.defenderCity.UserId);
              return;
            }
            KHAWUIHelper.setControlImage(this.spriteDefenderUserImage, this.defenderUser.getUserAvatarName());
            if (this.defenderUser.ClanId > 0)
            {
              this.defenderClan = this.getClanById(this.defenderUser.ClanId);
              if (this.defenderClan.Id < 1)
              {
                communication.MyConn.GetData(DALBELIXDataSources.Clan, new int[1]{ this.defenderUser.ClanId });
                return;
              }
              this.goDefenderAllianceImage.SetActive(true);
            }
            else
            {
              this.defenderClan = Defaults.Clan;
              this.goDefenderAllianceImage.SetActive(false);
            }
            this.SetDefenderVip();
          }
          else
          {
            KHAWUIHelper.setControlImage(this.spriteDefenderUserImage, "rebel_1");
            this.defenderUser = Defaults.User;
            this.goDefenderUserBorderVipImage.SetActive(false);
            this.goDefenderAllianceImage.SetActive(false);
          }
          // Field destinations hide the defender VIP border and alliance image even when an owner
          // was resolved; the labels then show the field owner instead.
          if (this.defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_FIELD)
          {
            this.goDefenderUserBorderVipImage.SetActive(false);
            this.goDefenderAllianceImage.SetActive(false);
          }
        }
        else
        {
          this.defenderCity = Defaults.City;
          this.defenderUser = Defaults.User;
        }
        this.SetControlChanged();
      }
    }

    /// <summary>
    /// Shows the VIP border only when the VIP is active for the stored expiry date and has a
    /// positive id and level. FType 1 uses the VIP icon, 2 uses the prestige icon, and any other
    /// type leaves the previous image. Every digit object is hidden first, then the one at Level -
    /// 1 is shown: level 3 activates index 2, and with only two objects the count check returns
    /// with no digit shown.
    /// </summary>
    private void SetAttackerVip()
    {
      Vip currentVip = this.attackerUser.getCurrentVip();
      if (currentVip.isVipActive(this.attackerUser.getVipInfo().ExpireDate) && currentVip.Id > 0 && currentVip.Level > 0)
      {
        this.goAttackerUserBorderVipImage.SetActive(true);
        if (currentVip.FType == 1)
          KHAWUIHelper.setControlImage(this.spriteAttackerUserVipImage, "gui_icon_vip_mob");
        else if (currentVip.FType == 2)
          KHAWUIHelper.setControlImage(this.spriteAttackerUserVipImage, "gui_icon_prestige_mob");
        foreach (GameObject attackerVipNum in this.AttackerVipNums)
          attackerVipNum.SetActive(false);
        if (this.AttackerVipNums.Count < currentVip.Level)
          return;
        this.AttackerVipNums[currentVip.Level - 1].SetActive(true);
      }
      else
        this.goAttackerUserBorderVipImage.SetActive(false);
    }

    /// <summary>
    /// Same steps as SetAttackerVip, applied to the defender user and DefenderVipNums.
    /// </summary>
    private void SetDefenderVip()
    {
      Vip currentVip = this.defenderUser.getCurrentVip();
      if (currentVip.isVipActive(this.defenderUser.getVipInfo().ExpireDate) && currentVip.Id > 0 && currentVip.Level > 0)
      {
        this.goDefenderUserBorderVipImage.SetActive(true);
        if (currentVip.FType == 1)
          KHAWUIHelper.setControlImage(this.spriteDefenderUserVipImage, "gui_icon_vip_mob");
        else if (currentVip.FType == 2)
          KHAWUIHelper.setControlImage(this.spriteDefenderUserVipImage, "gui_icon_prestige_mob");
        foreach (GameObject defenderVipNum in this.DefenderVipNums)
          defenderVipNum.SetActive(false);
        if (this.DefenderVipNums.Count < currentVip.Level)
          return;
        this.DefenderVipNums[currentVip.Level - 1].SetActive(true);
      }
      else
        this.goDefenderUserBorderVipImage.SetActive(false);
    }

    /// <summary>
    /// Uses the same rule as SetArmy (level above 8 or a defence mission), so the label shows "???"
    /// even if the stored text was decoded.
    /// </summary>
    private string getMissionTypeLabelText(ManagedLabel mLabel)
    {
      if (this.intelligenceLevel > 8 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        return this._armyMissionType;
      return "???";
    }

    /// <summary>
    /// Returns the status text set in SetArmy or SetCarriage; it only matters while the label is
    /// code-managed.
    /// </summary>
    private string getTimeLabelText(ManagedLabel mLabel)
    {
      return this._armyStatus;
    }

    /// <summary>
    /// Each getter subscribes its label to the data it reads before checking anything. A negative
    /// UserId is looked up in darkLegionLeadersDict instead of the user cache, and null is returned
    /// while the user is unresolved.
    /// </summary>
    private string getAttackerPlayerLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
      if (this.intelligenceLevel > 2 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
      {
        if (this.attackerCity.UserId < 0)
          return GameStateStatic.darkLegionLeadersDict[this.attackerCity.UserId].GetName();
        if (this.attackerUser.Id < 1)
          return null;
        return DALBELIXHelper.translitString(this.attackerUser.Login);
      }
      return "???";
    }

    /// <summary>
    /// Returns null while the city is unresolved; the name is masked below level 5 unless the
    /// mission is defence.
    /// </summary>
    private string getAttackerCityLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      if (this.attackerCity.Id < 1)
        return null;
      if (this.intelligenceLevel > 4 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        return DALBELIXHelper.translitString(this.attackerCity.Name);
      return "???";
    }

    /// <summary>
    /// Same masking rule as the city name, with the coordinates wrapped in parentheses.
    /// </summary>
    private string getAttackerCityCoordLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      if (this.attackerCity.Id < 1)
        return null;
      if (this.intelligenceLevel > 4 || this._army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
        return string.Format("({0})", this.attackerCity.GetCoordString());
      return "???";
    }

    /// <summary>
    /// Masking is checked before resolution here, so a low-level viewer gets "???" even while the
    /// clan is still loading.
    /// </summary>
    private string getAttackerAllianceLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
      if (this.intelligenceLevel < 11 && this._army.MissionType != ArmyHelper.MISSION_TYPE_DEFENCE)
        return "???";
      if (this.attackerClan.Id < 1)
        return null;
      return this.attackerClan.Name;
    }

    /// <summary>
    /// For a field, the city name stands in for the player. Otherwise the label also subscribes to
    /// User and shows the transliterated login.
    /// </summary>
    private string getDefenderPlayerLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      if (this.defenderCity.Id < 1)
        return null;
      if (this.defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_FIELD)
        return DALBELIXHelper.translitString(this.defenderCity.Name);
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.User, 0);
      if (this.defenderUser.Id < 1)
        return null;
      return DALBELIXHelper.translitString(this.defenderUser.Login);
    }

    /// <summary>
    /// Field destinations show the localized FIELD text instead of a city name.
    /// </summary>
    private string getDefenderCityLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      if (this.defenderCity.Id < 1)
        return null;
      if (this.defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_FIELD)
        return Localization.Get("FIELD");
      return DALBELIXHelper.translitString(this.defenderCity.Name);
    }

    /// <summary>
    /// Defender coordinates are never masked by intelligence level.
    /// </summary>
    private string getDefenderCityCoordLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      if (this.defenderCity.Id < 1)
        return null;
      return string.Format("({0})", this.defenderCity.GetCoordString());
    }

    /// <summary>
    /// For a field, shows "login (clan)" and returns null while the user, or that user's clan if it
    /// has one, is unresolved. A clanless user gets the default clan's name in the parentheses.
    /// </summary>
    private string getDefenderAllianceLabelText(ManagedLabel mLabel)
    {
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);
      DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.Clan, 0);
      if (this.defenderCity.Id < 1)
        return null;
      if (this.defenderCity.State == CommonConstants.CityStateTypes.CITY_STATE_FIELD)
      {
        if (this.defenderUser.Id < 1)
          return null;
        string login = this.defenderUser.Login;
        if (this.defenderUser.ClanId > 0 && this.defenderClan.Id < 1)
          return null;
        return string.Format("{0} ({1})", login, this.defenderClan.Name);
      }
      if (this.defenderClan.Id < 1)
        return null;
      return this.defenderClan.Name;
    }

    /// <summary>
    /// Opens the details control for whichever subject is set, checking the army first.
    /// </summary>
    private void OpenDetails()
    {
      if (this._army.Id > 0)
        Controls.get<ArmyMovingDetailsControl>((GameObject) null).SetParentControl(this).SetArmy(this._army, false).ShowControl();
      else if (this._carriage.Id > 0)
        Controls.get<ArmyMovingDetailsControl>((GameObject) null).SetParentControl(this).SetCarriage(this._carriage).ShowControl();
    }

    /// <summary>
    /// A card already inside details ignores background clicks and returns false; otherwise it
    /// opens details and returns true.
    /// </summary>
    private bool bGClick(GameObject go)
    {
      if (this._details)
        return false;
      this.OpenDetails();
      return true;
    }

    /// <summary>
    /// Sends request 124 with the army id and the viewer's clan id, then swaps the button for the
    /// sent label right away without waiting for a reply.
    /// </summary>
    private bool helpButtonClick(GameObject go)
    {
      if (this._army.Id > 0 && GameState.selfClanId > 0)
      {
        communication.WrapperHelper.wrapperRequest(124, this._army.Id.ToString(), GameState.selfClanId.ToString());
        this.goHelpButton.SetActive(false);
        this.goHelpSentLabel.SetActive(true);
      }
      return true;
    }

    /// <summary>
    /// Outside details, the click only opens details. Inside details, the viewer's own id opens
    /// their own profile; another user opens the enemy profile at level 11 or more, or an assistant
    /// hint below that. A city with no resolved user centres the global map on it, zooms in, opens
    /// the lens and hides stacked controls.
    /// </summary>
    private bool attackerUserImageClick(GameObject go)
    {
      if (!this._details)
      {
        this.OpenDetails();
        return false;
      }
      if (GameState.selfUserId == this.attackerUser.Id)
        Controls.get<UserProfileControl>((GameObject) null).SetParentControl(this).ShowControl();
      else if (this.attackerUser.Id > 0)
      {
        if (this.intelligenceLevel >= 11)
          Controls.get<UserProfileEnemyControl>((GameObject) null).SetParentControl(this).SetUser(this.attackerUser.Id).ShowControl();
        else
          Controls.get<AssistantSmallControl>((GameObject) null).Set(AssistantType.Pvp, Localization.Get("SCOUTING_UPGRADE_FOR_MORE2"), Localization.Get("OK"), null).ShowControl();
      }
      else if (this.attackerCity.Id > 0)
      {
        Vector2 cellCoord = this.attackerCity.getVectorCoordinates();
        // cellCoord is captured by the nested lambdas passed as callbacks to the map show and zoom
        // calls.
        GameController.ShowGlobalMapOnTile(cellCoord, () => GlobalMapController.getInstance().ZoomMapIn(() => Controls.get<LensControl>((GameObject) null).SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl()));
        ControlManager.HideAllVisibleStackControls();
      }
      return true;
    }

    /// <summary>
    /// Defender clicks have no intelligence check, and an unresolved defender does nothing.
    /// </summary>
    private bool defenderUserImageClick(GameObject go)
    {
      if (!this._details)
      {
        this.OpenDetails();
        return false;
      }
      if (GameState.selfUserId == this.defenderUser.Id)
        Controls.get<UserProfileControl>((GameObject) null).SetParentControl(this).ShowControl();
      else if (this.defenderUser.Id > 0)
        Controls.get<UserProfileEnemyControl>((GameObject) null).SetParentControl(this).SetUser(this.defenderUser.Id).ShowControl();
      return true;
    }
  }
}
