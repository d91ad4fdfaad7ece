// The start (host): the Control prefabs, which Unity would load from the game's prefab files. Each concrete
// Control type of the Game assembly gets one, holding what its code implies the file held and no more: a
// panel, named by its type, or as the code compares a control's name (control.getName() == "AssistantBig":
// AssistantBigControl); for each click handler xxxClick(GameObject) a button object named so that
// ButtonClick finds the handler again ("Xxx", with its collider and ctrl); for each getXxxText(ManagedLabel)
// a code-managed label "Xxx" (one named for a time, Time or Date, whose getter shows a number, is shaped as
// one: a record's own ...Time as it is, Mail.Time or a report's getTime(), as a date, a report's with seconds,
// any other as a period); windows also get the close and back buttons Control handles; each control a
// [SerializeField] field names (a card inside a window) is a child built the same way, linked to its parent
// and named by its object. The engine stand-in fills the other serialized fields as Unity's serializer does;
// where the control's code asks an object of its fields, or that object's parent, for a component
// (goGrid.GetComponent<UIGrid>(), lblName.transform.parent.GetComponent<UIInput>(), read from the compiled
// code), that object carries it: a parent asked for is put between the field's object and the control (an
// input over its label); so does the control's own object for what its code asks of it
// (gameObject.GetComponent<TweenAlpha>()). A control with onSelectTab(UIToggle) has tabs: its toggle lists
// hold "Tab_1" to the last case of the code's switch on the tab number (Tab_5, Tab_2 for a switch compiled as
// compares or for onSelectTab's if (2 == tabId)), or to "Tab_4" where there is none, in a toggle
// group of their own with the first on, each calling onSelectTab when it changes and showing its own page:
// the entry of the same place in its grid lists, and Page_<n> holding what that case of onSelectTab fills (the
// objects of the fields no other case uses that it uses, itself or in the control's methods it calls, and the
// buttons whose handlers, and labels whose getters, use such a field the code never sets, or sets only in a
// lambda). The controls a control finds among its
// registered controls (getRegisteredControls()[0].GetComponent<ScienceInfoWindow>()) are registered children, a window among
// them hidden, one per column where the code reads them at a column's place; a list the code reads at fixed
// places (tabs[11]) holds items up to there, one read at a level's place (VipNums[vip.Level - 1]) an item
// per level, one read at a loop's index (Slots[i] with i < 6) items up to the loop's bound (and a list of
// the same holder class read at no bounded place as many), an item read
// right after the code shows an object (its tab strip) inside it; so do the children of an object read at
// a loop's index (GetChild(i) with i < 5), carrying what the code asks of them; a registered window whose
// public SetWindow() no code calls is set up (onChange) and shown (UIToggledObjects) by the toggle the code
// switches on for the tab number it shows the window for, or else by the last tab of the strip named after
// it; a [Serializable] holder of references (a field, or an item of such a list) gets its objects, a holder
// inside it (a Record of Common) its own under an object named after its field; a control that is a toggle
// tells OnControlToggle of itself, or of its parent, of its change, a card's prefab in a toggle group of its
// own (its cards in a grid exclude each other). A button is a sprite too; a public
// Control field the code never sets is a child like a serialized one; an input with no label of its own
// shows its text on the control's label named with Output for Input (ColliderInputNameLabel:
// OutputNameLabel); an object the code hands to a method that asks it for a component
// (KHAWUIHelper.SetSpriteGrayForScroll(b, goLevelGlowIcon): a UISprite) carries it; a grid whose rows the
// code counts by maxPerLine has GridLine cards to a line; a slider has its foreground and thumb and calls
// the control's On<slider>ValueChange() that reads its value, or else is named after it (SliderFuel:
// OnSliderFuelValueChange). A button whose handler names an object of the fields (mapButtonClick: goMap,
// accelerateButtonClick: goAcceleratePanel) is inside it, a grid (or table) inside the scroll view of its name, and the
// few objects the names do not join are inside what the code shows them with, or on the page of the case
// that shows their data (Inside: a button two holders show is in each; the page of a tab no case fills, as
// AllianceCreateControl's Page_1, the new alliance's editor); a label whose getter reads only what the code shows one
// object by (goRequestCountIcon.SetActive(_requestNewCount > 0)) is inside it, one named as a button of the fields on it
// (WithdrawLabel: goWithdrawButton), and the tabs in the strip the code shows where a compare holds (goTabsMyAlliance), not
// fails; the objects HideControl hides, or the control's own methods it calls, start hidden. The
// one window with no SetWindow() that the code shows for a tab number (buildingInfoWindow for tab number 1)
// is shown by each toggle the code switches on for that number, in the branch that number's compare guards
// (not in its else), each of them the button of the handler that shows it (TabInfo); a toggle the code hands a
// handler as its object (tabHireClick(tabs[12].gameObject)) is that handler's button (TabHire).
using System;
using System.Collections.Generic;
using System.Reflection;
using dalbelix.components;
using UnityEngine;

namespace Host {
	public static class Prefabs {
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// One prefab per concrete Control type, made under holder (an inactive object, as prefab assets are
		/// not in the scene).
		/// </summary>
		public static List<Control> Build(GameObject holder) {
			List<Control> prefabs = new List<Control>();
			foreach (Type type in typeof(Control).Assembly.GetTypes()) {
				if (typeof(Control).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
					prefabs.Add(build(type, holder));
			}
			sameHolderCounts(prefabs);
			prefabs.ForEach(casePages);
			prefabs.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			return prefabs;
		}

		const int MaxNesting = 2;

		static Control build(Type type, GameObject holder) {
			// Named as the code compares a control's name, where it does ("AssistantBig"), else by its type.
			GameObject go = new GameObject(comparedNames().Find(n => n + "Control" == type.Name) ?? type.Name);
			go.transform.SetParent(holder.transform, false);
			// Saved inactive: an instance wakes when ShowControl activates it, once Controls has linked it.
			go.SetActive(false);
			go.AddComponent<UIPanel>();
			Control ctrl = (Control)go.AddComponent(type);
			ctrl.initialize(go.name);
			fill(go, ctrl, 0);
			toggled(ctrl, null);
			return ctrl;
		}

		static void fill(GameObject go, Control ctrl, int nesting) {
			Type type = ctrl.GetType();
			bool window = isWindow(ctrl);
			HashSet<string> seen = new HashSet<string>();
			// ButtonClick and ManagedLabel look a method up on the control's type: its own methods, and the
			// non-private ones of its base classes.
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
				if (t == typeof(Control) && !window)
					break;
				foreach (MethodInfo m in t.GetMethods(Members)) {
					ParameterInfo[] p = m.GetParameters();
					if (t != type && m.IsPrivate || p.Length != 1)
						continue;
					string n = m.Name;
					if (n.EndsWith(ButtonClick.ClickMethodSuffix) && m.ReturnType == typeof(bool) && p[0].ParameterType == typeof(GameObject)) {
						if (seen.Add(n))
							button(go, ctrl, objectName(n.Substring(0, n.Length - ButtonClick.ClickMethodSuffix.Length)));
					} else if (t != typeof(Control) && m.ReturnType == typeof(string) && p[0].ParameterType == typeof(ManagedLabel)
					           && n.StartsWith(ManagedLabel.TextMethodPrefix) && n.EndsWith(ManagedLabel.TextMethodSuffix)
					           && n.Length > ManagedLabel.TextMethodPrefix.Length + ManagedLabel.TextMethodSuffix.Length) {
						if (seen.Add(n))
							label(go, ctrl, n.Substring(ManagedLabel.TextMethodPrefix.Length, n.Length - ManagedLabel.TextMethodPrefix.Length - ManagedLabel.TextMethodSuffix.Length));
					}
				}
			}
			tabs(go, ctrl);
			indexed(go, ctrl);
			holders(go, ctrl);
			// Parts (controls inside the control) go MaxNesting levels deep; each level gets what its code asks.
			for (Type t = type; t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (nesting < MaxNesting && (f.IsDefined(typeof(SerializeField)) || f.IsPublic && !storedByCode(type, f)) && typeof(Control).IsAssignableFrom(f.FieldType)
					    && !f.FieldType.IsAbstract && f.GetValue(ctrl) == null)
						f.SetValue(ctrl, part(child(go, childName(f.Name)), f.FieldType, ctrl, nesting));
				}
				foreach (Type r in nesting < MaxNesting ? registered(t) : new List<Type>()) {
					// one per column where the code reads them at a column's place, named as Unity names copies
					for (int i = ctrl.getRegisteredControls().FindAll(r.IsInstanceOfType).Count; i < (readAtColumn(t) ? Columns : 1); i++) {
						string name = i > 0 ? r.Name + " (" + i + ")" : comparedNames().Find(n => n.StartsWith(r.Name + " (", StringComparison.Ordinal)) ?? r.Name;
						Control registered = part(child(go, name), r, ctrl, nesting);
						// a window waits hidden for the code to show it
						registered.gameObject.SetActive(registered.getType() != ControlType.Window);
						ctrl.getRegisteredControls().Add(registered);
					}
				}
				foreach (Asked asked in componentsAsked(t)) {
					object value = asked.field == null ? go : asked.field.GetValue(ctrl);
					// A grid field the code sets itself (the shown tab's grid) stands for each grid of the tabs.
					if (value == null && asked.field.FieldType == typeof(UIGrid)) {
						foreach (Component grid in listed<UIGrid>(ctrl))
							carry(go, ctrl, grid.gameObject, asked, nesting);
					} else
						carry(go, ctrl, value as GameObject ?? (value as Component)?.gameObject, asked, nesting);
				}
			}
			if (nesting < MaxNesting)
				pages(ctrl);
			childrenRead(ctrl, nesting);
			lines(ctrl);
			foreach (UIInput input in go.GetComponentsInChildren<UIInput>(true)) {
				if (input.label == null)
					input.label = outputLabel(go, input.name);
			}
			// A slider tells its change to the control's On<slider>ValueChange(): the slider whose value it reads
			// (OnSliderMoneyValueChange: goSliderCost.GetComponent<UISlider>().value), else the slider of its name
			// (SliderFuel: OnSliderFuelValueChange).
			for (Type t = type; t != typeof(Control); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Members)) {
					if (!m.IsPublic || m.GetParameters().Length != 0 || !m.Name.StartsWith("On") || !m.Name.EndsWith(ValueChange))
						continue;
					string slider = m.Name.Substring(2, m.Name.Length - 2 - ValueChange.Length);
					UIProgressBar joined = barRead(ctrl, m);
					foreach (UIProgressBar bar in go.GetComponentsInChildren<UIProgressBar>(true)) {
						if (joined == null && bar.name == slider)
							joined = bar;
					}
					if (joined != null)
						EventDelegate.Add(joined.onChange, new EventDelegate(ctrl, m.Name));
				}
			}
			inside(go, ctrl);
			hiddenAtFirst(go, ctrl);
		}

		/// <summary>
		/// The bar whose value method reads: ldfld of a field, GetComponent&lt;UISlider&gt;(), get_value.
		/// </summary>
		static UIProgressBar barRead(Control ctrl, MethodInfo method) {
			byte[] il = method.GetMethodBody()?.GetILAsByteArray();
			for (int i = 0; il != null && i + 15 <= il.Length; i++) {
				try {
					if (il[i] != Ldfld || il[i + 5] != Callvirt && il[i + 5] != Call || il[i + 10] != Callvirt
					    || method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 11)).Name != "get_value")
						continue;
					object value = method.Module.ResolveField(BitConverter.ToInt32(il, i + 1)).GetValue(ctrl);
					UIProgressBar bar = (value as GameObject ?? (value as Component)?.gameObject)?.GetComponent<UIProgressBar>();
					if (bar != null)
						return bar;
				} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
					// not an instruction start
				}
			}
			return null;
		}

		/// <summary>
		/// Objects inside others where the names do not join them, as the code shows them: ViewPortTopMobile's
		/// UpdateControl shows goBuildNewPanel (a new building placed: acceptButtonClick builds it) or
		/// goReplaceRemovePanel (goRePlaceBtn*, goDestroyBtn*) only with goConstructorPanel, whose modes
		/// cancelBtnClick leaves; BuildingInfoWindow hides goDestructionButton where buildingDestroyButtonClick
		/// must not destroy (SetBuilding: FType 7, 19, 25), and shows goProcessPanel (the upgrade's progress,
		/// goFinishButton, goAccelerationButton) only while the building is upgraded and goBuyPanel (what
		/// buildButtonClick and buyButtonClick start, its time and price) only where it can be; BuildingInfoControl
		/// shows the tab strip of the building's type (SetBuilding: goTabsUnivercity for FType 12 with
		/// tabSciencesClick, goTabsWarAcademy 27 tabUpgradesClick, goTabsCraft 13 tabCraftEquipmentClick and
		/// tabCraftMaterialsClick); AllianceHelpCard
		/// and AllianceSquadCard show the holder of their card type (setCardType: goAccelerateHelp for an
		/// accelerate record, whose labels read it; goInviteCard, goRequestCard, goSquadCard), AllianceGiftCard
		/// goDurationInfoBlock for a gift to open, goExpiredGiftInfoBLock for an expired one; the profiles show
		/// goToolTipThreeButtons (rename and avatar; invite, cancel the invite, write) by profileSettingsButtonClick
		/// and goCaptureToolTip (the captor's profile, place and mail) by captureByPlayerClick, goCapturedPanel (the
		/// captor, getCaptureByPlayerText and captureByPlayerClick, and getEscapeAfterTimeText) for a captive hero
		/// (SetProfileImage), and UserProfileControl goResurrectionPanel in place of goBottomPanel for a hero killed
		/// and resurrecting, with what SetProgressBarResurrection then sets (its bar and countdown) and
		/// accelerateButtonClick (queue 14, the hero's resurrection); the talent reset (resetTalentPointsButtonClick:
		/// DROP_HERO_TALENTS) and the talent window (TalentInfoWindow, which fillTalents and the talent cards it
		/// makes show) are on the page of the talents (Page_4: onSelectTab case 4, fillTalents); the progress
		/// category card shows goNoProgressScience (research, troop upgrade, craft) for an idle science and
		/// upgrade category; LensControl shows
		/// goReinforce to reinforce (sendReinforceButtonClick); ResourceFieldControl shows goContainerWithMyUser
		/// where its army is (returnButtonClick) and goContainerWithOtherUser for another's field (scouting);
		/// DailyQuestCard shows goFinishCard for the finished
		/// quest whose award takeRewardButtonClick takes; the profile's and the alliance's about-text buttons
		/// show goInputArea to edit the text in goColliderInput*Label (UserProfileControl.aboutInputButtonClick,
		/// AllianceInfoControl); UIArrowIndicator moves goArrow beside its focus and shows one of its arrows by
		/// arrow type (SetArrowType); LensControl shows goAttack with goAttackCityButton or goMakeCampButton, and
		/// the tutorial's arrow on its "Attack" focuses the "AttackCityButton" in it (QuestHelper.showMapLens).
		/// Each line: the control, the holder, what is in it.
		/// </summary>
		static readonly string[][] Inside = {
			// DailyQuestCard shows goFinishCard in place of goCard, the quest's name and duration (SetFinishCard);
			// ChatControlMobile's alliance tab shows goHasNoAlliance, the join prompt (allianceJoinButtonClick),
			// only to a player with no clan (allianceChatSelect); ReportUserHeaderCard shows goHeroPrison, whose
			// label says the hero was captured, only where it was (SetAttacker: BattleRecords[0].HeroCaptured);
			// PremiumCard counts a running bonus down in goTimeLabel only while it shows goProgressBG (UpdateControl);
			// AssistantSmallControl shows the button of its type (ShowControl), which bears the text it was set with
			// (getRightButtonLabelText, getCenterButtonLabelText); TreasureLightControl shows the amount its items add
			// to (getItemLabelText) in goHeaderPanel, hidden for a category with none (SetCategory); the ratings open
			// goDialogWindow, the actions on the row clicked, beside it (RatingControl.SetDialogWindow);
			// AssistantBigControl's blue and green buttons are those of goTwoButtonsPanel, which a one-button window
			// hides (SetButtonsPanel); MailUserDialogControl offers a pending invite, accepted or declined
			// (acceptButtonClick, cancelButtonClick), in goInvitePanel (ShowInvitePanel); MarketBuyLotControl shows
			// goMyLot (the lot's age, lotCancelButtonClick) for the player's own lot, goOtherLot (buyButtonClick) for
			// another's (SetLot).
			new[] { "DailyQuestCard", "Card", "QuestNameLabel", "TimeLabel" },
			new[] { "ChatControlMobile", "HasNoAlliance", "AllianceJoinButton" },
			new[] { "ReportUserHeaderCard", "HeroPrison", "HeroPrisonLabel" },
			new[] { "PremiumCard", "ProgressBG", "TimeLabel" },
			new[] { "AssistantSmallControl", "RightShowButton", "RightButtonLabel" },
			new[] { "AssistantSmallControl", "CenterCloseButton", "CenterButtonLabel" },
			new[] { "TreasureLightControl", "HeaderPanel", "ItemLabel" },
			new[] { "RatingControl", "DialogWindow", "WriteButton", "InviteButton", "ProfileButton" },
			new[] { "AllianceRatingControl", "DialogWindow", "ProfileButton" },
			new[] { "AssistantBigControl", "TwoButtonsPanel", "BlueLeftButton", "BlueRightButton", "GreenRightButton" },
			new[] { "MailUserDialogControl", "InvitePanel", "InviteDescriptionLabel", "AcceptButton", "CancelButton" },
			new[] { "MarketBuyLotControl", "MyLot", "LotExistTimeLabel", "LotCancelButton" },
			new[] { "MarketBuyLotControl", "OtherLot", "BuyButton" },
			new[] { "ViewPortTopMobile", "ConstructorPanel", "BuildNewPanel", "ReplaceRemovePanel", "CancelBtn" },
			new[] { "ViewPortTopMobile", "BuildNewPanel", "AcceptButton" },
			new[] { "ViewPortTopMobile", "ReplaceRemovePanel", "RePlaceBtnNormal", "RePlaceBtnPressed", "DestroyBtnNormal", "DestroyBtnPressed" },
			new[] { "BuildingInfoWindow", "DestructionButton", "BuildingDestroyButton" },
			new[] { "BuildingInfoWindow", "ProcessPanel", "ProgressBuildingNameLabel", "ProgressBarPanel", "ProgressTimeLabel", "ConstructionLabel", "FinishButton", "AccelerationButton" },
			new[] { "BuildingInfoWindow", "BuyPanel", "BuildButton", "TimeLabel", "CrystalsCountLabel" },
			new[] { "BuildingInfoControl", "TabsUnivercity", "TabSciences" },
			new[] { "BuildingInfoControl", "TabsWarAcademy", "TabUpgrades" },
			new[] { "BuildingInfoControl", "TabsCraft", "TabCraftEquipment", "TabCraftMaterials" },
			new[] { "AllianceHelpCard", "AccelerateHelp", "AccelerateLimit", "AcceleratePlayerName", "AccelerateObjectName", "HelpButton" },
			new[] { "AllianceHelpCard", "SendReinforceHelp", "ReinforceNeedTroops", "ReinforcePlayerName", "ReinforceCityName", "ReinforceCityCoordinates", "ReinforceOnlineIcon", "SendReinforceButton", "SendReinforceButtonInactive" },
			new[] { "AllianceHelpCard", "SendResourceHelp", "ResourcesRangLabel", "ResourcesPlayerName", "ResourcesCityName", "ResourcesCityCoordinates", "ResourcesOnlineIcon", "SendResourcesButton" },
			new[] { "AllianceGiftCard", "DurationInfoBlock", "DurationTimeCountDown", "OpenButton" },
			new[] { "AllianceGiftCard", "ExpiredGiftInfoBLock", "PrizeIcon", "MissedAwardName", "DeleteButton" },
			new[] { "AllianceSquadCard", "SquadCard", "RankLabel", "MemberNameLabel", "PowerLabel" },
			new[] { "AllianceSquadCard", "RequestCard", "RequestedNameLabel", "RequestedPowerLabel", "RequestedIndexLabel" },
			new[] { "AllianceSquadCard", "InviteCard", "InvitedNameLabel", "InvitedIndexLabel" },
			new[] { "UserProfileControl", "ToolTipThreeButtons", "ChangeNameLabel", "ChangeAvatarLabel" },
			new[] { "UserProfileControl", "CaptureToolTip", "WriteMessageLabel", "ShowOnMapLabel", "PlayerProfileLabel", "ToolTipCloseButton" },
			new[] { "UserProfileControl", "CapturedPanel", "CaptureByPlayer", "EscapeAfterTime" },
			new[] { "UserProfileControl", "ResurrectionPanel", "ResurrectionProgressBar", "ResurrectionValue", "AccelerateButton" },
			new[] { "UserProfileControl", "Page_4", "ResetTalentPointsButton", "TalentInfoWindow" },
			new[] { "UserProfileEnemyControl", "ToolTipThreeButtons", "InviteLabel", "CancelInvite", "WriteButton" },
			new[] { "UserProfileEnemyControl", "CaptureToolTip", "WriteMessageLabel", "ShowOnMapLabel", "PlayerProfileLabel" },
			new[] { "UserProfileEnemyControl", "CapturedPanel", "CaptureByPlayer", "EscapeAfterTime" },
			new[] { "ProgressAgregatorCategoryCard", "NoProgressScience", "NoProgressResearchButton", "NoProgressUpgradeTroopButton", "NoProgressCraftButton" },
			new[] { "LensControl", "Reinforce", "SendReinforceButton" },
			new[] { "ResourceFieldControl", "ContainerWithMyUser", "ReinforcementButton", "ReturnButton" },
			new[] { "ResourceFieldControl", "ContainerWithOtherUser", "ScoutingButton" },
			new[] { "DailyQuestCard", "FinishCard", "TakeRewardButton" },
			new[] { "UserProfileControl", "InputArea", "ColliderInputNameLabel", "OutputNameLabel" },
			new[] { "AllianceInfoControl", "InputArea", "ColliderInputInfoLabel", "OutputInfoLabel" },
			new[] { "UIArrowIndicator", "Arrow", "ArrowLeft", "ArrowRight", "ArrowTop", "ArrowBottom" },
			new[] { "LensControl", "Attack", "AttackCityButton", "MakeCampButton" },
			// The HUD (UpdateControl): ViewPortTopLeft shows goCityPanel in the city, with what it sets there (the avatar,
			// setVipStatus, the hover frame, the prison and bonus icons, the hero's frame), and goMapPanel on the map (the
			// map's indicator and grid switches); ViewPortTopLeftMobile shows goMainPanel but on the full-screen map, which
			// shows only goMarks (markButtonClick) and goFullScreenPanel (fullScreenOffButtonClick), goJail and goPowerPanel
			// in the city, goCoordinatesPanel on the windowed map (the coordinates, returnButtonClick's move on the map,
			// fullScreenOnButtonClick); an icon shows its count (getPrisonNotifyCountText, getBonusesCountText) and the
			// hero's frame its countdown (setHeroCaptiveOrDead); ViewPortTopMobile shows goResourcesPanel (the stores,
			// their info buttons, crystals and bank) but in the constructor's modes; ViewPortRight shows goModeNormal, its
			// buttons and badges with their counts, in the city's normal mode, else goModeConstructor (getCurrentModeLabelText).
			// The troop shops (TroopShopControl, the building's TroopShopWindow) show goBuyPanel (hireButtonClick, the slider,
			// the count and cost) only for a unit that can be hired, goProcessPanel (its progress, hireAccelerationButtonClick)
			// while it is trained, goBlockedPanel with its restrictions, goProcessNotEmptyPanel with getLimitLabelText;
			// TroopUpgradeControl as well, upgradeAttackButtonClick and upgradeDefenceButtonClick in goBuyPanel, each side's
			// level in its panel; ScienceInfoWindow shows goBuyPanel (researchButtonClick, the cost) only for a science that
			// can be researched, goProcessPanel (its progress, finish and acceleration) while it is, goNextLevelPanel for a
			// next level (SetLevelDescriptionPanel). AllianceCreateControl's goDialogWindow holds the actions on the clan
			// chosen (ShowDialogWindow), as the ratings' does. AllianceInfoControl's clanSettingsButtonClick shows the tooltip
			// of the viewer's place (showToolTip): another clan's (write to its leader), a lieutenant's of his own (rename,
			// disband, change leader, write to the leader, leave: those it greys; close or open, avatar), a member's (write to
			// the leader, leave: buttons of its own). AllianceSquadControl's goDialogWindows holds the dialog of the tab and
			// rank (ShowDialogWindow), each its actions on the member chosen and the profile button of its name (the
			// officer's: OpenProfile).
			new[] { "ViewPortTopLeft", "CityPanel", "AvatarIcon", "VipTimeIcon", "VipTimeLabel", "ImageCard", "Vip", "HoverFrame", "PrisonIcon", "Bonuses", "HeroTripFrame" },
			new[] { "ViewPortTopLeft", "MapPanel", "ButtonIndicators", "ButtonGrid" },
			new[] { "ViewPortTopLeft", "PrisonIcon", "PrisonNotifyCount" },
			new[] { "ViewPortTopLeft", "Bonuses", "BonusesCount" },
			new[] { "ViewPortTopLeft", "HeroTripFrame", "TripCountDown" },
			new[] { "ViewPortTopLeftMobile", "MainPanel", "AvatarIcon", "VipTimeLabel", "VipTimeIcon", "VipInactiveLabel", "ImageCard", "Vip", "HeroTripFrame", "BonusesIcon", "BonusesButton", "BonusesCountIcon", "Jail", "Shop", "PowerPanel", "OpenBankButton" },
			new[] { "ViewPortTopLeftMobile", "Marks", "MarksIcon", "MarkButton" },
			new[] { "ViewPortTopLeftMobile", "CoordinatesPanel", "CoordinatesLabel", "ReturnButton", "FullScreenOnButton" },
			new[] { "ViewPortTopLeftMobile", "FullScreenPanel", "CoordinatesFullScreenLabel", "FullScreenOffButton" },
			new[] { "ViewPortTopLeftMobile", "Jail", "JailIcon", "PrisonNotifyIcon" },
			new[] { "ViewPortTopLeftMobile", "PrisonNotifyIcon", "PrisonNotifyCount" },
			new[] { "ViewPortTopLeftMobile", "BonusesCountIcon", "BonusesCount" },
			new[] { "ViewPortTopLeftMobile", "Shop", "ShopIcon" },
			new[] { "ViewPortTopLeftMobile", "PowerPanel", "PowerLabel" },
			new[] { "ViewPortTopLeftMobile", "HeroTripFrame", "TripCountDown" },
			new[] { "ViewPortTopMobile", "ResourcesPanel", "OpenBankButton", "ShowFuelInfo", "ShowEnergyInfo", "ShowMetalInfo", "ShowMoneyInfo", "ShowPlasticInfo", "FuelStoreAmount", "EnergyStoreAmount", "MetalStoreAmount", "MoneyStoreAmount", "PlasticStoreAmount", "CrystalsCount" },
			new[] { "ViewPortRight", "ModeNormal", "Map", "Army", "Building", "City", "AllMarks", "Return", "FullScreenButton", "MailButton", "AllianceButton", "MoreButton", "ShopButton", "MailNotifyIcon", "AllianceNotifyIcon", "AllianceGiftIcon", "MoreNotifyIcon" },
			new[] { "ViewPortRight", "ModeConstructor", "CurrentModeLabel" },
			new[] { "ViewPortRight", "MailNotifyIcon", "MailNotifyCount" },
			new[] { "ViewPortRight", "AllianceNotifyIcon", "ClanNotifyCount" },
			new[] { "ViewPortRight", "MoreNotifyIcon", "MoreNotifyCount" },
			new[] { "TroopShopControl", "BuyPanel", "Slider", "SliderPlus", "SliderMinus", "HireButton", "HireLabel", "UnitCountLabel", "FuelCount", "EnergyCount", "MetalCount", "MoneyCount", "PlasticCount", "FuelNeedCount", "EnergyNeedCount", "MetalNeedCount", "MoneyNeedCount", "PlasticNeedCount", "TimeLabel", "CrystalsCountLabel" },
			new[] { "TroopShopControl", "ProcessPanel", "ProgressUnitNameLabel", "RecruitmentLabel", "ProgressBarPanel", "ProgressTimeLabel", "HireAccelerationButton" },
			new[] { "TroopShopControl", "BlockedPanel", "GridRestrictions" },
			new[] { "TroopShopControl", "ProcessNotEmptyPanel", "LimitLabel" },
			new[] { "TroopShopWindow", "BuyPanel", "Slider", "SliderPlus", "SliderMinus", "HireButton", "HireLabel", "UnitCountLabel", "FuelCount", "EnergyCount", "MetalCount", "MoneyCount", "PlasticCount", "FuelNeedCount", "EnergyNeedCount", "MetalNeedCount", "MoneyNeedCount", "PlasticNeedCount", "TimeLabel", "CrystalsCountLabel" },
			new[] { "TroopShopWindow", "ProcessPanel", "ProgressUnitNameLabel", "RecruitmentLabel", "ProgressBarPanel", "ProgressTimeLabel", "HireAccelerationButton" },
			new[] { "TroopShopWindow", "BlockedPanel", "GridRestrictions" },
			new[] { "TroopShopWindow", "ProcessNotEmptyPanel", "LimitLabel" },
			new[] { "TroopUpgradeControl", "BuyPanel", "UpgradeAttackButton", "UpgradeDefenceButton", "FuelCount", "EnergyCount", "MetalCount", "MoneyCount", "PlasticCount", "FuelNeedCount", "EnergyNeedCount", "MetalNeedCount", "MoneyNeedCount", "PlasticNeedCount", "TimeLabel" },
			new[] { "TroopUpgradeControl", "ProcessPanel", "ProgressUnitNameLabel", "RecruitmentLabel", "ProgressBarPanel", "ProgressTimeLabel", "HireAccelerationButton" },
			new[] { "TroopUpgradeControl", "BlockedPanel", "GridRestrictions" },
			new[] { "TroopUpgradeControl", "AttackUpgradePanel", "AttackLabel" },
			new[] { "TroopUpgradeControl", "DefenceUpgradePanel", "DefenceLabel" },
			new[] { "ScienceInfoWindow", "BuyPanel", "ResearchButton", "FuelCount", "EnergyCount", "MetalCount", "MoneyCount", "PlasticCount", "TimeLabel", "CrystalsCountLabel" },
			new[] { "ScienceInfoWindow", "ProcessPanel", "ProgressScienceNameLabel", "ProgressBarPanel", "ProgressTimeLabel", "FinishButton", "AccelerationButton" },
			new[] { "ScienceInfoWindow", "BlockedPanel", "GridRestrictions" },
			new[] { "ScienceInfoWindow", "NextLevelPanel", "NextLevelIcon", "NextLevelCount", "NextLevelTxt", "NextLevelDescription", "NextLevelPower" },
			new[] { "AllianceCreateControl", "DialogWindow", "JoinButton", "ClanInfoButton", "WriteButton" },
			new[] { "AllianceCreateControl", "Page_1", "AllianceNameInput", "DescriptionLabel", "EmblemSprite", "ColorSprite", "LogoSprite", "FinalSpriteEmblem", "FinalSpriteColor", "EmblemArrowUp", "EmblemArrowDown", "ColorArrowUp", "ColorArrowDown", "LogoArrowUp", "LogoArrowDown", "CreateClanButton", "ScrollView1" },
			new[] { "AllianceCreateControl", "Page_2", "PageLabel", "JoinClanButton", "DialogWindow", "ClanWindow" },
			new[] { "AllianceInfoControl", "EnemyClanToolTip", "MessageEnemyClanLeaderButton" },
			new[] { "AllianceInfoControl", "MyClanLeaderToolTip", "ChangeNameButton", "DeleteClan", "ChangeLeaderButton", "MessageMyClanLeaderButton", "LeaveClanButton", "CloseOpenClanButton", "ChangeAvatarButton" },
			new[] { "AllianceInfoControl", "MyClanToolTip", "MessageMyClanLeaderButton", "LeaveClanButton" },
			new[] { "AllianceSquadControl", "DialogWindows", "SquadOfficerDialogWindow", "SquadMemberDialogWindow", "InviteDialogWindow", "RequestDialogWindow" },
			new[] { "AllianceSquadControl", "SquadOfficerDialogWindow", "IncreaseRangButton", "DecreaseRangButton", "ChangeStatusButton", "WriteButton", "ExcludeButton", "GiveLeaderButton", "OpenProfileButton" },
			new[] { "AllianceSquadControl", "SquadMemberDialogWindow", "MessageAllyButton", "AllyProfileButton" },
			new[] { "AllianceSquadControl", "InviteDialogWindow", "InviteWriteMessageToUserButton", "InviteDenyButton", "InviteUserProfileButton" },
			new[] { "AllianceSquadControl", "RequestDialogWindow", "RequestWriteMessageToUserButton", "RequestDenyButton", "RequestAcceptButton", "RequestUserProfileButton" },
		};

		/// <summary>
		/// What sits inside what: a button whose handler names an object of the control's fields, as is or
		/// with "Panel" (mapButtonClick: goMap; accelerateButtonClick: goAcceleratePanel), is inside it; a
		/// grid or table of the fields is inside the scroll view of the same name (goScrollView, goGrid;
		/// goScrollViewCommonChat, goTableCommonChat); the lines
		/// of Inside, where a button one line's holder holds gets one of its own in another's; an arrow there is
		/// drawn by a sprite of its name ("arrow_left"). Before them, labels and tabs go with what the code shows
		/// them by (shownBy).
		/// </summary>
		static void inside(GameObject go, Control ctrl) {
			Dictionary<string, GameObject> fields = new Dictionary<string, GameObject>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (f.GetValue(ctrl) is GameObject o && o != go && !fields.ContainsKey(childName(f.Name)))
						fields[childName(f.Name)] = o;
				}
			}
			GameObject holder;
			foreach (ButtonClick button in go.GetComponentsInChildren<ButtonClick>(true)) {
				string word = button.name.EndsWith("Button", StringComparison.Ordinal) ? button.name.Substring(0, button.name.Length - "Button".Length) : null;
				if (button.ctrl == ctrl && word != null && (fields.TryGetValue(word, out holder) || fields.TryGetValue(word + "Panel", out holder)) && holder != button.gameObject)
					button.transform.SetParent(holder.transform, false);
			}
			foreach (KeyValuePair<string, GameObject> f in fields) {
				foreach (string container in new[] { "Grid", "Table" }) {
					if (f.Key.Contains("ScrollView") && fields.TryGetValue(f.Key.Replace("ScrollView", container), out holder))
						holder.transform.SetParent(f.Value.transform, false);
				}
			}
			// a label whose getter reads only what the code shows one object by (goRequestCountIcon.SetActive(_requestNewCount > 0))
			// is inside it, one named as a button of the fields on it (WithdrawLabel: goWithdrawButton); the tabs in the strip the
			// code shows where a compare holds (goTabsMyAlliance.SetActive(_currentClanId == GameState.selfClanId)), not fails
			List<(GameObject o, List<FieldInfo> read, bool negated)> shown = shownBy(ctrl);
			foreach (ManagedLabel label in go.GetComponentsInChildren<ManagedLabel>(true)) {
				MethodInfo getter = label.ctrl == ctrl ? ctrl.GetType().GetMethod(ManagedLabel.TextMethodName(label.name), Members, null, new[] { typeof(ManagedLabel) }, null) : null;
				List<FieldInfo> read = getter == null ? new List<FieldInfo>() : used(ctrl.GetType(), getter, 0, int.MaxValue, false);
				List<(GameObject o, List<FieldInfo> read, bool negated)> by = shown.FindAll(s => s.read.Exists(read.Contains));
				holder = by.Count > 0 && by.TrueForAll(s => s.o == by[0].o) && read.TrueForAll(by[0].read.Contains) && !by[0].o.transform.IsChildOf(label.transform) ? by[0].o : null;
				if (holder != null || label.name.EndsWith("Label", StringComparison.Ordinal) && fields.TryGetValue(label.name.Substring(0, label.name.Length - "Label".Length) + "Button", out holder)
				    && holder.GetComponent<ButtonClick>() != null)
					label.transform.SetParent(holder.transform, false);
			}
			holder = shown.Find(s => s.o.name.StartsWith(Strip, StringComparison.Ordinal) && s.read.Count > 0 && !s.negated).o;
			foreach (Component tab in holder != null ? listed<UIToggle>(ctrl) : new List<Component>()) {
				if (tab.transform.parent == go.transform)
					tab.transform.SetParent(holder.transform, false);
			}
			foreach (string[] line in Inside) {
				if (line[0] != ctrl.GetType().Name)
					continue;
				for (int i = 2; i < line.Length; i++) {
					GameObject item = child(go, line[i]);
					// a button another line's holder holds already has one of its own here (the clan member's tooltip)
					if (item.GetComponent<ButtonClick>() != null && Array.Exists(Inside, l => l[0] == line[0] && l != line && l[1] == item.transform.parent.name)) {
						button(child(go, line[1]), ctrl, line[i]);
						continue;
					}
					item.transform.SetParent(child(go, line[1]).transform, false);
					if (line[1] == "Arrow" && item.GetComponent<UIWidget>() == null)
						item.AddComponent<UISprite>().spriteName = "arrow_" + line[i].Substring(line[1].Length).ToLowerInvariant();
				}
			}
		}

		/// <summary>
		/// Each object of the fields the code shows or hides with what it computes from the control's own fields,
		/// constants and statics (goRequestCountIcon.SetActive(_requestNewCount > 0)): the fields read (none for a
		/// constant), and whether it negates a compare (goTabsEnemyAlliance.SetActive(!(_currentClanId == ...))).
		/// </summary>
		static List<(GameObject o, List<FieldInfo> read, bool negated)> shownBy(Control ctrl) {
			List<(GameObject o, List<FieldInfo> read, bool negated)> shown = new List<(GameObject o, List<FieldInfo> read, bool negated)>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					for (int i = 0; il != null && i + 10 <= il.Length; i++) {
						try {
							if (il[i] != Ldfld || !(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) is FieldInfo f) || f.DeclaringType != t || !(f.GetValue(ctrl) is GameObject o))
								continue;
							List<FieldInfo> read = new List<FieldInfo>();
							int j = i + 5;
							for (bool on = true; on && j + 5 <= il.Length; ) {
								FieldInfo r = il[j] == Ldfld ? m.Module.ResolveField(BitConverter.ToInt32(il, j + 1)) : null;
								if (r != null && r.DeclaringType.IsAssignableFrom(ctrl.GetType()) && r.DeclaringType != typeof(Control))
									read.Add(r);
								on = r != null && read.Contains(r) || il[j] == Ldsfld || il[j] == Call && m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)) is MethodInfo g && g.IsStatic && g.GetParameters().Length == 0
									|| il[j] == Ldarg0 || il[j] >= LdcI4_0 && il[j] <= LdcI4S || il[j] == 0xFE && il[j + 1] >= Ceq && il[j + 1] <= Clt + 1;
								if (on)
									j += il[j] == Ldarg0 || il[j] >= LdcI4_0 && il[j] < LdcI4S ? 1 : il[j] == LdcI4S || il[j] == 0xFE ? 2 : 5;
							}
							if (j > i + 5 && il[j] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)).Name == "SetActive")
								shown.Add((o, read, il[j - 5] == 0xFE && il[j - 3] == LdcI4_0 && il[j - 2] == 0xFE && il[j - 1] == Ceq));
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
			}
			return shown;
		}

		/// <summary>
		/// The objects a control's HideControl hides (goInputArea.SetActive(false)), itself or by its own methods it
		/// calls (AllianceInfoControl.hideToolTip), start hidden, as hiding it leaves them.
		/// </summary>
		static void hiddenAtFirst(GameObject go, Control ctrl) {
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				List<MethodBase> hiding = new List<MethodBase> { t.GetMethod(nameof(Control.HideControl), Members, null, Type.EmptyTypes, null) };
				for (int h = 0; h < hiding.Count && hiding[0] != null; h++) {
					MethodBase hide = hiding[h];
					byte[] il = hide.GetMethodBody()?.GetILAsByteArray();
					for (int i = 0; il != null && i + 11 <= il.Length; i++) {
						try {
							if (h == 0 && (il[i] == Call || il[i] == Callvirt) && hide.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) is MethodBase own
							    && own.DeclaringType == t && !hiding.Contains(own))
								hiding.Add(own);
							else if (il[i] == Ldfld && il[i + 5] == LdcI4_0 && il[i + 6] == Callvirt && hide.Module.ResolveMethod(BitConverter.ToInt32(il, i + 7)).Name == "SetActive"
							    && hide.Module.ResolveField(BitConverter.ToInt32(il, i + 1)).GetValue(ctrl) is GameObject hidden && hidden != go)
								hidden.SetActive(false);
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
			}
		}

		const string ValueChange = "ValueChange";

		/// <summary>
		/// The label an input with none of its own shows its text on: the control's label named as the input
		/// from "Input" on, with "Output" for "Input" (ColliderInputNameLabel types into OutputNameLabel).
		/// </summary>
		static UILabel outputLabel(GameObject go, string input) {
			int i = input.IndexOf("Input", StringComparison.Ordinal);
			foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true)) {
				if (i >= 0 && label.name == "Output" + input.Substring(i + "Input".Length))
					return label;
			}
			return null;
		}

		/// <summary>
		/// Gives target (or its parent, when the code asks that) the component the code asks of it.
		/// </summary>
		static void carry(GameObject go, Control ctrl, GameObject target, Asked asked, int nesting) {
			if (target == null || asked.component.IsAbstract || !typeof(Component).IsAssignableFrom(asked.component))
				return;
			if (asked.parent) {
				GameObject holder = target.transform.parent.gameObject;
				if (holder == go) {
					holder = child(go, target.name + asked.component.Name.Replace("UI", ""));
					target.transform.SetParent(holder.transform, false);
				}
				target = holder;
			}
			if (target.GetComponent(asked.component) != null)
				return;
			if (typeof(Control).IsAssignableFrom(asked.component)) {
				if (nesting < MaxNesting)
					part(target, asked.component, ctrl, nesting);
			}
			else {
				Component added = target.AddComponent(asked.component);
				if (added is UIInput input)
					input.label = target.GetComponentInChildren<UILabel>(true);
				else if (added is UIProgressBar bar) {
					// A bar or scroll bar is drawn by its foreground and thumb sprites.
					bar.foregroundWidget = child(target, "Foreground").AddComponent<UISprite>();
					bar.thumb = child(target, "Thumb").AddComponent<UISprite>().transform;
				}
			}
		}

		/// <summary>
		/// The items of ctrl's serialized lists and arrays of T.
		/// </summary>
		static List<Component> listed<T>(Control ctrl) where T : Component {
			List<Component> items = new List<Component>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (f.GetValue(ctrl) is System.Collections.IEnumerable list && (f.FieldType.IsArray ? f.FieldType.GetElementType() == typeof(T)
					    : f.FieldType.IsGenericType && f.FieldType.GetGenericArguments()[0] == typeof(T))) {
						foreach (object item in list)
							if (item is T c)
								items.Add(c);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Whether a method of the field's class or of a class deriving from it stores field (a public field the
		/// code sets itself, as a selection, or as ProgressAgregator its ProgressControl's category cards, which
		/// ViewPortProgressMobile never uses, is not one the prefab held); with lambdas false, not in the body the
		/// compiler made of a lambda (OnToggleControl's, storing the talent card the player chose).
		/// </summary>
		static bool storedByCode(Type type, FieldInfo field, bool lambdas = true) {
			foreach (Type t in field.Module.GetTypes()) {
				if (!field.DeclaringType.IsAssignableFrom(t))
					continue;
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = lambdas || !m.Name.StartsWith("<", StringComparison.Ordinal) ? m.GetMethodBody()?.GetILAsByteArray() : null;
					for (int i = 0; il != null && i + 5 <= il.Length; i++) {
						if (il[i] == Stfld && m.Module == field.Module && BitConverter.ToInt32(il, i + 1) == field.MetadataToken)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// For a behaviour of the scene, as for a control of a prefab: each object its fields name, or its own
		/// object, carries the components its code asks of it (goDistance.GetComponent&lt;MapDistanceShadow&gt;()).
		/// </summary>
		public static void AddAsked(MonoBehaviour behaviour) {
			for (Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (Asked asked in componentsAsked(t)) {
					object value = asked.field == null ? behaviour.gameObject : asked.field.GetValue(behaviour);
					GameObject target = value as GameObject ?? (value as Component)?.gameObject;
					if (target != null && !asked.parent && !asked.component.IsAbstract && typeof(Component).IsAssignableFrom(asked.component)
					    && target.GetComponent(asked.component) == null)
						target.AddComponent(asked.component);
				}
			}
		}

		/// <summary>
		/// Each empty serialized list or array of components or objects that the code reads at fixed places
		/// (tabs[11].value = true), at a level's place (VipNums[vip.Level - 1]: one item per level), or at a
		/// loop's index (for (i = 0; i < 6; i++) Slots[i]: up to the bound), holds items up to the highest place
		/// read: children named after the field and the place ("Tabs_11"), carrying the component, or for a
		/// [Serializable] holder class, a holder whose objects are under that child. An item the code reads right after it shows an
		/// object of the control (goTabsMarket.SetActive(true); tabs[2]...) is inside that object, its tab strip.
		/// </summary>
		static void indexed(GameObject go, Control ctrl) {
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				Dictionary<FieldInfo, int> highest = new Dictionary<FieldInfo, int>();
				Dictionary<string, GameObject> strips = new Dictionary<string, GameObject>();
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					GameObject shown = null;
					FieldInfo list = null;
					Dictionary<int, int> bounds = loopBounds(il);
					List<KeyValuePair<FieldInfo, int>> looped = new List<KeyValuePair<FieldInfo, int>>();
					for (int i = 0; il != null && i + 7 <= il.Length; i++) {
						try {
							// a list read at a level's place (VipNums[vip.Level - 1]) holds one item per level
							if (list != null && (il[i] == Call || il[i] == Callvirt) && i + 12 <= il.Length && il[i + 5] == LdcI4_0 + 1 && il[i + 6] == Sub
							    && m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)).Name == "get_Level" && read(m, il, i + 7)
							    && (!highest.ContainsKey(list) || highest[list] < Levels - 1))
								highest[list] = Levels - 1;
							if (il[i] == Ldfld && m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) is FieldInfo loaded && loaded.DeclaringType == t
							    && (loaded.IsPublic || loaded.IsDefined(typeof(SerializeField))) && (loaded.GetValue(ctrl) as System.Collections.ICollection)?.Count == 0)
								list = loaded;
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
						if (il[i] != Ldfld)
							continue;
						// a list read at a loop's index (Slots[i]) holds items up to the loop's bound
						int index = il[i + 5] >= Ldloc0 && il[i + 5] <= Ldloc0 + 3 ? il[i + 5] - Ldloc0 : il[i + 5] == LdlocS ? il[i + 6] : -1;
						if (index >= 0) {
							try {
								FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
								if (read(m, il, il[i + 5] == LdlocS ? i + 7 : i + 6) && f.DeclaringType == t && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
								    && (f.GetValue(ctrl) as System.Collections.ICollection)?.Count == 0)
									looped.Add(new KeyValuePair<FieldInfo, int>(f, index));
							} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
								// not an instruction start
							}
						}
						if (i + 11 <= il.Length && il[i + 5] == LdcI4_0 + 1 && il[i + 6] == Callvirt) {
							try {
								FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
								if (f.DeclaringType == t && f.FieldType == typeof(GameObject) && m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 7)).Name == "SetActive")
									shown = (GameObject)f.GetValue(ctrl);
							} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
								// not an instruction start
							}
						}
						int place = il[i + 5] >= LdcI4_0 && il[i + 5] <= LdcI4_8 ? il[i + 5] - LdcI4_0 : il[i + 5] == LdcI4S ? il[i + 6] : -1;
						int next = il[i + 5] == LdcI4S ? i + 7 : i + 6;
						if (place < 0 || next + 5 > il.Length)
							continue;
						try {
							FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
							if (read(m, il, next) && f.DeclaringType == t && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
							    && (f.GetValue(ctrl) as System.Collections.ICollection)?.Count == 0) {
								if (!highest.ContainsKey(f) || highest[f] < place)
									highest[f] = place;
								if (shown != null && !strips.ContainsKey(f.Name + "_" + place))
									strips[f.Name + "_" + place] = shown;
							}
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
					foreach (KeyValuePair<FieldInfo, int> loop in looped) {
						if (bounds.ContainsKey(loop.Value) && (!highest.ContainsKey(loop.Key) || highest[loop.Key] < bounds[loop.Value] - 1))
							highest[loop.Key] = bounds[loop.Value] - 1;
					}
				}
				foreach (KeyValuePair<FieldInfo, int> h in highest) {
					FieldInfo f = h.Key;
					Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
					if (element != typeof(GameObject) && !isHolder(element) && (!typeof(Component).IsAssignableFrom(element) || element.IsAbstract || typeof(Control).IsAssignableFrom(element)))
						continue;
					if (isHolder(element))
						holderCounts[element] = h.Value + 1;
					fillItems(go, t, ctrl, f, element, h.Value + 1, strips);
				}
			}
		}

		/// <summary>
		/// Sets the list or array field f to count items: children named after the field and the place
		/// ("Tabs_11"), inside the strip of that place where there is one, carrying the component, or for a
		/// [Serializable] holder class (EquipItemCard), a holder whose objects are under the item's object.
		/// </summary>
		static void fillItems(GameObject go, Type t, Control ctrl, FieldInfo f, Type element, int count, Dictionary<string, GameObject> strips) {
			Array items = Array.CreateInstance(element, count);
			for (int i = 0; i < count; i++) {
				GameObject strip;
				GameObject item = child(strips.TryGetValue(f.Name + "_" + i, out strip) ? strip : go, objectName(childName(f.Name)) + "_" + i);
				items.SetValue(element == typeof(GameObject) ? item : isHolder(element) ? holder(t, element, item, item, null, 0) : (object)item.AddComponent(element), i);
			}
			f.SetValue(ctrl, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
		}

		/// <summary>The count of the items of a holder class where a control's code reads them up to a place.</summary>
		static readonly Dictionary<Type, int> holderCounts = new Dictionary<Type, int>();

		/// <summary>
		/// A list of a holder class that its control's code reads at no place it bounds
		/// (UserProfileEnemyControl.Slots[item.Key - 1], an equipped item's slot) holds as many items as
		/// another control's list of that class that its code bounds (UserProfileControl.Slots: the six slots).
		/// </summary>
		static void sameHolderCounts(List<Control> prefabs) {
			foreach (Control prefab in prefabs) {
				foreach (Control ctrl in prefab.GetComponentsInChildren<Control>(true)) {
					for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(Members)) {
							int count;
							Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
							if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && element != null && holderCounts.TryGetValue(element, out count)
							    && (f.GetValue(ctrl) as System.Collections.ICollection)?.Count == 0)
								fillItems(ctrl.gameObject, t, ctrl, f, element, count, new Dictionary<string, GameObject>());
						}
					}
				}
			}
		}

		/// <summary>
		/// The loops' bounds on their indexes (i &lt; 6: ldloc i, ldc.i4.6, clt or blt), by local.
		/// </summary>
		static Dictionary<int, int> loopBounds(byte[] il) {
			Dictionary<int, int> bounds = new Dictionary<int, int>();
			for (int i = 0; il != null && i + 7 <= il.Length; i++) {
				int local = il[i] >= Ldloc0 && il[i] <= Ldloc0 + 3 ? il[i] - Ldloc0 : il[i] == LdlocS ? il[i + 1] : -1;
				int bound = local < 0 ? -1 : constantAt(il, il[i] == LdlocS ? i + 2 : i + 1);
				int after = bound < 0 ? -1 : (il[i] == LdlocS ? i + 2 : i + 1) + (il[i + (il[i] == LdlocS ? 2 : 1)] == LdcI4S ? 2 : 1);
				if (bound > 0 && after + 2 <= il.Length && (il[after] == 0xFE && il[after + 1] == Clt || il[after] == Blt || il[after] == BltS))
					bounds[local] = bound;
			}
			return bounds;
		}

		/// <summary>
		/// The children the code reads of an object of its fields at a loop's index, up to the loop's bound
		/// (goMaterialsGrid.GetComponent&lt;UIGrid&gt;().GetChild(i) with i &lt; 5), carrying what it asks of them
		/// (GetChild(i).GetComponent&lt;MaterialCard&gt;()).
		/// </summary>
		static void childrenRead(Control ctrl, int nesting) {
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					Dictionary<int, int> bounds = loopBounds(il);
					Dictionary<GameObject, int> read = new Dictionary<GameObject, int>();
					Dictionary<GameObject, Type> asked = new Dictionary<GameObject, Type>();
					for (int i = 0; il != null && i + 12 <= il.Length; i++) {
						try {
							if (il[i] != Ldfld || !(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) is FieldInfo f) || f.DeclaringType != t)
								continue;
							int j = i + 5;
							while (j + 6 <= il.Length && (il[j] == Call || il[j] == Callvirt) && m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)).Name != "GetChild")
								j += 5;
							int local = il[j] >= Ldloc0 && il[j] <= Ldloc0 + 3 ? il[j] - Ldloc0 : il[j] == LdlocS ? il[j + 1] : -1;
							j += il[j] == LdlocS ? 2 : 1;
							object value = f.GetValue(ctrl);
							GameObject holder = value as GameObject ?? (value as Component)?.gameObject;
							if (local < 0 || !bounds.ContainsKey(local) || holder == null || j + 5 > il.Length || il[j] != Callvirt
							    || m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)).Name != "GetChild")
								continue;
							read[holder] = Math.Max(bounds[local], read.ContainsKey(holder) ? read[holder] : 0);
							MethodBase next = j + 10 <= il.Length && il[j + 5] == Callvirt ? m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 6)) : null;
							if (next != null && next.Name == "GetComponent" && next.IsGenericMethod)
								asked[holder] = next.GetGenericArguments()[0];
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
					foreach (KeyValuePair<GameObject, int> r in read) {
						Type component;
						asked.TryGetValue(r.Key, out component);
						for (int c = r.Key.transform.childCount; c < r.Value; c++) {
							GameObject item = child(r.Key, (component?.Name ?? r.Key.name) + "_" + c);
							if (component != null && typeof(Control).IsAssignableFrom(component) && nesting < MaxNesting)
								part(item, component, ctrl, nesting);
							else if (component != null && typeof(Component).IsAssignableFrom(component) && !typeof(Control).IsAssignableFrom(component))
								item.AddComponent(component);
						}
					}
				}
			}
		}

		/// <summary>
		/// Whether the instruction at i reads an item of a list or array (ldelem.ref, get_Item).
		/// </summary>
		static bool read(MethodBase m, byte[] il, int i) {
			return i + 5 <= il.Length && (il[i] == LdelemRef || il[i] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)).Name == "get_Item");
		}

		/// <summary>
		/// The levels a list read at a level's place holds: VIP levels, the only ones read so, go to 10
		/// (VipExt.checkNeedBuyPrestige: prestige follows simple level 10).
		/// </summary>
		const int Levels = 10;

		/// <summary>
		/// Each serialized field of a [Serializable] class of the game (a holder of references, as
		/// LinkedGameObjects) gets an instance, as Unity's serializer gives it (see holder).
		/// </summary>
		static void holders(GameObject go, Control ctrl) {
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || !isHolder(f.FieldType) || f.GetValue(ctrl) != null)
						continue;
					f.SetValue(ctrl, holder(t, f.FieldType, go, null, childName(f.Name), 0));
				}
			}
		}

		static bool isHolder(Type h) {
			return h.IsClass && h.Assembly == typeof(Control).Assembly && !typeof(Component).IsAssignableFrom(h) && h.IsDefined(typeof(SerializableAttribute), false);
		}

		const int MaxHolderNesting = 3;

		/// <summary>
		/// An instance of the holder class h whose GameObject and component fields name children of at made
		/// by the engine's rule for a field, carrying what the control's code (of type t) and the holder's
		/// own code ask of them (go.GetComponent&lt;UIButton&gt;()); a field of a nested holder class (a
		/// Record of Common) gets its own instance, its objects under a child of own, the holder's object
		/// (made when first needed as the child name of at), named after the field.
		/// </summary>
		static object holder(Type t, Type h, GameObject at, GameObject own, string name, int nesting) {
			object made = Activator.CreateInstance(h);
			foreach (FieldInfo r in h.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				Type rt = r.FieldType;
				if (rt == typeof(GameObject))
					r.SetValue(made, child(at, childName(r.Name)));
				else if (typeof(Component).IsAssignableFrom(rt) && !rt.IsAbstract && !typeof(Control).IsAssignableFrom(rt)) {
					GameObject c = child(at, childName(r.Name));
					r.SetValue(made, c.GetComponent(rt) ?? c.AddComponent(rt));
				} else if (nesting < MaxHolderNesting && isHolder(rt) && r.GetValue(made) == null) {
					own = own ?? child(at, name);
					GameObject nested = child(own, childName(r.Name));
					r.SetValue(made, holder(t, rt, nested, nested, null, nesting + 1));
				}
			}
			// what the control's code asks of the holder's objects (linked.LinkVertical.GetComponent<UISprite>()), and its own code
			List<Asked> asks = componentsAsked(t, h);
			asks.AddRange(componentsAsked(h));
			foreach (Asked asked in asks) {
				object value = asked.field?.GetValue(made);
				GameObject target = value as GameObject ?? (value as Component)?.gameObject;
				if (target != null && !asked.parent && !asked.component.IsAbstract && !typeof(Control).IsAssignableFrom(asked.component)
				    && typeof(Component).IsAssignableFrom(asked.component) && target.GetComponent(asked.component) == null)
					target.AddComponent(asked.component);
			}
			return made;
		}

		/// <summary>
		/// A window among the registered controls whose public SetWindow() no code calls is the page of a tab:
		/// its tab's toggle sets it up when it changes (onChange) and shows it while on (UIToggledObjects). Its
		/// tab is the place of the control's toggle list that the code switches on for the tab number it shows
		/// the window for (if (_activeTabNum == 3) tabs[4].value = true; and if (_activeTabNum == 3)
		/// marketSellWindow...ShowControl(): a compare counts in the branch it guards, not in its else); several
		/// windows of one number take its places in code order. The
		/// one window the code shows for a number, where it has no SetWindow() (if (_activeTabNum == 1)
		/// buildingInfoWindow.ShowControl()), is shown while any of that number's toggles is on, each of them the
		/// button of the handler that shows it (tabInfoClick); a toggle the code hands a handler as its object
		/// (tabHireClick(tabs[12].gameObject)) is that handler's button.
		/// </summary>
		static void pages(Control ctrl) {
			// (field compared, its number) to the places switched on and to the windows shown for it
			Dictionary<string, List<Component>> places = new Dictionary<string, List<Component>>();
			Dictionary<string, List<Control>> windows = new Dictionary<string, List<Control>>();
			// a window to the click handler that shows it
			Dictionary<Control, string> shownBy = new Dictionary<Control, string>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					// each compare of a field with its number ("_activeTabNum=1") and the branch it guards, where it holds
					List<KeyValuePair<string, int[]>> compared = new List<KeyValuePair<string, int[]>>();
					for (int i = 0; il != null && i + 12 <= il.Length; i++) {
						if (il[i] != Ldfld)
							continue;
						try {
							FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
							int number = il[i + 5] >= LdcI4_0 && il[i + 5] <= LdcI4_8 ? il[i + 5] - LdcI4_0 : il[i + 5] == LdcI4S ? il[i + 6] : -1;
							int next = il[i + 5] == LdcI4S ? i + 7 : i + 6;
							if (f.DeclaringType != t || number < 0 && !typeof(Control).IsAssignableFrom(f.FieldType))
								continue;
							int[] guarded = f.FieldType == typeof(int) ? branch(il, next) : null;
							string last = compared.FindLast(c => c.Value[0] <= i && i < c.Value[1]).Key;
							if (guarded != null) {
								compared.Add(new KeyValuePair<string, int[]>(f.Name + "=" + number, guarded));
							} else if (last != null && next + 11 <= il.Length && il[next] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, next + 1)).Name == "get_Item"
							           && il[next + 5] == LdcI4_0 + 1 && il[next + 6] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, next + 7)).Name == "set_value"
							           && f.GetValue(ctrl) is List<UIToggle> toggles && number < toggles.Count) {
								listAt(places, last).Add(toggles[number]);
							} else if (next + 15 <= il.Length && il[next] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, next + 1)).Name == "get_Item"
							           && il[next + 5] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, next + 6)).Name == "get_gameObject"
							           && il[next + 10] == Call && m.Module.ResolveMethod(BitConverter.ToInt32(il, next + 11)) is MethodInfo handler && isHandler(handler)
							           && f.GetValue(ctrl) is List<UIToggle> handed && number < handed.Count) {
								tabButton(ctrl, handed[number], handler.Name);
							} else if (typeof(Control).IsAssignableFrom(f.FieldType)) {
								// window[.setParentControl(this)].ShowControl()
								for (int j = i + 5; j + 5 <= il.Length && j < i + 12; j += il[j] == Ldarg0 ? 1 : 5) {
									if (il[j] == Ldarg0)
										continue;
									if (il[j] != Callvirt)
										break;
									if (m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)).Name == nameof(Control.ShowControl)) {
										Control shown = ctrl.getRegisteredControls().Find(f.FieldType.IsInstanceOfType);
										if (shown != null && m is MethodInfo click && isHandler(click))
											shownBy[shown] = click.Name;
										foreach (KeyValuePair<string, int[]> c in compared)
											if (shown != null && c.Value[0] <= i && i < c.Value[1] && !listAt(windows, c.Key).Contains(shown))
												listAt(windows, c.Key).Add(shown);
										break;
									}
								}
							}
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
			}
			foreach (KeyValuePair<string, List<Component>> tab in places) {
				List<Control> shown;
				for (int i = 0; windows.TryGetValue(tab.Key, out shown) && i < shown.Count && i < tab.Value.Count; i++) {
					MethodInfo setWindow = shown[i].GetType().GetMethod("SetWindow", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
					if (setWindow == null || calledByCode(setWindow))
						continue;
					page((UIToggle)tab.Value[i], shown[i], setWindow);
				}
				// the one window shown for a number that has no SetWindow() (buildingInfoWindow for tab number 1)
				if (windows.TryGetValue(tab.Key, out shown) && shown.Count == 1 && shown[0].GetType().GetMethod("SetWindow", Type.EmptyTypes) == null)
					foreach (Component toggle in tab.Value) {
						(toggle.GetComponent<UIToggledObjects>() ?? toggle.gameObject.AddComponent<UIToggledObjects>()).activate.Add(shown[0].gameObject);
						if (shownBy.ContainsKey(shown[0]))
							tabButton(ctrl, toggle, shownBy[shown[0]]);
					}
			}
			// A window no tab number shows is the page of the last tab of the strip named after it (goTabsHospital:
			// HospitalWoundedWindow; the strip's first tab is the building's info, tab number 1).
			foreach (Control window in ctrl.getRegisteredControls()) {
				MethodInfo setWindow = window.GetType().GetMethod("SetWindow", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
				if (setWindow == null || calledByCode(setWindow) || Array.Exists(ctrl.GetComponentsInChildren<UIToggledObjects>(true), p => p.activate.Contains(window.gameObject)))
					continue;
				foreach (Transform strip in ctrl.GetComponentsInChildren<Transform>(true)) {
					UIToggle[] strips = strip.name.StartsWith(Strip, StringComparison.Ordinal) && strip.name.Length > Strip.Length
						&& window.GetType().Name.StartsWith(strip.name.Substring(Strip.Length), StringComparison.Ordinal) ? strip.GetComponentsInChildren<UIToggle>(true) : new UIToggle[0];
					if (strips.Length > 1)
						page(strips[strips.Length - 1], window, setWindow);
				}
			}
		}

		const string Strip = "Tabs";

		/// <summary>
		/// The code a compare at il[at] guards, from its branch to the branch's target (ceq, [stloc, ldloc,]
		/// brfalse; or bne.un), where the compare holds; null where it guards no branch.
		/// </summary>
		static int[] branch(byte[] il, int at) {
			if (at + 11 > il.Length)
				return null;
			int j = at;
			bool ceq = il[j] == 0xFE && il[j + 1] == Ceq;
			if (ceq) {
				j += 2;
				j += il[j] >= Stloc0 && il[j] <= Stloc0 + 3 ? 1 : il[j] == StlocS ? 2 : 0;
				j += il[j] >= Ldloc0 && il[j] <= Ldloc0 + 3 ? 1 : il[j] == LdlocS ? 2 : 0;
			}
			bool near = il[j] == (ceq ? BrfalseS : BneUnS);
			if (!near && il[j] != (ceq ? Brfalse : BneUn))
				return null;
			int start = j + (near ? 2 : 5);
			return new[] { start, start + (near ? (sbyte)il[j + 1] : BitConverter.ToInt32(il, j + 1)) };
		}

		/// <summary>
		/// Each case of onSelectTab's switch on the tab number (or of its if (2 == tabId)) has a page, "Page_" and
		/// its number, that the tab of that number shows: the objects of the fields the case uses, itself or in the control's methods it
		/// calls (UserProfileControl case 3, fillInventory: goInventoryScrollView, goInventoryTable), and the
		/// buttons whose handler, and the labels whose getter, itself or in a method it calls, uses such a field
		/// that the code never sets (visorClick: showWearItem reads _dressedItems, which case 2's setWearEquip
		/// fills; not the user that UpdateControl sets), or sets only in a lambda (researchButtonClick,
		/// getCostValueText: _selectedCard, which case 4's fillTalents reads and OnToggleControl sets to the talent
		/// card chosen). A field more cases use is on no page (goBlueBG); an object the page takes goes
		/// with the control's child that holds it. Built once the holder lists are filled (Slots).
		/// </summary>
		static void casePages(Control ctrl) {
			Type type = ctrl.GetType();
			MethodInfo select = type.GetMethod("onSelectTab", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(UIToggle) }, null);
			byte[] il = select?.GetMethodBody()?.GetILAsByteArray();
			// each field a case uses to its number, or 0 where more cases use it
			Dictionary<FieldInfo, int> caseOf = new Dictionary<FieldInfo, int>();
			foreach (KeyValuePair<int, int[]> c in il != null ? cases(il) : new Dictionary<int, int[]>()) {
				foreach (FieldInfo f in used(type, select, c.Value[0], c.Value[1], true))
					caseOf[f] = caseOf.TryGetValue(f, out int other) && other != c.Key ? 0 : c.Key;
			}
			Dictionary<GameObject, int> pageOf = new Dictionary<GameObject, int>();
			foreach (KeyValuePair<FieldInfo, int> f in caseOf) {
				object value = f.Key.GetValue(ctrl);
				List<object> items = new List<object>();
				foreach (object item in f.Value > 0 ? value as System.Collections.IList ?? new[] { value } : new object[0]) {
					items.Add(item);
					// a holder's objects (Slots[i]: EquipItemCard's Icon, Selected, ...)
					foreach (FieldInfo r in item != null && isHolder(item.GetType()) ? item.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public) : new FieldInfo[0])
						items.Add(r.GetValue(item));
				}
				foreach (object item in items) {
					GameObject o = item as GameObject ?? (item as Component)?.gameObject;
					if (o != null && o != ctrl.gameObject)
						pageOf[o] = f.Value;
				}
			}
			List<Component> readers = new List<Component>(ctrl.GetComponentsInChildren<ButtonClick>(true));
			readers.AddRange(ctrl.GetComponentsInChildren<ManagedLabel>(true));
			foreach (Component reader in caseOf.Count > 0 ? readers : new List<Component>()) {
				ManagedLabel label = reader as ManagedLabel;
				MethodInfo handler = label != null ? type.GetMethod(ManagedLabel.TextMethodName(label.name), BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(ManagedLabel) }, null)
					: type.GetMethod(char.ToLowerInvariant(reader.name[0]) + reader.name.Substring(1) + ButtonClick.ClickMethodSuffix, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(GameObject) }, null);
				List<FieldInfo> fields = handler == null || (label != null ? label.ctrl : ((ButtonClick)reader).ctrl) != ctrl ? new List<FieldInfo>() : used(type, handler, 0, int.MaxValue, true);
				List<int> cases = fields.FindAll(f => caseOf.TryGetValue(f, out int c) && c > 0 && !storedByCode(type, f, false)).ConvertAll(f => caseOf[f]);
				if (cases.Count > 0 && cases.TrueForAll(c => c == cases[0]) && !pageOf.ContainsKey(reader.gameObject))
					pageOf[reader.gameObject] = cases[0];
			}
			foreach (KeyValuePair<GameObject, int> o in pageOf) {
				Transform top = o.Key.transform;
				while (top.parent != null && top.parent != ctrl.transform)
					top = top.parent;
				if (top.parent == null || top.name.StartsWith(Page, StringComparison.Ordinal))
					continue;
				top.SetParent(child(ctrl.gameObject, Page + o.Value).transform, false);
			}
			// each page, its case's or a line of Inside's (AllianceCreateControl's Page_1), is shown by the tab of its number
			foreach (Component tab in listed<UIToggle>(ctrl)) {
				GameObject page = tab.name.StartsWith("Tab_", StringComparison.Ordinal) ? ctrl.transform.Find(Page + tab.name.Substring("Tab_".Length))?.gameObject : null;
				UIToggledObjects shown = page != null ? tab.GetComponent<UIToggledObjects>() ?? tab.gameObject.AddComponent<UIToggledObjects>() : null;
				if (shown != null && !shown.activate.Contains(page))
					shown.activate.Add(page);
			}
		}

		const string Page = "Page_";

		/// <summary>
		/// The cases of a switch on a number in il, each number to where its code begins and ends: a switch
		/// instruction (ldc.i4.1, sub, switch: cases 1 to n) or, for a few cases, compares (ldloc, ldc.i4 n, beq);
		/// a case ends where another begins or where the br after the switch or a compare goes. With fields, a
		/// field's compare with a number (if (2 == tabId)) is a case too, the code its branch guards.
		/// </summary>
		static Dictionary<int, int[]> cases(byte[] il, bool fields = true) {
			Dictionary<int, int> starts = new Dictionary<int, int>();
			List<int> bounds = new List<int>();
			for (int i = 0; i + 7 <= il.Length; i++) {
				int at = il[i] >= Ldloc0 && il[i] <= Ldloc0 + 3 ? i + 1 : il[i] == LdlocS ? i + 2 : -1, after = -1;
				int n = il[i] == LdcI4_0 + 1 && il[i + 1] == Sub && il[i + 2] == Switch ? BitConverter.ToInt32(il, i + 3) : 0;
				if (n > 0 && n < il.Length) {
					after = i + 7 + 4 * n;
					for (int k = 0; k < n && after <= il.Length; k++)
						starts[k + 1] = after + BitConverter.ToInt32(il, i + 7 + 4 * k);
				} else if (at > 0 && at + 6 <= il.Length && il[at] > LdcI4_0 && il[at] <= LdcI4_8 && (il[at + 1] == BeqS || il[at + 1] == Beq)) {
					after = il[at + 1] == BeqS ? at + 3 : at + 6;
					starts[il[at] - LdcI4_0] = after + (il[at + 1] == BeqS ? (sbyte)il[at + 2] : BitConverter.ToInt32(il, at + 2));
				} else if (fields && (il[i] > LdcI4_0 && il[i] <= LdcI4_8 && il[i + 1] == Ldarg0 && il[i + 2] == Ldfld || il[i] == Ldarg0 && il[i + 1] == Ldfld && il[i + 6] > LdcI4_0 && il[i + 6] <= LdcI4_8)) {
					// if (2 == tabId): the branch the compare guards
					int[] guarded = branch(il, i + 7);
					if (guarded != null) {
						starts[il[i] == Ldarg0 ? il[i + 6] - LdcI4_0 : il[i] - LdcI4_0] = guarded[0];
						bounds.Add(guarded[1]);
					}
				}
				if (after > 0 && after + 5 <= il.Length && (il[after] == BrS || il[after] == Br))
					bounds.Add(il[after] == BrS ? after + 2 + (sbyte)il[after + 1] : after + 5 + BitConverter.ToInt32(il, after + 1));
			}
			bounds.AddRange(starts.Values);
			Dictionary<int, int[]> ranges = new Dictionary<int, int[]>();
			foreach (KeyValuePair<int, int> c in starts) {
				int end = il.Length;
				foreach (int b in bounds)
					end = b > c.Value && b < end ? b : end;
				ranges[c.Key] = new[] { c.Value, end };
			}
			return ranges;
		}

		/// <summary>
		/// The fields of the control's own classes that il[start..end) of method reads or sets, and with calls
		/// those the control's methods it calls there do.
		/// </summary>
		static List<FieldInfo> used(Type type, MethodBase method, int start, int end, bool calls) {
			List<FieldInfo> fields = new List<FieldInfo>();
			byte[] il = method.GetMethodBody()?.GetILAsByteArray();
			for (int i = start; il != null && i < end && i + 5 <= il.Length; i++) {
				try {
					MemberInfo member = il[i] == Ldfld || il[i] == Ldflda || il[i] == Stfld ? method.Module.ResolveField(BitConverter.ToInt32(il, i + 1))
						: calls && (il[i] == Call || il[i] == Callvirt) ? method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) : null;
					if (member == null || member.DeclaringType == typeof(Control) || !typeof(Control).IsAssignableFrom(member.DeclaringType) || !member.DeclaringType.IsAssignableFrom(type))
						continue;
					if (member is FieldInfo f)
						fields.Add(f);
					else
						fields.AddRange(used(type, (MethodBase)member, 0, int.MaxValue, false));
				} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
					// not an instruction start
				}
			}
			return fields;
		}

		static bool isHandler(MethodInfo m) {
			ParameterInfo[] p = m.GetParameters();
			return m.Name.EndsWith(ButtonClick.ClickMethodSuffix, StringComparison.Ordinal) && m.ReturnType == typeof(bool) && p.Length == 1 && p[0].ParameterType == typeof(GameObject);
		}

		/// <summary>
		/// The toggle is the button of the handler (tabHireClick: TabHire), in place of the one made for it: its
		/// click switches the tab and calls the handler.
		/// </summary>
		static void tabButton(Control ctrl, Component toggle, string handler) {
			string name = objectName(handler.Substring(0, handler.Length - ButtonClick.ClickMethodSuffix.Length));
			foreach (ButtonClick made in ctrl.GetComponentsInChildren<ButtonClick>(true)) {
				if (made.name == name && made.ctrl == ctrl && made.GetComponent<UIToggle>() == null)
					UnityEngine.Object.DestroyImmediate(made.gameObject);
			}
			toggle.gameObject.name = name;
			(toggle.GetComponent<ButtonClick>() ?? toggle.gameObject.AddComponent<ButtonClick>()).ctrl = ctrl;
			if (toggle.GetComponent<UIWidget>() == null)
				toggle.gameObject.AddComponent<UISprite>();
		}

		/// <summary>The toggle sets the window up when it changes and shows it while on.</summary>
		static void page(UIToggle toggle, Control window, MethodInfo setWindow) {
			EventDelegate.Add(toggle.onChange, new EventDelegate(window, setWindow.Name));
			(toggle.GetComponent<UIToggledObjects>() ?? toggle.gameObject.AddComponent<UIToggledObjects>()).activate.Add(window.gameObject);
		}

		static List<T> listAt<T>(Dictionary<string, List<T>> lists, string key) {
			if (!lists.ContainsKey(key))
				lists[key] = new List<T>();
			return lists[key];
		}

		static readonly Dictionary<MethodInfo, bool> called = new Dictionary<MethodInfo, bool>();

		/// <summary>
		/// Whether a method of the game calls method.
		/// </summary>
		static bool calledByCode(MethodInfo method) {
			if (!called.ContainsKey(method)) {
				called[method] = false;
				foreach (Type t in method.Module.GetTypes()) {
					foreach (MethodBase m in t.GetMethods(Members | BindingFlags.Static)) {
						byte[] il = m.GetMethodBody()?.GetILAsByteArray();
						for (int i = 0; il != null && i + 5 <= il.Length && !called[method]; i++)
							called[method] = (il[i] == Call || il[i] == Callvirt) && BitConverter.ToInt32(il, i + 1) == method.MetadataToken;
					}
				}
			}
			return called[method];
		}

		const int TabCount = 4;
		const byte Switch = 0x45;

		/// <summary>
		/// The tabs of a control that has onSelectTab(UIToggle): in each empty serialized list or array of
		/// toggles one toggle a tab, in a toggle group of its own numbered as the code numbers groups
		/// (Control.tabGroups), the first on; as many grids in each of grids; tab i shows grid i (and the page of
		/// its case, casePages). The tabs are
		/// the cases of the code's switch on the tab number (TreasureControl.FillGrid: 1 to 5), or TabCount.
		/// </summary>
		static void tabs(GameObject go, Control ctrl) {
			MethodInfo select = ctrl.GetType().GetMethod("onSelectTab", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(UIToggle) }, null);
			if (select == null)
				return;
			int count = tabCount(ctrl.GetType(), select);
			List<FieldInfo> toggles = new List<FieldInfo>(), grids = new List<FieldInfo>();
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || (f.GetValue(ctrl) as System.Collections.ICollection)?.Count != 0)
						continue;
					Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
					if (element == typeof(UIToggle))
						toggles.Add(f);
					else if (element == typeof(UIGrid))
						grids.Add(f);
				}
			}
			foreach (FieldInfo f in grids)
				fillList(ctrl, f, count, i => child(go, objectName(childName(f.Name)) + "_" + i).AddComponent<UIGrid>());
			FieldInfo groups = typeof(Control).GetField("tabGroups", BindingFlags.Static | BindingFlags.NonPublic);
			foreach (FieldInfo f in toggles) {
				int group = (int)groups.GetValue(null) + 1;
				groups.SetValue(null, group);
				fillList(ctrl, f, count, i => {
					GameObject tab = child(go, "Tab_" + i);
					UIToggle toggle = tab.AddComponent<UIToggle>();
					toggle.group = group;
					toggle.startsActive = i == 1;
					EventDelegate.Add(toggle.onChange, new EventDelegate(ctrl, "onSelectTab", toggle));
					UIToggledObjects page = tab.AddComponent<UIToggledObjects>();
					foreach (FieldInfo g in grids)
						page.activate.Add(((Component)((System.Collections.IList)g.GetValue(ctrl))[i - 1]).gameObject);
					return toggle;
				});
			}
		}

		/// <summary>
		/// The last case of a switch on the tab number (ldc.i4.1, sub, switch n: cases 1 to n; or compares, as
		/// UserProfileEnemyControl's two) in onSelectTab, with its compares of a field with a number
		/// (AllianceCreateControl: if (2 == tabId)), or in a method that reads a field it, or the control's
		/// override of a method it calls, stores (CraftEquipmentControl.FillGrid: _currentTab 1 to 5), or TabCount.
		/// </summary>
		static int tabCount(Type type, MethodInfo select) {
			List<FieldInfo> stored = new List<FieldInfo>();
			List<MethodBase> methods = new List<MethodBase> { select };
			int count = 0;
			// onSelectTab and the control's own overrides of what it calls (FillGridWithData(tabId, ...))
			List<MethodBase> selecting = new List<MethodBase> { select };
			byte[] code = select.GetMethodBody()?.GetILAsByteArray();
			for (int i = 0; code != null && i + 5 <= code.Length; i++) {
				try {
					MethodBase call = code[i] == Call || code[i] == Callvirt ? select.Module.ResolveMethod(BitConverter.ToInt32(code, i + 1)) : null;
					MethodInfo own = call != null && call.IsVirtual ? type.GetMethod(call.Name, Members, null, Array.ConvertAll(call.GetParameters(), p => p.ParameterType), null) : null;
					if (own != null && !selecting.Contains(own))
						selecting.Add(own);
				} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
					// not an instruction start
				}
			}
			for (int pass = 0; pass < 2; pass++) {
				foreach (MethodBase m in pass == 0 ? selecting.ToArray() : type.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					for (int i = 0; il != null && i + 7 <= il.Length; i++) {
						try {
							if (pass == 0 && il[i] == Stfld && m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)).FieldType == typeof(int))
								stored.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)));
							else if (pass == 1 && il[i] == Ldfld && stored.Contains(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1))) && !methods.Contains(m))
								methods.Add(m);
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
			}
			foreach (MethodBase m in methods) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				foreach (KeyValuePair<int, int[]> c in il != null ? cases(il, m == select) : new Dictionary<int, int[]>())
					count = Math.Max(count, c.Key);
			}
			return count > 0 ? count : TabCount;
		}

		/// <summary>
		/// Sets the list or array field to count items made by make(1) to make(count).
		/// </summary>
		static void fillList(Control ctrl, FieldInfo f, int count, Func<int, Component> make) {
			Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			Array items = Array.CreateInstance(element, count);
			for (int i = 1; i <= count; i++)
				items.SetValue(make(i), i - 1);
			f.SetValue(ctrl, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
		}

		static Control part(GameObject go, Type type, Control parent, int nesting) {
			Control ctrl = (Control)go.AddComponent(type);
			ctrl.initialize(null);
			Control.Link(ctrl, parent, parent);
			fill(go, ctrl, nesting + 1);
			toggled(ctrl, parent);
			return ctrl;
		}

		/// <summary>
		/// A control whose own object is a toggle (a selectable card) tells of its change to the
		/// OnControlToggle(UIToggle) of the card itself or, where only its parent has one, of the parent. A
		/// card's own prefab puts its toggle in a group of its own, numbered as tabs() numbers groups, so the
		/// cards the code makes of it in a grid exclude each other (where the code sets no group itself).
		/// </summary>
		static void toggled(Control ctrl, Control parent) {
			UIToggle toggle = ctrl.GetComponent<UIToggle>();
			if (toggle == null || toggle.onChange.Count > 0)
				return;
			if (parent == null) {
				FieldInfo groups = typeof(Control).GetField("tabGroups", BindingFlags.Static | BindingFlags.NonPublic);
				groups.SetValue(null, toggle.group = (int)groups.GetValue(null) + 1);
			}
			Control target = handlesToggle(ctrl) ? ctrl : parent != null && handlesToggle(parent) ? parent : null;
			if (target != null)
				EventDelegate.Add(toggle.onChange, new EventDelegate(target, nameof(Control.OnControlToggle), toggle));
		}

		static bool handlesToggle(Control ctrl) {
			return ctrl.GetType().GetMethod(nameof(Control.OnControlToggle), new[] { typeof(UIToggle) }).DeclaringType != typeof(Control);
		}

		struct Asked {
			public FieldInfo field;
			public bool parent;
			public Type component;
		}

		/// <summary>
		/// The GameObject and component fields of type whose object, or that object's parent, its code asks
		/// for a component: an ldfld of the field, then calls of get_gameObject, get_transform and at most
		/// one get_parent, then GetComponent&lt;T&gt;(); and the components it asks of its own object (field
		/// null): this, then calls of get_gameObject and get_transform, then GetComponent&lt;T&gt;().
		/// </summary>
		static List<Asked> componentsAsked(Type type, Type declaring = null) {
			List<Asked> found = new List<Asked>();
			List<KeyValuePair<FieldInfo, FieldInfo>> copies = new List<KeyValuePair<FieldInfo, FieldInfo>>();
			List<MethodBase> methods = new List<MethodBase>(type.GetMethods(Members | BindingFlags.Static));
			foreach (Type nested in type.GetNestedTypes(BindingFlags.NonPublic))
				methods.AddRange(nested.GetMethods(Members | BindingFlags.Static));
			foreach (MethodBase m in methods) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i + 10 <= il.Length; i++) {
					if (il[i] != Ldfld && (il[i] != Ldarg0 || m.IsStatic))
						continue;
					try {
						FieldInfo f = il[i] == Ldarg0 ? null : m.Module.ResolveField(BitConverter.ToInt32(il, i + 1));
						if (f != null && il[i + 5] == Stfld)
							copies.Add(new KeyValuePair<FieldInfo, FieldInfo>(f, m.Module.ResolveField(BitConverter.ToInt32(il, i + 6))));
						if (f != null && (f.DeclaringType != (declaring ?? type) || f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)))
							continue;
						int parents = f == null ? 1 : 0;
						for (int j = i + (f == null ? 1 : 5); j + 5 <= il.Length && (il[j] == Callvirt || il[j] == Call) && parents < 2; j += 5) {
							MethodBase call = m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1));
							if (call.Name == "get_parent")
								parents++;
							else if (call.Name == "GetComponent" && call.IsGenericMethod && (call.DeclaringType == typeof(GameObject) || call.DeclaringType == typeof(Component))) {
								found.Add(new Asked { field = f, parent = f != null && parents == 1, component = call.GetGenericArguments()[0] });
								break;
							} else if (f != null && j == i + 5 && call.IsStatic && call.Module == m.Module) {
								// handed to a method that asks it for a component (KHAWUIHelper.SetSpriteGrayForScroll(b, goIcon))
								foreach (Type c in askedOfLast(call))
									found.Add(new Asked { field = f, component = c });
								break;
							} else if (call.Name != "get_gameObject" && call.Name != "get_transform")
								break;
						}
					} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
						// not an instruction start: the bytes only looked like one
					}
				}
			}
			// What it asks of a field it set from another field (_selectedContent = goContent1) the other's object carries.
			foreach (KeyValuePair<FieldInfo, FieldInfo> copy in copies) {
				foreach (Asked asked in found.ToArray()) {
					if (asked.field == copy.Value && copy.Key.DeclaringType == asked.field.DeclaringType)
						found.Add(new Asked { field = copy.Key, parent = asked.parent, component = asked.component });
				}
			}
			return found;
		}

		/// <summary>
		/// The components a static method asks of its last parameter, a GameObject: ldarg of it, then
		/// GetComponent&lt;T&gt;().
		/// </summary>
		static List<Type> askedOfLast(MethodBase method) {
			List<Type> found = new List<Type>();
			ParameterInfo[] p = method.GetParameters();
			byte[] il = method.GetMethodBody()?.GetILAsByteArray();
			if (p.Length == 0 || p[p.Length - 1].ParameterType != typeof(GameObject))
				return found;
			int arg = p.Length - 1;
			for (int i = 0; il != null && i + 7 <= il.Length; i++) {
				int next = arg <= 3 && il[i] == Ldarg0 + arg ? i + 1 : il[i] == LdargS && il[i + 1] == arg ? i + 2 : -1;
				if (next < 0 || il[next] != Call && il[next] != Callvirt)
					continue;
				try {
					MethodBase call = method.Module.ResolveMethod(BitConverter.ToInt32(il, next + 1));
					if (call.Name == "GetComponent" && call.IsGenericMethod && call.DeclaringType == typeof(GameObject) && !found.Contains(call.GetGenericArguments()[0]))
						found.Add(call.GetGenericArguments()[0]);
				} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
					// not an instruction start
				}
			}
			return found;
		}

		const int GridLine = 4;

		/// <summary>
		/// A control whose code counts its grid's rows by its maxPerLine (_rowCount = count / grid.maxPerLine)
		/// lays its cards out in lines: each grid its fields name has GridLine cards to a line.
		/// </summary>
		static void lines(Control ctrl) {
			FieldInfo maxPerLine = typeof(UIGrid).GetField(nameof(UIGrid.maxPerLine));
			for (Type t = ctrl.GetType(); t != typeof(Control); t = t.BaseType) {
				bool reads = false;
				foreach (MethodBase m in t.GetMethods(Members)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					for (int i = 0; il != null && i + 5 <= il.Length && !reads; i++) {
						try {
							reads = il[i] == Ldfld && m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) == maxPerLine;
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
				foreach (FieldInfo f in reads ? t.GetFields(Members) : new FieldInfo[0]) {
					object value = f.GetValue(ctrl);
					UIGrid grid = (value as GameObject ?? (value as Component)?.gameObject)?.GetComponent<UIGrid>();
					if (grid != null && grid.maxPerLine == 0)
						grid.maxPerLine = GridLine;
				}
			}
		}

		/// <summary>
		/// The controls type's code finds among its registered controls: in a method that reads
		/// getRegisteredControls(), each GetComponent&lt;T&gt;() of a Control type T asked of what is not a
		/// field (an item of the list, a local), one registered child each.
		/// </summary>
		static List<Type> registered(Type type) {
			List<Type> found = new List<Type>();
			List<MethodBase> methods = new List<MethodBase>(type.GetMethods(Members));
			foreach (Type nested in type.GetNestedTypes(BindingFlags.NonPublic))
				methods.AddRange(nested.GetMethods(Members | BindingFlags.Static));
			foreach (MethodBase m in methods) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				List<KeyValuePair<int, Type>> asked = new List<KeyValuePair<int, Type>>();
				bool reads = false;
				for (int i = 0; il != null && i + 5 <= il.Length; i++) {
					if (il[i] != Call && il[i] != Callvirt)
						continue;
					try {
						MethodBase call = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1));
						if (call.Name == nameof(Control.getRegisteredControls) && call.DeclaringType == typeof(Control))
							reads = true;
						else if (call.Name == "GetComponent" && call.IsGenericMethod && typeof(Control).IsAssignableFrom(call.GetGenericArguments()[0]))
							asked.Add(new KeyValuePair<int, Type>(i, call.GetGenericArguments()[0]));
					} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
						// not an instruction start
					}
				}
				foreach (KeyValuePair<int, Type> a in asked) {
					if (reads && (a.Key < 5 || il[a.Key - 5] != Ldfld) && !a.Value.IsAbstract && !found.Contains(a.Value))
						found.Add(a.Value);
				}
			}
			return found;
		}

		/// <summary>
		/// The columns of a talent tree: TalentLevelCard draws the links of columns 1 to 3 (SetLinks: case 1 to
		/// case 3 of talent.GetPosition().x).
		/// </summary>
		const int Columns = 3;

		/// <summary>
		/// Whether type's code reads its registered controls at a column's place
		/// (getRegisteredControls()[(int)talent.GetPosition().x - 1]): one per column, Columns of them.
		/// </summary>
		static bool readAtColumn(Type type) {
			foreach (MethodBase m in type.GetMethods(Members)) {
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i + 5 <= il.Length; i++) {
					try {
						if (il[i] != Call || m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)).Name != "GetPosition")
							continue;
						for (int j = i + 5; j + 7 <= il.Length && j < i + 16; j++) {
							if (il[j] == LdcI4_0 + 1 && il[j + 1] == Sub && il[j + 2] == Callvirt && m.Module.ResolveMethod(BitConverter.ToInt32(il, j + 3)).Name == "get_Item")
								return true;
						}
					} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
						// not an instruction start
					}
				}
			}
			return false;
		}

		static List<string> compared;

		/// <summary>
		/// The names the game's code compares with a control's name (control.getName() == "AssistantBig",
		/// QuestHelper.OnShowHideControl): a control is so named where its type is the name with "Control"
		/// (AssistantBigControl, LensControl), or a registered one where the name is its type's with Unity's
		/// copy number ("DepartmentsWindow (1)").
		/// </summary>
		static List<string> comparedNames() {
			if (compared != null)
				return compared;
			compared = new List<string>();
			MethodInfo getName = typeof(Control).GetMethod(nameof(Control.getName));
			foreach (Type t in typeof(Control).Assembly.GetTypes()) {
				foreach (MethodBase m in t.GetMethods(Members | BindingFlags.Static)) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					for (int i = 0; il != null && i + 15 <= il.Length; i++) {
						try {
							if (il[i] == Callvirt && il[i + 5] == Ldstr && m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) == getName
							    && il[i + 10] == Call && m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 11)).Name == "op_Equality"
							    && !compared.Contains(m.Module.ResolveString(BitConverter.ToInt32(il, i + 6))))
								compared.Add(m.Module.ResolveString(BitConverter.ToInt32(il, i + 6)));
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start
						}
					}
				}
			}
			return compared;
		}

		const byte LdcI4_0 = 0x16, LdcI4_8 = 0x1E, LdcI4S = 0x1F, LdelemRef = 0x9A, Sub = 0x59;
		const byte Ldfld = 0x7B, Stfld = 0x7D, Ldstr = 0x72, Ldarg0 = 0x02, LdargS = 0x0E, Call = 0x28, Callvirt = 0x6F;
		const byte Ceq = 0x01, Beq = 0x3B, BeqS = 0x2E, BneUn = 0x40, BneUnS = 0x33;
		const byte Ldloc0 = 0x06, LdlocS = 0x11, Clt = 0x04, Blt = 0x3F, BltS = 0x32;
		const byte Ldsfld = 0x7E, Stloc0 = 0x0A, LdlocaS = 0x12, StlocS = 0x13, BrfalseS = 0x2C, Brfalse = 0x39, BrS = 0x2B, Br = 0x38, Ldflda = 0x7C;

		/// <summary>
		/// The constant an ldc.i4.0 to ldc.i4.8 or ldc.i4.s at i pushes, or -1.
		/// </summary>
		static int constantAt(byte[] il, int i) {
			return il[i] >= LdcI4_0 && il[i] <= LdcI4_8 ? il[i] - LdcI4_0 : il[i] == LdcI4S && i + 1 < il.Length ? il[i + 1] : -1;
		}

		/// <summary>
		/// The engine's rule for the object a field names: less leading '_' and its lower-case prefix
		/// ("_dailyQuestChestCard" is "QuestChestCard").
		/// </summary>
		static string childName(string field) {
			string n = field.TrimStart('_');
			int i = 0;
			while (i < n.Length && char.IsLower(n[i]))
				i++;
			return i > 0 && i < n.Length && char.IsUpper(n[i]) ? n.Substring(i) : n;
		}

		static bool isWindow(Control ctrl) {
			ControlType type = ctrl.getType();
			return type == ControlType.Interface || type == ControlType.SmallInterface;
		}

		/// <summary>
		/// "allianceButton" gives "AllianceButton", which ButtonClick turns back into allianceButtonClick.
		/// </summary>
		static string objectName(string handler) {
			return char.ToUpperInvariant(handler[0]) + handler.Substring(1);
		}

		static void button(GameObject go, Control ctrl, string name) {
			GameObject b = child(go, name);
			ButtonClick click = b.GetComponent<ButtonClick>() ?? b.AddComponent<ButtonClick>();
			click.ctrl = ctrl;
			// A button is drawn by its sprite, which the code greys (KHAWUIHelper.SetSpriteGrayForScroll).
			if (b.GetComponent<UIWidget>() == null)
				b.AddComponent<UISprite>();
		}

		static void label(GameObject go, Control ctrl, string name) {
			GameObject labelObject = child(go, name);
			ManagedLabel managed = labelObject.GetComponent<ManagedLabel>() ?? labelObject.AddComponent<ManagedLabel>();
			managed.managedType = ManagedType.CodeManaged;
			managed.ctrl = ctrl;
			managed.managedFormat = timeFormat(ctrl.GetType(), name);
		}

		/// <summary>
		/// The format of a label named for a time (Time or Date in its name) whose getter shows a number (a
		/// number's ToString()): DateTime where the number is a record's own member named ...Time given as it is
		/// (_mail.Time.ToString(): Unix seconds), DateTimeReport where that record is a report
		/// (_report.getTime()); TimePeriod for any other (GetBuildingTime(), TimeAtMarch, Duration, a field, a
		/// difference with the server's time); None for other labels.
		/// </summary>
		static ManagedFormat timeFormat(Type type, string name) {
			MethodInfo getter = type.GetMethod(ManagedLabel.TextMethodName(name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new Type[] { typeof(ManagedLabel) }, null);
			byte[] il = name.Contains("Time") || name.Contains("Date") ? getter?.GetMethodBody()?.GetILAsByteArray() : null;
			ManagedFormat format = ManagedFormat.None;
			for (int i = 0; il != null && i + 5 <= il.Length; i++) {
				try {
					MethodBase callee = il[i] == Call ? getter.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) : null;
					if (callee == null || callee.Name != "ToString" || !callee.DeclaringType.IsPrimitive || callee.GetParameters().Length > 0)
						continue;
					format = ManagedFormat.TimePeriod;
					// the member read, then its value stored and its address loaded: call, stloc.N or stloc.s, ldloca.s
					int j = i >= 9 && il[i - 3] >= Stloc0 && il[i - 3] <= Stloc0 + 3 ? i - 8 : i - 9;
					MethodBase read = j >= 0 && il[i - 2] == LdlocaS && (il[j] == Call || il[j] == Callvirt) ? getter.Module.ResolveMethod(BitConverter.ToInt32(il, j + 1)) : null;
					if (read != null && !read.IsStatic && read.Name.EndsWith("Time", StringComparison.Ordinal))
						return read.DeclaringType.Name.Contains("Report") ? ManagedFormat.DateTimeReport : ManagedFormat.DateTime;
				} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
					// not an instruction start
				}
			}
			return format;
		}

		/// <summary>
		/// The object of that name under go (the engine may have made it for a serialized field), or a new
		/// child.
		/// </summary>
		static GameObject child(GameObject go, string name) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				if (t.name == name && t != go.transform)
					return t.gameObject;
			}
			GameObject c = new GameObject(name);
			c.transform.SetParent(go.transform, false);
			return c;
		}
	}
}
