/*
 * Shows another player's profile: their avatar, VIP badge, title, clan, cities, hero state and
 * worn equipment. UserProfileEnemyControl loads this data in stages. Each UpdateControl pass
 * requests whatever is still missing and returns early. Subscriptions made in ShowControl call
 * UpdateControl again when the data arrives, until the final pass draws the VIP badge and title.
 * Opening the equipment tab fills _dressedItems and hands each entry to one EquipItemCard in
 * Slots. The many get...Text methods feed labels and subscribe them to data sources so they
 * refresh on their own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using Newtonsoft.Json.Linq;
using dalbelix.components.item_info;

namespace dalbelix.ui.player_profile {
  /// <summary>
  /// Sprite references for one equipment slot; SetItem either shows an item icon on a coloured
  /// background or shows only the Empty marker.
  /// </summary>
  [System.Serializable] public class EquipItemCard {

    public UISprite Icon;
    public UISprite Selected;
    public UISprite Empty;
    public UISprite BGColor;
    public UISprite FullSet;

    /// <summary>
    /// go must carry a UIButton component, because SetItem reads it with GetComponent on every item
    /// it shows.
    /// </summary>
    public GameObject go;
    private HeroItemsStatic _item;
    public void SetItem(HeroItemsStatic item, bool isFullSet) {
      _item = item;
      // An item Id of 0 or less, as for a slot left at the default placeholder, takes the else
      // branch and shows the Empty marker.
      if (_item.Id > 0) {
        KHAWUIHelper.setControlImage(Icon, _item.Image);
        Empty.gameObject.SetActive(false);
        Icon.gameObject.SetActive(true);
        BGColor.gameObject.SetActive(true);
        // A complete set draws the marker, background and button tint at alpha 0.7. Otherwise they
        // use 0.55, and the marker appears half transparent only if the item belongs to some
        // complect.
        if (isFullSet) {
          FullSet.gameObject.SetActive(true);
          FullSet.color = new Color(1f, 1f, 1f, 1f);
          KHAWUIHelper.setItemBGImage(BGColor, _item.FType, false, 0.7f);
          go.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.7f);
        }
        else {
          if (item.ComplectId > 0) {
            FullSet.gameObject.SetActive(true);
            FullSet.color = new Color(1f, 1f, 1f, 0.5f);
          }
          else {
            FullSet.gameObject.SetActive(false);
          }
          KHAWUIHelper.setItemBGImage(BGColor, _item.FType, false, 0.55f);
          go.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.55f);
        }
        // The same background sprite is used for the normal, hover and pressed states, so only the
        // defaultColor tint set above tells the cards apart.
        string itemSprite = KHAWUIHelper.getItemBGImage(_item.FType, false);
        go.GetComponent<UIButton>().normalSprite = itemSprite;
        go.GetComponent<UIButton>().hoverSprite = itemSprite;
        go.GetComponent<UIButton>().pressedSprite = itemSprite;
      }
      else {
        FullSet.gameObject.SetActive(false);
        Empty.gameObject.SetActive(true);
        Icon.gameObject.SetActive(false);
        BGColor.gameObject.SetActive(false);
      }
      FullSet.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Profile screen for a player chosen by id. Callers chain SetParentControl and SetUser before
  /// ShowControl, as playerProfileLabelClick does.
  /// </summary>
  public class UserProfileEnemyControl : Control {
    #region Interface parts
    [SerializeField] private UISprite spriteControlCloseButton, spritePlayerAvatar, spriteTitleInfo,
    spriteProfileImage, spriteTopEllipse, spriteBottomEllipse, spriteBottomEllipse2;

    [SerializeField] private GameObject goBG, goTopOrder, goContent, goToolTipThreeButtons, goAboutUser,
    goCitiesScrollView, goCitiesGrid, goFrontLayer, goFrontSmoke, goFrontSparkles,
    goBackLayer, goBackSmoke, goBackSparkles, goBottomPanelObjects, goCapturedPanel, goCaptureToolTip, setInfoButton, goContent1BG, goPlayerBG;

    /// <summary>
    /// Passed to ResizeScrollViewOnMobiles when the control opens.
    /// </summary>
    private const int TABS_HEIGHT = 90;
    public UIToggle[] tabs;

    [SerializeField] private GameObject goVipImage;
    #endregion /ngui

    /// <summary>
    /// Slot keys 1 to 6 map to indexes 0 to 5 (key minus 1), so this array needs at least six
    /// cards.
    /// </summary>
    public EquipItemCard[] Slots;
    /// <summary>
    /// Keyed by equipment slot number. It is filled only when the equipment tab is selected.
    /// </summary>
    private Dictionary<int, HeroItemsStatic> _dressedItems = new Dictionary<int, HeroItemsStatic>();

    /// <summary>
    /// These start as Defaults objects. The code compares their Id with 0 or 1 to tell whether real
    /// data has loaded yet.
    /// </summary>
    User user = Defaults.User;
    Clan clan = Defaults.Clan;
    HeroUser hero = Defaults.HeroUser;
    private ClanInvite _clanInvite;

    /// <summary>
    /// Each flag lets a request go out only once per showing. ShowControl clears the first two, and
    /// HideControl clears _getCities.
    /// </summary>
    bool _getUser = false, _getAllianceMembers = false, _getCities = false;
    Control parentControl;
    User _prisonUser = Defaults.User;
    City _prisonCity = Defaults.City;


    /// <summary>
    /// City cards created by fillCitiesBlock; ClearCityCards hides and removes them.
    /// </summary>
    List<Control> cityCards = new List<Control>();

    public override ControlType getType() {
      return ControlType.Interface;
    }

    public void onSelectTab(UIToggle toggle) {
      if (toggle.value) {
        int page = -1;
        // The page number is the part of the toggle's name after the first underscore, so "Tab_2"
        // gives 2. The name must contain an underscore. Text that is not a number leaves page at
        // 0, and no case matches.
        int.TryParse(toggle.gameObject.name.Split(new char[] { '_' }, 2)[1], out page);
        Debug.Log(string.Format("On Select tab #{0}", page));
        UIToggledObjects tog = toggle.transform.GetComponent<UIToggledObjects>();
        goCaptureToolTip.SetActive(false);
        // Page 2 rebuilds the profile image and the equipment slots each time it is selected, so
        // they reflect data loaded since the last visit.
        switch (page) {
          case 1: {
              goContent1BG.SetActive(true);
              goPlayerBG.SetActive(false);
              break;
            }
          case 2: {
              goContent1BG.SetActive(false);
              goPlayerBG.SetActive(true);
              SetProfileImage();
              setWearEquip();
              break;
            }
        }
        MainScrollView.GetComponent<UIScrollView>().ResetPosition();
      }
    }

    public UserProfileEnemyControl SetParentControl(Control control) {
      parentControl = control;
      return this;
    }

    /// <summary>
    /// Stores the id in _userId and returns this so the call can be chained.
    /// </summary>
    public UserProfileEnemyControl SetUser(int userId) {
      _userId = userId;
      return this;
    }

    /// <summary>
    /// Resets the request flags, then subscribes, registers panels and starts the staged load in
    /// UpdateControl.
    /// </summary>
    public override void ShowControl() {
      goToolTipThreeButtons.SetActive(false);

      _getUser = false;
      _getAllianceMembers = false;
      // Incrementing the shared counter gives this control's tabs a group number of their own, so
      // they toggle only against each other.
      Control.tabGroups++;
      foreach (UIToggle tog in tabs) {
        tog.group = Control.tabGroups;
      }
      // Each subscription names "UpdateControl", so any update to these seven sources moves the
      // staged load forward.
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserItems, 0, "UpdateControl");
      DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite, 0, "UpdateControl");
      base.ShowControl();
      Setpanels();
      UpdateControl();
      MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(TABS_HEIGHT);
    }

    /// <summary>
    /// Copies this control's panel depth to the child panels, then registers them with
    /// ControlManager in the order listed.
    /// </summary>
    private void Setpanels() {
      goBG.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goBackLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goContent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goFrontLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goBottomPanelObjects.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goCitiesScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
      goTopOrder.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

      ControlManager.AddPanel(goBG.GetComponent<UIPanel>());
      ControlManager.AddPanel(goBottomPanelObjects.GetComponent<UIPanel>());

      // The particle sortingOrder lines run after AddPanel for their layer, so they copy the
      // panel's sortingOrder as it stands after registration.
      ControlManager.AddPanel(goBackLayer.GetComponent<UIPanel>());
      //Set the System sorting layer to correspond to the game's UI one
      goBackSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;
      goBackSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;

      ControlManager.AddPanel(goContent.GetComponent<UIPanel>());

      ControlManager.AddPanel(goFrontLayer.GetComponent<UIPanel>());
      goFrontSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
      goFrontSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;

      ControlManager.AddPanel(goCitiesScrollView.GetComponent<UIPanel>());
      ControlManager.AddPanel(goTopOrder.GetComponent<UIPanel>());
    }

    /// <summary>
    /// Staged loader. Any stage that lacks data sends a request and returns, and the subscription
    /// call that follows the reply re-enters here. It reaches the drawing steps at the end only
    /// once the user, clan, cities, hero and, for a captive hero, the prison city and its owner are
    /// all present.
    /// </summary>
    public override void UpdateControl() {
      base.UpdateControl();
      user = getUser();

      // Recomputed on every pass, so the invite buttons follow changes to clan invites.
      _clanInvite = ClanHelper.getInviteToClanByClanIdAndUserId(GameState.selfClanId, _userId);

      // The first pass only sends requests for the user, VIP info, hero and hero items, and draws
      // nothing.
      if (!_getUser) {
        _getUser = true;
        MyConn.GetData(DALBELIXDataSources.User, UserId);
        MyConn.GetUserVipInfoByUserId(UserId);
        MyConn.GetData(DALBELIXDataSources.HeroUser, UserId);
        MyConn.GetHeroUserItemsByHeroId(UserId);
        return;
      }

      KHAWUIHelper.setControlImage(spritePlayerAvatar, UserExt.getUserAvatarName(user));
      _clanId = user.ClanId;
      clan = getClan();
      // If the user has a clan but it has not loaded yet, the load stops here until the clan
      // arrives.
      if (user.Id > 0 && user.ClanId > 0) {
        if (clan.Id <= 0) {
          MyConn.GetData(DALBELIXDataSources.Clan, user.ClanId);
          return;
        }
        // check for Data-membership
        if (!_getAllianceMembers) {
          _getAllianceMembers = true;
          MyConn.GetClanMembersByClanId(user.ClanId);
        }
      }
      //get cities
      if (!_getCities && user.Id > 0) {
        _getCities = true;
        MyConn.GetUserCitiesByUserId(UserId);
        return;
      }
      //cities added, subscribe to data
      List<City> cities = new List<City>(GameState.citysList.Where(x => x.UserId == UserId));
      foreach (City city in cities) {
        subscribeToForeignData("city", "city_id", city.Id.ToString());
      }
      fillCitiesBlock();

      // The hero is looked up by the user's id, and the same id is used for the hero requests.
      _heroId = UserId;
      hero = getHero();
      // This request has no guard flag, so it is sent again on every pass while the hero is still
      // missing.
      if (user.Id > 0 && hero.Id <= 0) {
        MyConn.GetData(DALBELIXDataSources.HeroUser, UserId);
        MyConn.GetHeroUserItemsByHeroId(UserId);
        return;
      }
      // For a captive hero, the prison city and then its owner must be loaded. The capture text,
      // the map jump and the mail action all depend on them.
      if (hero.PrisonCityId > 0) {
        _prisonCity = getCityById(hero.PrisonCityId);
        if (_prisonCity.Id < 1) {
          MyConn.GetData(DALBELIXDataSources.City, hero.PrisonCityId);
          return;
        }
        _prisonUser = getUserById(_prisonCity.UserId);
        if (_prisonUser.Id < 1) {
          MyConn.GetData(DALBELIXDataSources.User, _prisonCity.UserId);
          return;
        }
      }
      //All data loaded
      setVipAvatar();
      setTitleIcon();
      SetControlChanged();
    }

    /// <summary>
    /// Resets every tab and its toggled objects, then selects the first tab again.
    /// </summary>
    public override void ResetControl() {
      for (int i = 0; i < tabs.Length; i++) {
        tabs[i].ResetControl();
        tabs[i].GetComponent<UIToggledObjects>().ResetControl();
        if (i == 0) {
          tabs[i].value = true;
        }
      }
      base.ResetControl();
    }

    /// <summary>
    /// Clearing _getCities makes the next showing request the cities again.
    /// </summary>
    public override void HideControl() {
      _getCities = false;
      ClearCityCards();
      ResetControl();
      base.HideControl();
    }

    //city list rendering
    private void ClearCityCards(){
      foreach (Control card in cityCards) {
        card.HideControl();
        card.RemoveControl();
      }
      cityCards.Clear();
    }

    /// <summary>
    /// Gender 1 picks the male image and any other value the female one. The captive check comes
    /// first, so a captive hero is tinted grey even if the resurrection check would also hold.
    /// </summary>
    private void SetProfileImage() {
      KHAWUIHelper.setControlImage(spriteProfileImage, user.Gender == 1 ? "profile_man" : "profile_woman");
      if (HeroUserExt.isCaptive(hero)) {
        spriteProfileImage.color = KHAWUIHelper.SetColor(90f, 90f, 90f, 127f);
      }
      else if (HeroUserExt.isKilledAndResurrection(hero)) {
        spriteProfileImage.color = KHAWUIHelper.SetColor(255f, 0f, 0f, 127f);
      }
      else {
        spriteProfileImage.color = KHAWUIHelper.SetColor(255f, 255f, 255f, 255f);
      }
      goCapturedPanel.SetActive(HeroUserExt.isCaptive(hero));
    }

    /// <summary>
    /// Resets slots 1 to 6 to the default item, then fills them from the hero's dressed items
    /// unless the hero is captive or dead. Two dressed items with the same Slot leave the later one
    /// in place.
    /// </summary>
    private void setWearEquip() {
      List<HeroUserItems> dressedItems = GameState.heroUserItemsList.Where(x => x.HeroId == HeroId && x.IsDressed == 1).ToList<HeroUserItems>();
      for (int i = 1; i < 7; i++) _dressedItems[i] = Defaults.HeroItemsStatic;
      if (!HeroUserExt.isCaptiveOrDead(hero)) {
        foreach (HeroUserItems item in dressedItems) {
          HeroItemsStatic item_static = GameStateStatic.heroItemsStaticsDict[item.ItemId];
          _dressedItems[item_static.Slot] = item_static;
        }
      }
      // Slots 1 to 6 were just filled, so this count is always 6. The full-set result therefore
      // rests only on every slot sharing one ComplectId above 0.
      bool isFullSet = _dressedItems.Count == 6;
      if (isFullSet) {
        // Any entry can serve as the reference, since every entry must match it. For example,
        // ComplectIds 7,7,7,7,7,7 give true, while a single 0 among them, or all 0, give false.
        int complectId = _dressedItems.First().Value.ComplectId;
        isFullSet = complectId > 0;
        foreach (HeroItemsStatic item in _dressedItems.Values) {
          if (item.ComplectId != complectId) {
            isFullSet = false;
            break;
          }
        }
      }

      setInfoButton.SetActive(isFullSet);

      // Slot key 1 goes to Slots[0], and so on up to key 6 and Slots[5].
      foreach (KeyValuePair<int, HeroItemsStatic> item in _dressedItems) {
        int key = item.Key - 1;
        Slots[key].SetItem(item.Value, isFullSet);
      }
    }

    void selectSlot(int slot) { }

    /// <summary>
    /// Opens the item info dialog for the item in the given slot, as seen by the viewed user, only
    /// when that slot holds an item with Id above 0. It returns true in every case.
    /// </summary>
    bool showWearItem(int slot) {
      if (_dressedItems.ContainsKey(slot)) {
        if (_dressedItems[slot].Id > 0) {
          Controls.@get<ItemInfoControl>(null).InitControl(_dressedItems[slot]).isEnemyItem(UserId).ShowControl();
        }
      }
      return true;
    }

    /// <summary>
    /// Maps slot numbers 1 to 6 to localization keys; any other value uses "SOON".
    /// </summary>
    public static string GetSlotCategoryString(int slot) {
      string slotpar = "SOON";
      switch (slot) {
        case 1: {
            slotpar = "HELMETS";
            break;
          }
        case 2: {
            slotpar = "ARMOR";
            break;
          }
        case 3: {
            slotpar = "AMULETS";
            break;
          }
        case 4: {
            slotpar = "BOOTS";
            break;
          }
        case 5: {
            slotpar = "WEAPONS";
            break;
          }
        case 6: {
            slotpar = "GLOVES";
            break;
          }
      }
      return Localization.Get(slotpar);
    }

    /// <summary>
    /// Each handler passes a fixed slot number. The number, not the handler's name, decides which
    /// item opens, so visorClick opens slot 3.
    /// </summary>
    bool visorClick(GameObject go) { return showWearItem(3); }
    bool weaponClick(GameObject go) { return showWearItem(5); }
    bool bootsClick(GameObject go) { return showWearItem(4); }
    bool helmetClick(GameObject go) { return showWearItem(1); }
    bool glovesClick(GameObject go) { return showWearItem(6); }
    bool backpackClick(GameObject go) { return showWearItem(2); }
    /// <summary>
    /// Before the default back handling runs, an inactive parent is shown again, but only when it
    /// is an AllianceSquadControl.
    /// </summary>
    protected override bool controlBackButtonClick(GameObject go) {
      if (parentControl != null && parentControl.GetType() == typeof(dalbelix.ui.alliance.AllianceSquadControl)) {
        if (!parentControl.isActiveAndEnabled) {
          parentControl.ShowControl();
        }
      }
      base.controlBackButtonClick(go);
      return true;
    }

    private void setTitleIcon() {
      // Title 3, for example, gives the sprite "player_rank_lvl_3".
      string spriteName = string.Format("player_rank_lvl_{0}", user.Title);
      KHAWUIHelper.setControlImage(spriteTitleInfo, spriteName);
    }

    private void setVipAvatar() {
      Vip vip = UserExt.getCurrentVip(user);
      UserVipInfo userVipInfo = UserExt.getVipInfo(user);
      // The badge needs a VIP record and VIP info with Ids above 0, and the VIP must still be
      // active at the info's expire date.
      if (vip.Id > 0 && userVipInfo.Id > 0 && VipExt.isVipActive(vip, userVipInfo.ExpireDate)) {
        goVipImage.SetActive(true);
        goVipImage.GetComponent<VipImageCard>().SetVipCard(vip);
      }
      else {
        goVipImage.SetActive(false);
      }
    }

    /// <summary>
    /// Rebuilds the city list from scratch each call. Cities in the four listed states get no card.
    /// The grid is repositioned before the scroll view is reset, so the reset sees the new layout.
    /// </summary>
    private void fillCitiesBlock() {
      ClearCityCards();
      List<City> cities = GameState.citysList.Where(x => x.UserId == UserId).ToList<City>();
      foreach (City city in cities) {
        if (city.State == 4 || city.State == 5 || city.State == 12 || city.State == 10) continue;
        CityRecord cr = Controls.@get<CityRecord>(goCitiesGrid).SetParentControl(this).SetCityRecord(city, true);
        cr.ShowControl();
        cityCards.Add(cr);
      }
      goCitiesGrid.GetComponent<UIGrid>().Reposition();
      goCitiesScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    private string getEscapeAfterTimeText(ManagedLabel label) {
      if (!HeroUserExt.isCaptive(hero)) return null;
      // Seconds left before the escape time. For example, a PrisonBreakTime of 1000 at server time
      // 940 gives "60".
      return (hero.PrisonBreakTime - (int)(GameState.currentServerTime)).ToString();
    }

    /// <summary>
    /// Each label getter subscribes its label to the data it shows, so the label refreshes when
    /// that data changes. It returns null while the user is not loaded.
    /// </summary>
    private string getNameValueText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, 0);
      if (user.Id < 1) return null;
      return user.Login;
    }

    private string getAboutUserText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, 0);
      if (user.Id < 1) return null;
      return user.About;
    }

    private string getCitiesCountValueText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.City, 0);
      // Counts only the player's cities whose State is 1 or 8.
      return (new List<City>(GameState.citysList.Where(x => x.UserId == UserId && (x.State == 1 || x.State == 8)))).Count.ToString();
    }
    private string getPowerValueText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, 0);
      if (user.Id < 1) return null;
      return DALBELIXHelper.AsQuantityString(user.Power);
    }

    private string getAllianceNameText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.Clan, 0);
      return clan.Id > 0 ? clan.Name : Localization.Get("NO");
    }

    /// <summary>
    /// Shows the viewed user's Rang from the clan member list once the clan is known, and "-"
    /// otherwise.
    /// </summary>
    private string getAllianceRangValueText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.Clan, 0);
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.ClanMember, 0);
      if (clan.Id > 0 && GameState.clanMembersList.Any(x => x.UserId == UserId)) {
        return GameState.clanMembersList.Find(x => x.UserId == UserId).Rang.ToString();
      }
      return "-";
    }

    /// <summary>
    /// This label subscribes with the viewed user's id rather than 0, and looks up the title name
    /// by user.Title.
    /// </summary>
    private string getTitleNameText(ManagedLabel label) {
      DALBELIXHelper.AddSubsciption(label, DALBELIXDataSources.User, UserId);
      if (user.Id < 1) return null;
      return UserTitleExt.GetName(GameStateStatic.userTitlesDict[user.Title]);
    }

    string getInviteLabelText(ManagedLabel mLabel) {
      // The button is enabled when the viewer has officer rights, the viewed player is not in the
      // viewer's clan, and there is either no invite or an invite of FType 2. That same invite
      // type switches the text to "ACCEPT".
      KHAWUIHelper.SetButtonState(ClanMemberExt.hasOfficerRights(GameState.selfClanMember) && user.ClanId != GameState.selfClanId && (_clanInvite.Id < 1 || _clanInvite.FType == 2), mLabel.gameObject);
      return Localization.Get(_clanInvite.Id > 0 && _clanInvite.FType == 2 ? "ACCEPT" : "INVITE");
    }
    string getCancelInviteText(ManagedLabel mLabel) {
      // Enabled only for officers, for a player outside the viewer's clan, when an invite exists.
      KHAWUIHelper.SetButtonState(ClanMemberExt.hasOfficerRights(GameState.selfClanMember) && user.ClanId != GameState.selfClanId && _clanInvite.Id > 0, mLabel.gameObject);
      return Localization.Get("DENY");
    }

    bool titleInfoClick(GameObject go) {
      Controls.@get<UserProfileTitlesControl>(null).ShowControl();
      return true;
    }

    bool allianceButtonClick(GameObject go) {
      if (clan.Id < 1) return false;
      Controls.@get<dalbelix.ui.alliance.AllianceInfoControl>(null).SetParentControl(this).SetClan(clan.Id).ShowControl();
      return true; 
    }

    bool profileSettingsButtonClick(GameObject go) {
      goToolTipThreeButtons.SetActive(!goToolTipThreeButtons.activeSelf);
      return true;
    }

    /// <summary>
    /// Any existing invite leads to the accept request; without one, wrapper request 145 is sent
    /// with the viewer's clan id and _userId. The tooltip closes either way.
    /// </summary>
    bool inviteLabelClick(GameObject go) {
      if (ClanMemberExt.hasOfficerRights(GameState.selfClanMember)) {
        if (_clanInvite.Id > 0) {
          dalbelix.communication.action.Action_WRAPPER_CLAN_INVITE_ACCEPT_REQUEST.create(GameState.selfClanId, user.Id, user.Login);
        } else {
          WrapperHelper.wrapperRequest(145, GameState.selfClanId.ToString(), _userId.ToString());
        }
      }
      goToolTipThreeButtons.SetActive(false);
      return true;
    }

    bool cancelInviteClick(GameObject go) {
      if (ClanMemberExt.hasOfficerRights(GameState.selfClanMember) && _clanInvite.Id > 0) {
        // Wrapper request 159 is sent with the invite id and the viewer's own user id.
        WrapperHelper.wrapperRequest(159, _clanInvite.Id.ToString(), GameState.selfUserId.ToString());
      }
      goToolTipThreeButtons.SetActive(false);
      return true;
    }

    bool writeButtonClick(GameObject go) {
      Controls.@get<dalbelix.ui.mail.MailUserDialogControl>(null).SetParentControl(this).SetUser(user.Id).ShowControl();
      goToolTipThreeButtons.SetActive(false);
      return true;
    }

    private string getLevelValueText(ManagedLabel label) {
      if (hero.Id < 1) return null;
      return hero.Level.ToString();
    }

    bool powerBtnClick(GameObject go) {
      // _heroId is set in UpdateControl, so this shows data for the viewed hero only after that
      // step has run.
      Controls.@get<UserProfilePowerInfo>(null).SetHero(_heroId).ShowControl();
      return true;
    }

    bool fAQBtnClick(GameObject go) {
      Controls.@get<UserProfileHeroLevelsControl>(null).ShowControl();
      return true;
    }

    private string getCaptureByPlayerText(ManagedLabel label) {
      if (!HeroUserExt.isCaptive(hero) || _prisonCity.Id < 1 || _prisonUser.Id < 1) return null;
      // Produces "Login (CityName coordinates)" for the prison city's owner, once both the city
      // and its owner are loaded.
      return string.Format("{0} ({1} {2})", _prisonUser.Login, DALBELIXHelper.translitString(_prisonCity.Name), CityExt.GetCoordString(_prisonCity));
    }

    bool captureByPlayerClick(GameObject go) {
      goCaptureToolTip.SetActive(!goCaptureToolTip.activeSelf);
      return true;
    }

    bool writeMessageLabelClick(GameObject go) {
      Controls.@get<dalbelix.ui.mail.MailUserDialogControl>(null).SetParentControl(this).SetUser(_prisonUser.Id).ShowControl();
      goCaptureToolTip.SetActive(false);
      return true;
    }

    bool showOnMapLabelClick(GameObject go) {
      goCaptureToolTip.SetActive(false);
      // The cell value is split into x (the low four decimal digits) and y (the rest). For
      // example, 1230045 gives (45, 123).
      GameController.ShowGlobalMapOnTile(new Vector2(_prisonCity.CellCoordinates % 10000, _prisonCity.CellCoordinates / 10000));
      ControlManager.CloseVisibleStack();
      return true;
    }

    bool playerProfileLabelClick(GameObject go) {
      // If the viewer holds the hero captive, their own profile opens. Otherwise this screen hides
      // and a new enemy profile opens for the prison owner, with this screen as parent.
      if (GameState.selfUserId == _prisonUser.Id) {
        Controls.@get<UserProfileControl>(null).SetParentControl(this).ShowControl();
      } else {
        HideControl();
        Controls.@get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_prisonUser.Id).ShowControl();
      }
      goCaptureToolTip.SetActive(false);
      return true;
    }

    bool equipmentButtonClick(GameObject go) {
      // Uses the first slot's ComplectId. The button that calls this is shown only for a full set,
      // where every slot shares that id; _dressedItems is filled once the equipment tab has been
      // selected.
      int complectId = _dressedItems.First().Value.ComplectId;
      if (complectId > 0) Controls.@get<dalbelix.ui.items_complect.ItemsComplectControl>(null).SetComplect(GameStateStatic.heroComplectStaticsDict[complectId], user.Id).ShowControl();
      return true;
    }
  }
}
