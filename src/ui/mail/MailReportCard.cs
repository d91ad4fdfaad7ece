/*
 * A mail-list card that summarises one battle or movement report and opens related screens when
 * clicked. SetReport stores the record and picks the background colour, type marker, blood and
 * wings overlays from the report's Type and Winner codes. ShowControl must run after it, since it
 * reads the same record to choose the portrait or resource icon and the VIP badge. It also fills
 * idUser, which userIconClick later uses to choose between a profile and the map. The text getters
 * follow the same branching as ShowControl. The click handlers open the full report, send a delete
 * request, or move the global map to the relevant tile.
 */
using System;
using System.Collections.Generic;
using com.synelix.json;
using com.synelix.proto;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.map;
using dalbelix.ui.player_profile;
using dalbelix.ui.reports;
using UnityEngine;

namespace dalbelix.ui.mail
{
  public class MailReportCard : Control
  {
    [SerializeField]
    private UISprite spriteLight;
    [SerializeField]
    private UISprite spriteResourceIcon;
    [SerializeField]
    private UISprite spriteUserIcon;
    [SerializeField]
    private UISprite spriteMessageTypeIcon;
    [SerializeField]
    private GameObject goNotReadIcon;
    [SerializeField]
    private GameObject goReadIcon;
    [SerializeField]
    private GameObject goWings;
    [SerializeField]
    private GameObject goAttackerHeroBorderImage;
    [SerializeField]
    private GameObject goCityIcon;
    [SerializeField]
    private GameObject goBlood;
    [SerializeField]
    private GameObject goMail;
    [SerializeField]
    private GameObject goGreenBG;
    [SerializeField]
    private GameObject goRedBG;
    [SerializeField]
    private GameObject goGrayBG;
    [SerializeField]
    private GameObject goVipImage;
    [NonSerialized]
    private UserReportRecord _report;
    private int idUser;
    /// <summary>
    /// Used together with DefenseRecordType only in the blood-overlay test; codes 4 and 7 appear in
    /// both lists.
    /// </summary>
    private List<int> AttackReportType = new List<int>()
    {
      2,
      4,
      5,
      7,
      9,
      26,
      19,
      25,
      24,
      23,
      11,
      12,
      14
    };
    private List<int> DefenseRecordType = new List<int>()
    {
      4,
      7,
      10,
      13
    };
    /// <summary>
    /// Codes 3 and 18 get a green background and the movement marker, and they skip the switch and
    /// the blood and wings checks.
    /// </summary>
    private List<int> ResoursesRecordType = new List<int>()
    {
      3,
      18
    };

    public override ControlType getType()
    {
      return ControlType.SliderCard;
    }

    /// <summary>
    /// Returns this for chaining. Without attacker info it returns before touching any visual, so
    /// the card keeps whatever it showed before.
    /// </summary>
    public MailReportCard SetReport(UserReportRecord report)
    {
      this._report = report;
      if (!this._report.hasAttackerInfo())
        return this;
      // Every overlay is hidden first so the branches below only need to switch on what applies.
      this.spriteMessageTypeIcon.gameObject.SetActive(false);
      this.goBlood.SetActive(false);
      this.goWings.SetActive(false);
      this.goCityIcon.SetActive(this._report.MonsterAttack == null && this._report.Type != 18);
      // A read report (Read == 1) is dimmed to half alpha.
      if (this._report.Read == 1)
        this.goMail.GetComponent<UIWidget>().alpha = 0.5f;
      else
        this.goMail.GetComponent<UIWidget>().alpha = 1f;
      this.goGreenBG.SetActive(false);
      this.goRedBG.SetActive(false);
      this.goGrayBG.SetActive(false);
      // Green wins first. Example: Type 11 with Winner 1 is green even though 11 is also in the
      // gray list. Codes not matched by either test, such as 2 when lost, fall to red.
      if (this._report.Winner == 1 || this.ResoursesRecordType.Contains(this._report.Type) || (this._report.Type == 13 || this._report.Type == 19))
        this.goGreenBG.SetActive(true);
      else if (this._report.Type == 14 || this._report.Type == 11 || (this._report.Type == 12 || this._report.Type == 24) || (this._report.Type == 25 || this._report.Type == 23))
        this.goGrayBG.SetActive(true);
      else
        this.goRedBG.SetActive(true);
      if (this.ResoursesRecordType.Contains(this._report.Type))
      {
        this.spriteMessageTypeIcon.gameObject.SetActive(true);
        this.spriteMessageTypeIcon.setControlImage("icon_table_marker_movement_mob");
      }
      else
      {
        // Codes not listed here, such as 4, 5 or 7, leave the marker hidden from the reset above.
        switch (this._report.Type)
        {
          case 2:
          case 9:
          case 11:
          case 19:
          case 23:
          case 24:
          case 25:
            this.spriteMessageTypeIcon.gameObject.SetActive(true);
            this.spriteMessageTypeIcon.setControlImage("icon_table_marker_attack_mob");
            break;
          case 10:
            this.spriteMessageTypeIcon.gameObject.SetActive(true);
            this.spriteMessageTypeIcon.setControlImage("icon_table_marker_defend_mob");
            break;
          case 12:
          case 26:
            this.spriteMessageTypeIcon.gameObject.SetActive(true);
            this.spriteMessageTypeIcon.setControlImage("icon_table_marker_reconnaissance_mob");
            break;
          case 13:
            this.spriteMessageTypeIcon.gameObject.SetActive(true);
            this.spriteMessageTypeIcon.setControlImage("icon_table_marker_reinforcement_mob");
            break;
          case 14:
            this.spriteMessageTypeIcon.gameObject.SetActive(true);
            // Reinforcement marker only when both sides share the same positive clan id, otherwise
            // attack marker.
            if (this._report.getAttackerInfo().ClanId > 0 && this._report.getAttackerInfo().ClanId == this._report.getDefenderInfo().ClanId)
            {
              this.spriteMessageTypeIcon.setControlImage("icon_table_marker_reinforcement_mob");
              break;
            }
            this.spriteMessageTypeIcon.setControlImage("icon_table_marker_attack_mob");
            break;
        }
        // After the exclusions, blood can only show for a lost report whose Type is 2, 4, 5, 7, 9,
        // 10 or 26.
        if (this._report.Winner != 1 && this._report.Type != 13 && (this._report.Type != 19 && this._report.Type != 24) && (this._report.Type != 25 && this._report.Type != 23) && (this.AttackReportType.Contains(this._report.Type) || this.DefenseRecordType.Contains(this._report.Type)) && (this._report.Type != 14 && this._report.Type != 11 && this._report.Type != 12))
          this.goBlood.SetActive(true);
        if (this._report.Winner == 1 && (this._report.Type == 2 || this._report.Type == 9 || (this._report.Type == 26 || this._report.Type == 3)))
          this.goWings.SetActive(true);
      }
      return this;
    }

    public int GetReportId()
    {
      return this._report.ReportId;
    }

    /// <summary>
    /// vip starts at Defaults.Vip and is replaced only in the player branch, so monster and Type 18
    /// reports get the default badge. idUser stays 0 unless a real player is picked.
    /// </summary>
    public override void ShowControl()
    {
      this.idUser = 0;
      int vipLevel = 0;
      Vip vip = Defaults.Vip;
      this.goAttackerHeroBorderImage.SetActive(true);
      if (this._report.MonsterAttack != null)
      {
        this.spriteResourceIcon.gameObject.SetActive(false);
        this.spriteUserIcon.gameObject.SetActive(true);
        this.spriteUserIcon.setControlImage("Ava terrorist");
      }
      else if (this._report.Type == 18)
      {
        this.spriteResourceIcon.gameObject.SetActive(true);
        this.spriteUserIcon.gameObject.SetActive(false);
        this.goAttackerHeroBorderImage.SetActive(false);
        // CityState 12 selects the destroyed-boss miniature. A name like "id:42" is split on ':'
        // and 42 is looked up in resourcePointsDict; an unknown id sets an empty image name.
        // int.Parse throws if the part after the colon is not an integer. Any other name leaves
        // the icon as it was.
        if (this._report.DefenderInfo.CityState == 12)
        {
          this.spriteResourceIcon.setControlImage("boss_npc_1_destroyed_miniature");
        }
        else if (this._report.DefenderInfo.CityName.StartsWith("id:"))
        {
          string icon = string.Empty;
          int pointId = int.Parse(this._report.DefenderInfo.CityName.Split(':')[1]);
          if (GameStateStatic.resourcePointsDict.ContainsKey(pointId))
            icon = GameStateStatic.resourcePointsDict[pointId].getIcon();
          this.spriteResourceIcon.setControlImage(icon);
        }
      }
      else
      {
        this.spriteResourceIcon.gameObject.SetActive(false);
        this.spriteUserIcon.gameObject.SetActive(true);
        // When this user is the attacker, the opponent is shown. Defender id 0 shows the user's
        // own avatar, a positive id shows the defender, and a negative id shows the rebel image.
        if (this._report.AttackerInfo.UserId == GameState.selfUserId)
        {
          if (this._report.DefenderInfo.UserId == 0)
          {
            this.spriteUserIcon.setControlImage(this._report.AttackerInfo.UserAvatar.getUserAvatar());
            this.idUser = this._report.AttackerInfo.UserId;
            vipLevel = this._report.AttackerInfo.UserVip;
          }
          else if (this._report.DefenderInfo.UserId > 0)
          {
            this.spriteUserIcon.setControlImage(this._report.DefenderInfo.UserAvatar.getUserAvatar());
            this.idUser = this._report.DefenderInfo.UserId;
            vipLevel = this._report.DefenderInfo.UserVip;
          }
          else
          {
            this.spriteUserIcon.setControlImage("rebel_1");
            // A dark legion leader's id gives VIP level 0; any other negative id takes the
            // attacker's VIP level.
            vipLevel = !GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.DefenderInfo.UserId) ? this._report.AttackerInfo.UserVip : 0;
          }
        }
        else if (this._report.AttackerInfo.UserId == 0)
        {
          this.spriteUserIcon.setControlImage(this._report.DefenderInfo.UserAvatar.getUserAvatar());
          this.idUser = this._report.DefenderInfo.UserId;
          vipLevel = this._report.DefenderInfo.UserVip;
        }
        else if (this._report.AttackerInfo.UserId > 0)
        {
          this.spriteUserIcon.setControlImage(this._report.AttackerInfo.UserAvatar.getUserAvatar());
          this.idUser = this._report.AttackerInfo.UserId;
          vipLevel = this._report.AttackerInfo.UserVip;
        }
        else
        {
          this.spriteUserIcon.setControlImage("rebel_1");
          vipLevel = !GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.AttackerInfo.UserId) ? this._report.DefenderInfo.UserVip : 0;
        }
        // An unknown VIP level keeps the default badge.
        if (GameStateStatic.vipsDict.ContainsKey(vipLevel))
          vip = GameStateStatic.vipsDict[vipLevel];
      }
      this.goVipImage.GetComponent<VipImageCard>().SetVipCard(vip);
      base.ShowControl();
    }

    private string getReportDateTimeText(ManagedLabel mLabel)
    {
      return this._report.Time.ToString();
    }

    /// <summary>
    /// Chooses the same side as ShowControl. A non-positive id resolves to a dark legion leader's
    /// name when one is known. Otherwise the fallback is the other side's name, or for Type 18 the
    /// defender's city name transliterated with its CityState.
    /// </summary>
    private string getUserNameText(ManagedLabel mLabel)
    {
      if (this._report.MonsterAttack != null)
        return this._report.DefenderInfo.CityName.translitString(0);
      if (this._report.AttackerInfo.UserId == GameState.selfUserId)
      {
        if (this._report.DefenderInfo.UserId > 0)
          return this._report.DefenderInfo.UserName.translitString(0);
        return GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.DefenderInfo.UserId) ? GameStateStatic.darkLegionLeadersDict[this._report.DefenderInfo.UserId].GetName() : (this._report.Type == 18 ? this._report.DefenderInfo.CityName.translitString(this._report.DefenderInfo.CityState) : this._report.AttackerInfo.UserName.translitString(0));
      }
      if (this._report.AttackerInfo.UserId > 0)
        return this._report.AttackerInfo.UserName.translitString(0);
      return GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.AttackerInfo.UserId) ? GameStateStatic.darkLegionLeadersDict[this._report.AttackerInfo.UserId].GetName() : this._report.DefenderInfo.UserName.translitString(0);
    }

    /// <summary>
    /// The city name is used as a format string. {0} is replaced by a dark legion leader's name, or
    /// by an empty string. A name whose braces do not form a valid format is shown as it is.
    /// </summary>
    protected override string getCityNameText(ManagedLabel mLabel)
    {
      // Returns null for monster and Type 18 reports, which use getMonsterCoordsText instead.
      if (this._report.MonsterAttack != null || this._report.Type == 18)
        return null;
      string leaderName = string.Empty;
      string cityNameFormat = string.Empty;
      if (this._report.getAttackerInfo().UserId == GameState.selfUserId)
      {
        if (GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.getDefenderInfo().UserId))
          leaderName = GameStateStatic.darkLegionLeadersDict[this._report.getDefenderInfo().UserId].GetName();
        // Defender id 0 means there is no opponent city, so the attacker's own city name is used.
        cityNameFormat = this._report.getDefenderInfo().UserId != 0 ? this._report.getDefenderInfo().getCityName().translitString(0) : this._report.getAttackerInfo().getCityName().translitString(0);
      }
      else
      {
        if (GameStateStatic.darkLegionLeadersDict.ContainsKey(this._report.getAttackerInfo().UserId))
          leaderName = GameStateStatic.darkLegionLeadersDict[this._report.getAttackerInfo().UserId].GetName();
        cityNameFormat = this._report.getAttackerInfo().getCityName().translitString(0);
      }
      try
      {
        return string.Format(cityNameFormat, leaderName);
      }
      catch (FormatException)
      {
        return cityNameFormat;
      }
    }

    /// <summary>
    /// MapCoords packs Y above X in base 10000. Example: 1230456 gives Y = 1230456 / 10000 = 123
    /// and X = 1230456 % 10000 = 456.
    /// </summary>
    private string getCityCoordsText(ManagedLabel mLabel)
    {
      if (this._report.MonsterAttack != null || this._report.Type == 18)
        return null;
      int coordX = 0;
      int coordY = 0;
      // A defender MapCoords equal to 9000900 makes the code fall back to the attacker's
      // coordinates.
      if (this._report.getAttackerInfo().UserId == GameState.selfUserId && this._report.getDefenderInfo().MapCoords != 9000900)
      {
        coordY = this._report.getDefenderInfo().MapCoords / 10000;
        coordX = this._report.getDefenderInfo().MapCoords % 10000;
      }
      else
      {
        coordY = this._report.getAttackerInfo().MapCoords / 10000;
        coordX = this._report.getAttackerInfo().MapCoords % 10000;
      }
      // Both parts zero means no location, and null is returned.
      if (coordX == 0 && coordY == 0)
        return null;
      return string.Format("(X:{0}; Y:{1})", coordX, coordY);
    }

    private string getMonsterCoordsText(ManagedLabel mLabel)
    {
      // Only monster and Type 18 reports reach the formatting; it uses the same X/Y split as
      // getCityCoordsText.
      if (this._report.MonsterAttack == null && this._report.Type != 18)
        return null;
      if (this._report.DefenderInfo.MapCoords == 0)
        return null;
      return string.Format("(X:{0}; Y:{1})", this._report.DefenderInfo.MapCoords % 10000, this._report.DefenderInfo.MapCoords / 10000);
    }

    /// <summary>
    /// Same behaviour as openButtonClick. An unread report plays the open sound and sends request
    /// 89 with its id; Read itself is not changed here.
    /// </summary>
    private bool bGClick(GameObject go)
    {
      Controls.get<ReportsControl>().SetReport(this._report).ShowControl();
      if (this._report.Read == 0)
      {
        SoundPlayerFunctions.PlaySoundOnReportOpen(this._report);
        WrapperHelper.wrapperRequest(89, this._report.ReportId.ToString());
      }
      return true;
    }

    private bool openButtonClick(GameObject go)
    {
      Controls.get<ReportsControl>().SetReport(this._report).ShowControl();
      if (this._report.Read == 0)
      {
        SoundPlayerFunctions.PlaySoundOnReportOpen(this._report);
        WrapperHelper.wrapperRequest(89, this._report.ReportId.ToString());
      }
      return true;
    }

    /// <summary>
    /// Sends request 98 with the body {"data":[{"id":"&lt;ReportId&gt;"}]}.
    /// </summary>
    private bool deleteButtonClick(GameObject go)
    {
      JSONObject request = new JSONObject();
      JSONArray data = new JSONArray();
      JSONObject item = new JSONObject();
      data.pushObject(item.putString("id", this._report.ReportId.ToString()));
      request.putArray("data", data);
      WrapperHelper.wrapperRequest(98, request.ToString());
      return true;
    }

    /// <summary>
    /// idUser comes from the last ShowControl: the user's own id opens the own profile, another
    /// positive id opens the enemy profile, and 0 falls through to map navigation.
    /// </summary>
    private bool userIconClick(GameObject go)
    {
      if (this.idUser == GameState.selfUserId)
        Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
      else if (this.idUser > 0)
      {
        Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(this.idUser).ShowControl();
      }
      else
      {
        Vector2 cellCoord;
        // Uses the same coordinate choice as getCityCoordsText, including the 9000900 check.
        if (this._report.getAttackerInfo().UserId == GameState.selfUserId && this._report.getDefenderInfo().MapCoords != 9000900)
          cellCoord = new Vector2(this._report.DefenderInfo.MapCoords % 10000, this._report.DefenderInfo.MapCoords / 10000);
        else
          cellCoord = new Vector2(this._report.AttackerInfo.MapCoords % 10000, this._report.AttackerInfo.MapCoords / 10000);
        // Zero coordinates return false with no navigation.
        if (cellCoord == Vector2.zero)
          return false;
        // The lens opens only after the map has moved and zoomed in, but stack controls are hidden
        // at once without waiting for those callbacks.
        GameController.ShowGlobalMapOnTile(cellCoord, () => GlobalMapController.getInstance().ZoomMapIn(() => Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl()));
        ControlManager.HideAllVisibleStackControls();
      }
      return true;
    }

    /// <summary>
    /// The same map navigation as userIconClick's last branch, without the profile cases.
    /// </summary>
    private bool resourceIconClick(GameObject go)
    {
      Vector2 cellCoord;
      if (this._report.getAttackerInfo().UserId == GameState.selfUserId && this._report.getDefenderInfo().MapCoords != 9000900)
        cellCoord = new Vector2(this._report.DefenderInfo.MapCoords % 10000, this._report.DefenderInfo.MapCoords / 10000);
      else
        cellCoord = new Vector2(this._report.AttackerInfo.MapCoords % 10000, this._report.AttackerInfo.MapCoords / 10000);
      if (cellCoord == Vector2.zero)
        return false;
      GameController.ShowGlobalMapOnTile(cellCoord, () => GlobalMapController.getInstance().ZoomMapIn(() => Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl()));
      ControlManager.HideAllVisibleStackControls();
      return true;
    }
  }
}
