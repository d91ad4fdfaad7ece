/*
 * Lets the player either design an emblem and create an alliance, or pick an alliance that still
 * has room and join it. ShowControl resets the emblem choice, sets up the two scroll views and
 * subscribes to Clan data. The arrow handlers cycle background (1–8), icon (1–24) and a color
 * index over ClanHelper.avatarColorsList, and each one redraws the preview through DrawFinalLogo.
 * Selecting tab 2 fills the grid from _clansList, which SortClans builds. ShowDialogWindow opens
 * or closes a popup for one clan, and the join, write and info buttons act on that clan through
 * _selectedClanId and _clanInvite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using synelix.subscription;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.ui.mail;
using dalbelix.ui.popups;
using dalbelix.ui.viewport;


namespace dalbelix.ui.alliance {
public class AllianceCreateControl : Control {

    [SerializeField]
    private List<UIToggle> tabs = new List<UIToggle> ();

    [SerializeField]
    private ManagedLabel lblPageLabel = null;

    [SerializeField]
    private ManagedLabel lblAllianceName = null;

    [SerializeField]
    private UISprite spriteEmblemSprite = null;

    [SerializeField]
    private UISprite spriteColorSprite = null;

    [SerializeField]
    private UISprite spriteLogoSprite = null;

    [SerializeField]
    private UISprite spriteFinalSpriteEmblem = null;

    [SerializeField]
    private UISprite spriteFinalSpriteColor = null;

    [SerializeField]
    private GameObject goGrid = null;

    [SerializeField]
    private GameObject goScrollView1 = null;

    [SerializeField]
    private GameObject goScrollView2 = null;

    [SerializeField]
    private GameObject goDialogWindow = null;

    [SerializeField]
    private GameObject goClanWindow = null;


    /// <summary>
    /// Top offsets passed to ResizeScrollViewOnMobiles, one for each scroll view.
    /// </summary>
    private const int SCROLL_TOP_OFFSET1 = 122;
    private const int SCROLL_TOP_OFFSET2 = 383;
    /// <summary>
    /// Base y of the clan dialog; ShowDialogWindow adds the row's posY to it.
    /// </summary>
    private const float dialogWindowPosY = 593;
    /// <summary>
    /// Clan sub-window y used when the dialog would sit below zero; otherwise the sub-window goes
    /// to -32.
    /// </summary>
    private const float clanWindowPosY = 173;

    /// <summary>
    /// Invite for the clan in the open dialog; its Id and FType decide the join button text and
    /// what joinButtonClick does.
    /// </summary>
    private ClanInvite _clanInvite = Defaults.ClanInvite;

    /// <summary>
    /// Clan whose dialog is open, or -1 when no dialog is shown; the info and write buttons act
    /// only while it is above zero.
    /// </summary>
    private int _selectedClanId;

    /// <summary>
    /// Background and icon numbers run from 1, but selectedColor is a 0-based index into
    /// ClanHelper.avatarColorsList.
    /// </summary>
    private int selectedBg = 1;
    private int selectedIcon = 1;
    private int selectedColor = 0;

    /// <summary>
    /// Holds the default ONLY_LATIN hint until warningWrongName replaces it;
    /// getDescriptionLabelText picks the label color by comparing against that hint.
    /// </summary>
    private string _warningText = string.Empty;

    private List<Control> cards = new List<Control>();
    private List<Clan> _clansList = new List<Clan>();

    private const int MAX_ICON_NUM = 24;
    private const int MAX_BG_NUM   = 8;

    /// <summary>
    /// Stays -1 until a tab toggle turns on; tab 2 is the clan list, and UpdateControl only
    /// refreshes the grid while it is selected.
    /// </summary>
    private int tabId = -1;
    private int currentPage = 0;
    private int pageCount = 0;
    private const int ITEMS_IN_PAGE = 8;

    public AllianceCreateControl ()
        : base () {}

    public override ControlType getType() {
        return ControlType.Interface;
    }

    /// <summary>
    /// Makes only the toggle at index tab start active; an index outside the list leaves every
    /// toggle inactive.
    /// </summary>
    public AllianceCreateControl SetTab (int tab) {
        for(int i = 0; i < tabs.Count; i++) {
            tabs[i].GetComponent<UIToggle>().startsActive = (i == tab);
        };
        return this;
    }

    /// <summary>
    /// Steps forward and wraps to index 0 after the last color, returning the swatch sprite name
    /// for the new color.
    /// </summary>
    private string NextColor () {
        ++selectedColor;
        if (selectedColor == ClanHelper.avatarColorsList.Count) {
            selectedColor = 0;
        }
        return string.Format("alliance_icon_colour_{0}", ClanHelper.avatarColorsList[selectedColor]);
    }

    /// <summary>
    /// Steps back and wraps from index 0 to the last color.
    /// </summary>
    private string PrevColor () {
        --selectedColor;
        if (selectedColor < 0) {
            selectedColor = ClanHelper.avatarColorsList.Count - 1;
        }
        return string.Format("alliance_icon_colour_{0}", ClanHelper.avatarColorsList[selectedColor]);
    }

    /// <summary>
    /// Wraps after 8 back to 1, so values stay in 1..8; PrevBg wraps the other way, and the icon
    /// pair does the same over 1..24.
    /// </summary>
    private int NextBg () {
        ++selectedBg;
        if (selectedBg > MAX_BG_NUM) {
            selectedBg = 1;
        }
        return selectedBg;
    }

    private int PrevBg () {
        --selectedBg;
        if (selectedBg < 1) {
            selectedBg = MAX_BG_NUM;
        }
        return selectedBg;
    }

    private int NextIcon () {
        ++selectedIcon;
        if (selectedIcon > MAX_ICON_NUM) {
            selectedIcon = 1;
        }
        return selectedIcon;
    }

    private int PrevIcon () {
        --selectedIcon;
        if (selectedIcon < 1) {
            selectedIcon = MAX_ICON_NUM;
        }
        return selectedIcon;
    }

    public override void ShowControl() {
        
        // A reused control only resets its first tab. A new one takes the next tabGroups number so
        // its toggles form a radio group that does not interfere with other instances.
        if (isReusedControl()) {
            tabs[0].startsActive = true;
        } else {
            tabGroups++;
            foreach(UIToggle tab in tabs) {
                tab.group = tabGroups;
            }
        }

        // Every show starts from background 1, color index 0 and icon 1, so a previous design is
        // never kept.
        selectedBg = 1;
        selectedColor = 0;
        selectedIcon = 1;

        lblAllianceName.GetComponent<UILabel>().text = Localization.Get("ENTER_TEXT");
        // Clears the typed name while the label shows the ENTER_TEXT placeholder, which
        // createClanButtonClick rejects.
        lblAllianceName.transform.parent.GetComponent<UIInput>().value = null;

        SortClans();
        HideDialogWindow();
        base.ShowControl();


        // Gives both scroll panels the control's own panel depth so they draw at the same layer.
        goScrollView1.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
        goScrollView2.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
        ControlManager.AddPanel (goScrollView1.GetComponent<UIPanel>(), false);
        ControlManager.AddPanel (goScrollView2.GetComponent<UIPanel>(), false);

        goScrollView1.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET1);
        goScrollView2.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_TOP_OFFSET2);

        _userId = GameState.selfUserId;
        // Subscribes to Clan data under the name of UpdateControl, which re-sorts and refills the
        // grid while tab 2 is open.
        DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.Clan, 0, "UpdateControl");

        _warningText = Localization.Get("ONLY_LATIN");

        // The initial images use the plain sprite names; only the emblem arrow handlers switch to
        // a _sm variant.
        KHAWUIHelper.setControlImage (spriteEmblemSprite, string.Format("alliance_icon_bg_{0}a", selectedBg));
        KHAWUIHelper.setControlImage (spriteColorSprite, string.Format("alliance_icon_colour_{0}", ClanHelper.avatarColorsList[selectedColor]));
        KHAWUIHelper.setControlImage (spriteLogoSprite, string.Format("alliance_icon_{0}a", selectedIcon));

        DrawFinalLogo ();
    }

    /// <summary>
    /// Refreshes the clan list only on tab 2, so data changes on other tabs do not rebuild cards.
    /// </summary>
    public override void UpdateControl() {
        base.UpdateControl();
        if (2 == tabId) {
            SortClans();
            FillClansGrid ();
        }
    }

    /// <summary>
    /// Rebuilds _clansList with full clans removed and invited clans first. Example: A (power 900,
    /// invited), B (1000), C (500, invited) gives A, C, B.
    /// </summary>
    private void SortClans () {
        _clansList.Clear();
        List<Clan> tempClansListA = new List<Clan>();
        List<Clan> tempClansListB = new List<Clan>();

        foreach(Clan clan in GameState.clansList.OrderByDescending(x => x.Power)) {
            // Skips a clan once its member count reaches the user cap of its level.
            if (clan.MemberCount >= GameStateStatic.clanLevelsDict[clan.Level].UserCount) {
                continue;
            }

            // A clan counts as inviting when some invite pairs its id with the current user.
            if (-1 != GameState.clanInvitesList.FindIndex(x => {
                    return (x.ClanId == clan.Id && x.UserId == GameState.selfUserId);
                })) {
                tempClansListA.Add(clan);
            } else {
                tempClansListB.Add(clan);
            }
        }

        // Appending list A before list B keeps the power order inside each group.
        _clansList.AddRange(tempClansListA);
        _clansList.AddRange(tempClansListB);
    }

    /// <summary>
    /// Resets the bottom viewport buttons first, then hides, then clears tabs and cards through
    /// ResetControl.
    /// </summary>
    public override void HideControl() {
        Controls.get<ViewPortBottomMobile>().ResetButtons();
        base.HideControl();
        ResetControl();
    }

    public override void ResetControl() {
        foreach(UIToggle tab in tabs) {
            // Skips null entries in the serialized tab list.
            if (null == tab) continue;
            tab.ResetControl();
            tab.GetComponent<UIToggledObjects>().ResetControl();
        }
        RemoveCards();
        base.ResetControl();
    }

    /// <summary>
    /// Hides and removes every card, then empties the list so the next fill starts from zero.
    /// </summary>
    private void RemoveCards() {
        foreach(Control record in cards) {
            record.HideControl();
            record.RemoveControl();
        }
        cards.Clear();
    }

    public void onSelectTab(UIToggle toggle) {
        // Acts only on the toggle that turns on; the one turning off is ignored.
        if (toggle.value) {
            // Reads the tab id from the text after the first underscore of the object name, so
            // "tab_2" gives 2. The name needs an underscore, and text that is not a number sets
            // tabId to 0.
            int.TryParse(toggle.gameObject.name.Split(new char[] {'_'}, 2)[1], out tabId);

            if (2 == tabId) {
                FillClansGrid ();
                // Scrolls the list back to the top after the refill.
                goScrollView2.GetComponent<UIScrollView>().ResetPosition();
            }
        }
    }

    /// <summary>
    /// Builds the combined background name from the number and the color. Gray is written as "a",
    /// so background 3 in gray gives alliance_icon_bg_3a; other colors put their name after the
    /// number.
    /// </summary>
    private void DrawFinalLogo () {
        string color = ClanHelper.avatarColorsList[selectedColor];
        if (color == "gray") {
            color = "a";
        }
        color = selectedBg + color;

        KHAWUIHelper.setControlImage (spriteFinalSpriteColor, string.Format("alliance_icon_bg_{0}", color));
        KHAWUIHelper.setControlImage (spriteFinalSpriteEmblem, string.Format("alliance_icon_{0}a", selectedIcon));
    }

    /// <summary>
    /// Builds one AllianceRecordForJoin card under goGrid for every clan in _clansList, in sorted
    /// order, then lays the grid out again.
    /// </summary>
    public void FillClansGrid() {
        RemoveCards ();

        for(int i = 0; i < _clansList.Count; ++i) {
            var rec = Controls.get<AllianceRecordForJoin>(goGrid).SetClan(_clansList[i]);
            rec.ShowControl();
            cards.Add(rec);
        }
        goGrid.GetComponent<UIGrid>().Reposition();
    }

    public void HideDialogWindow() {
        _selectedClanId = -1;
        goDialogWindow.SetActive(false);
    }

    /// <summary>
    /// Calling this again with the same clan id closes the dialog, so it works as a toggle for that
    /// row.
    /// </summary>
    public void ShowDialogWindow(int clanId, ClanInvite clanInvite, float posY) {
        if (_selectedClanId != clanId) {
            _selectedClanId = clanId;
            _clanInvite = clanInvite;
            //reset dialog window tooltip
            goDialogWindow.SetActive(false);
            goDialogWindow.SetActive(true);

            // Places the clan sub-window by where the dialog will land. posY -400 puts the dialog
            // at 193 and the sub-window at -32. posY -700 puts the dialog at -107 and the
            // sub-window at 173.
            if (dialogWindowPosY + posY >= 0) {
                goClanWindow.transform.localPosition = new Vector3(0, -32, 0);
            } else {
                goClanWindow.transform.localPosition = new Vector3(0, clanWindowPosY, 0);
            }
            goDialogWindow.transform.localPosition = new Vector3(goDialogWindow.transform.localPosition.x, dialogWindowPosY + posY);
        } else {
            HideDialogWindow();
        }
    }

    /// <summary>
    /// Shows JOIN when there is no invite (Id at most 0) or the invite has FType 1; other invites
    /// show the cancel-request text.
    /// </summary>
    private string getJoinButtonText (ManagedLabel mLabel) {
        return Localization.Get( (_clanInvite.Id <= 0 || 1 == _clanInvite.FType) ? "JOIN" : "CANCEL_REQUEST_IN_CLAN");
    }

    private bool clanInfoButtonClick (GameObject gameObject) {
        if (_selectedClanId > 0) {
            Controls.get<AllianceInfoControl>().SetParentControl(this).SetClan(_selectedClanId).ShowControl();
        }
        return true;
    }

    private bool writeButtonClick (GameObject gameObject) {
        if (_selectedClanId > 0) {        
            // Opens a mail dialog to the leader of the selected clan.
            Controls.get<MailUserDialogControl>().SetParentControl(this).SetUser(getClanById(_selectedClanId).Leader).ShowControl();
        }
        return true;
    }

    /// <summary>
    /// Follows the three cases of getJoinButtonText: no invite, an FType 1 invite, or any other
    /// invite.
    /// </summary>
    private bool joinButtonClick (GameObject gameObject) {
        Clan clan = getClanById(_selectedClanId);
        if (_clanInvite.Id <= 0) {
            // Sends request 157 with the clan id. A public clan (FPrivate 0) closes the whole
            // control, and a private one only closes the dialog.
            WrapperHelper.wrapperRequest(157, clan.Id.ToString());
            if (0 == clan.FPrivate) {
                HideControl();
            } else {
                HideDialogWindow();
            }
        } else if (1 == _clanInvite.FType) {
                // Checks that the clan still has room at its level cap before taking the invite.
                if (clan.MemberCount < GameStateStatic.clanLevelsDict[clan.Level].UserCount) {
                    if(GameState.selfClanId > 0) {
                        // A player who already leads a clan only gets a message; other clan
                        // members send a user-exclude action with their own id and this clan's id.
                        if (GameState.selfClanMember.isClanLeader()) {
                            Controls.get<AssistantSmallControl>().Set(1, Localization.Get("YOU_ARE_LEADER_CANT_INVITE_INTO_CLAN"), Localization.Get("OK"), null).ShowControl();
                        } else {
                            Action_WRAPPER_CLAN_USER_EXCLUDE.create(GameState.selfUserId, clan.Id);
                            HideControl();
                        }
                    } else {
                        // A player without a clan accepts the invite directly.
                        Action_WRAPPER_CLAN_ACCEPT_INVITE.create(clan.Id);
                        HideControl();
                    }
                } else {
                    Controls.get<AssistantSmallControl>().Set(1, Localization.Get("CLAN_MEMBER_IS_FULL"), Localization.Get("CLOSE"), null).ShowControl();
                }
        } else {
            // Sends request 159 with the invite id and the user id, then closes the dialog.
            WrapperHelper.wrapperRequest (159, _clanInvite.Id.ToString(), GameState.selfUserId.ToString());
            HideDialogWindow();
        }
        return true;
    }

    private bool emblemArrowUpClick (GameObject go) {
        string next = string.Format("alliance_icon_bg_{0}a", NextBg());
        // Uses the _sm variant of the background sprite when the sprite table has one.
        if(KHAWUIHelper.Sprites.ContainsKey(next+"_sm")) {
			next += "_sm";
		}
        KHAWUIHelper.setControlImage (spriteEmblemSprite, next);
        DrawFinalLogo ();
        return true;
    }

    private bool emblemArrowDownClick (GameObject go) {
        string prev = string.Format("alliance_icon_bg_{0}a", PrevBg());
        if(KHAWUIHelper.Sprites.ContainsKey(prev+"_sm")) {
			prev += "_sm";
		}
        KHAWUIHelper.setControlImage (spriteEmblemSprite, prev);
        DrawFinalLogo ();
        return true;
    }

    /// <summary>
    /// Icon and color arrows set the sprite name directly, without the _sm lookup.
    /// </summary>
    private bool logoArrowUpClick (GameObject go) {
        KHAWUIHelper.setControlImage (spriteLogoSprite, string.Format("alliance_icon_{0}a", NextIcon()) );
        DrawFinalLogo ();
        return true;
    }

    private bool logoArrowDownClick (GameObject go) {
        KHAWUIHelper.setControlImage (spriteLogoSprite, string.Format("alliance_icon_{0}a", PrevIcon()) );
        DrawFinalLogo ();
        return true;
    }

    private bool colorArrowUpClick (GameObject go) {
        KHAWUIHelper.setControlImage (spriteColorSprite, NextColor () );
        DrawFinalLogo ();
        return true;
    }

    private bool colorArrowDownClick (GameObject go) {
        KHAWUIHelper.setControlImage (spriteColorSprite, PrevColor () );
        DrawFinalLogo ();
        return true;
    }

    private bool arrowBeginClick (GameObject gameObject) {
        if (currentPage > 0) {
            currentPage = 0;
            FillClansGrid ();
        }
        return true;
    }

    private bool arrowPreviousClick (GameObject gameObject) {
        if (currentPage > 0) {
            currentPage--;
            FillClansGrid ();
        }
        return true;
    }

    private bool arrowNextClick (GameObject gameObject) {
        if (currentPage < pageCount) {
            currentPage++;
            FillClansGrid ();
        }
        return true;
    }

    private bool arrowEndClick(GameObject gameObject) {
        if (currentPage < pageCount) {
            currentPage = pageCount-1;
            FillClansGrid ();
        }
        return true;
    }

    /// <summary>
    /// The page index starts at 0, so page 0 is shown as "1".
    /// </summary>
    private string getPageLabelText (ManagedLabel managedLabel) {
        return (currentPage+1).ToString();
    }

    private string getDescriptionLabelText (ManagedLabel mLabel) {
        // Pale yellow while the default hint is shown, red once warningWrongName has set any other
        // text.
        mLabel.gameObject.GetComponent<UILabel>().color = (_warningText == Localization.Get("ONLY_LATIN")) ? KHAWUIHelper.SetColor(255, 255, 198, 255) : KHAWUIHelper.SetColor(255, 0, 0, 255);
        return _warningText;
    }

    /// <summary>
    /// Stores the warning and marks the control changed.
    /// </summary>
    public void warningWrongName(string warningText) {
        _warningText = warningText;
        SetControlChanged();
    }

    /// <summary>
    /// Chooses among public clans that are below their level's user cap.
    /// </summary>
    private bool joinClanButtonClick (GameObject gameObject) {
        List<Clan> clans = GameState.clansList.Where(x => {
            return (0 == x.FPrivate && x.MemberCount < GameStateStatic.clanLevelsDict[x.Level].UserCount);
        }).Select(x => {
            return x;
        }).ToList();

        if (clans.Count > 0) {
            // Picks one such clan at random, with equal odds, and sends request 157 for it; with
            // no candidates it shows the no-places notification.
            System.Random r = new System.Random();
            Clan clan = clans[r.Next(clans.Count)];

            WrapperHelper.wrapperRequest (157, clan.Id.ToString());
            HideControl();
        } else {
            Controls.get<NotificationControl>().SetMessage(Localization.Get("NO_PLACES_DESCRIPT"), string.Empty).ShowControl();
        }
        return true;
    }

    private bool createClanButtonClick (GameObject gameObject) {
        // Creating needs the building of type 19 in the capital city at level 7 or higher.
        if (GameState.selfCapitalCity.getCityBuildingByType(19).GetBuildingLevel() < 7) {
            Controls.get<AssistantSmallControl>().Set(1, Localization.Get("LOW_LVL_MAIN_BUILDING"), Localization.Get("OK"), null).ShowControl();
        } else {
            string alliance_name = lblAllianceName.GetComponent<UILabel>().text;

            // Rejects a null or empty name, the ENTER_TEXT placeholder, and any name shorter than
            // 3 characters; a rejected name sends nothing.
            if (alliance_name != null && alliance_name != string.Empty && alliance_name != Localization.Get("ENTER_TEXT") && alliance_name.Length >= 3) {

                // Packs the design into one number: background 2, color index 5 and icon 17 give
                // 20517. Two digits each are kept for color and icon, and the icon is at most 24.
                int icon_id =  selectedBg * 10000 + selectedColor * 100 + selectedIcon;
                Action_WRAPPER_CLAN_CREATE.create(alliance_name, string.Empty, icon_id);
            }
        }
        return true;
    }
}
}
