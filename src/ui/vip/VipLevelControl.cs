/*
 * Shows one VIP or prestige level at a time for the signed-in user: title, level number, icon,
 * bonus cards, a points progress bar and buy buttons. ShowControl subscribes the control to
 * UserVipInfo with UpdateControl as the callback name. UpdateControl reloads the user's own level
 * and the one after it, then redraws through SetPage. The arrow handlers move the viewed level
 * between the smallest and largest keys of GameStateStatic.vipsDict, skipping ids that are absent.
 * SetPage reuses bonus cards already in the grid, and HideControl destroys them, so each showing
 * builds the list again.
 */
using dalbelix.ui.bank;
using dalbelix.data.model;
using System;
using dalbelix.components;
using dalbelix.data;
using System.Collections.Generic;
using System.Linq;
using dalbelix.ui.popups;
using dalbelix.communication.action;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.vip
{
    public class VipLevelControl : Control
    {
        [SerializeField]
        ManagedLabel lblTitle;

        [SerializeField]
        ManagedLabel lblPointsCountValue;

        [SerializeField]
        ManagedLabel lblNeedPointsCountValue;

        [SerializeField]
        ManagedLabel lblUsePointsLabel;

        [SerializeField]
        UISprite spriteRibon;

        [SerializeField]
        UISprite spriteIcon;

        [SerializeField]
        GameObject goGlow;

        [SerializeField]
        GameObject goLevel;

        [SerializeField]
        GameObject goProgressBarVipPoints;

        [SerializeField]
        GameObject goNeedPointsLabel;

        [SerializeField]
        GameObject goButtonBuyPrestige;

        [SerializeField]
        GameObject goButtonBuyVip;

        [SerializeField]
        GameObject goBottomPanel;

        [SerializeField]
        GameObject goScrollView;

        [SerializeField]
        GameObject goBonusGrid;

        /// <summary>
        /// _currentUserVip and _nextUserVip are the user's own level and the level after it;
        /// _currentVip is the level being viewed, which can differ from the user's level after
        /// arrow navigation.
        /// </summary>
        private Vip _currentUserVip, _nextUserVip, _currentVip;

        private UserVipInfo _vipInfo;

        /// <summary>
        /// Id of the viewed level. It persists until SetVipId, SetPage or an arrow changes it, so
        /// an update from UserVipInfo redraws the same page.
        /// </summary>
        private int _currentVipId;

        private KHAWUIProgress _progressVipPoints;

        /// <summary>
        /// Lowest and highest vipsDict keys, computed on each ShowControl; they bound arrow
        /// navigation.
        /// </summary>
        private int _minVipId, _maxVipId;

        /// <summary>
        /// Maps 1-based level numbers to the child objects of goLevel that draw them.
        /// </summary>
        private Dictionary<int, GameObject> numbersDict;

        private const int HEADER_HEIGHT = 240;

        private const int BOTTOM_PANEL_HEIGHT = 300;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            this._userId = GameState.selfUserId;

            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");

            // Keys.Min and Keys.Max throw on an empty sequence, so vipsDict needs at least one
            // entry before the control is shown.
            this._minVipId = GameStateStatic.vipsDict.Keys.Min();
            this._maxVipId = GameStateStatic.vipsDict.Keys.Max();

            // numbersDict and _progressVipPoints must exist before UpdateControl runs, because
            // SetPage reads the first and may start the second.
            initNumbersDict();

            _progressVipPoints = goProgressBarVipPoints.GetComponent<KHAWUIProgress>();

            base.ShowControl();

            this.UpdateControl();

            // The scroll view panel takes the control's own depth before it is registered with
            // ControlManager.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(540);
        }

        public override void UpdateControl()
        {
            _vipInfo = GameState.selfUser.getVipInfo();

            this._currentUserVip = GameState.selfUser.getCurrentVip();
            this._nextUserVip = this._currentUserVip.getNextLevelVIP();

            // SetPage receives the id already stored, so its guard keeps the viewed level and only
            // the content is refreshed with the new user data.
            SetPage(this._currentVipId);

            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Every bonus card is taken out of the grid and its control removed, so the next
            // SetPage creates fresh cards through Controls.get.
            List<Transform> bonusCards = goBonusGrid.GetComponent<UIGrid>().GetChildList();
            foreach (Transform item in bonusCards)
            {
                goBonusGrid.GetComponent<UIGrid>().RemoveChild(item);
                item.GetComponent<Control>().RemoveControl();
            }

            base.HideControl();
        }

        /// <summary>
        /// Selects the level to view, ignoring ids missing from vipsDict. It redraws nothing; the
        /// page changes on the next UpdateControl, for example the one ShowControl makes.
        /// </summary>
        public void SetVipId(int vipId)
        {
            if (_currentVipId != vipId && GameStateStatic.vipsDict.ContainsKey(vipId))
            {
                _currentVipId = vipId;
                _currentVip = GameStateStatic.vipsDict[vipId];
            }
        }

        /// <summary>
        /// Redraws the whole page for vipId. The viewed level switches only when the id differs and
        /// exists in vipsDict; otherwise the existing _currentVip is kept.
        /// </summary>
        private void SetPage(int vipId)
        {
            if (_currentVipId != vipId && GameStateStatic.vipsDict.ContainsKey(vipId))
            {
                _currentVipId = vipId;
                _currentVip = GameStateStatic.vipsDict[vipId];
            }

            lblTitle.lbl.text = getTitleText(lblTitle);
            lblNeedPointsCountValue.lbl.text = getNeedPointsCountValueText(lblNeedPointsCountValue);
            lblUsePointsLabel.lbl.text = getUsePointsLabelText(lblUsePointsLabel);

            // Only the goLevel child for the viewed level stays visible; a level above the child
            // count leaves all of them hidden.
            foreach (GameObject number in numbersDict.Values)
                number.SetActive(false);
            if (numbersDict.ContainsKey(_currentVip.Level))
                numbersDict[_currentVip.Level].SetActive(true);

            // FType 1 selects the VIP icon and blue ribbon; any other value gives the prestige
            // pair.
            if (_currentVip.FType == 1)
            {
                KHAWUIHelper.setControlImage(spriteIcon, "gui_icon_vip_mob");
                KHAWUIHelper.setControlImage(spriteRibon, "frame_background_blue");
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteIcon, "gui_icon_prestige_mob");
                KHAWUIHelper.setControlImage(spriteRibon, "frame_background_red");
            }

            // Visibility depends on where the viewed level sits relative to the user's level. On
            // the user's level, the bar animates unless it is the last prestige level or a
            // prestige purchase is due. Above it, the remaining-points label replaces the bar.
            // Below it, the bar shows unless the user is at the last prestige level.
            if (_currentVipId == _currentUserVip.Id)
            {
                goNeedPointsLabel.SetActive(false);

                if (_currentUserVip.isLastPestigeLevel() || _currentUserVip.checkNeedBuyPrestige(_vipInfo.Points))
                    goProgressBarVipPoints.SetActive(false);
                else
                {
                    goProgressBarVipPoints.SetActive(true);
                    setProgressBarVipPoints();
                }
                    
            }
            else
                if (_currentVipId > _currentUserVip.Id)
                {
                    goNeedPointsLabel.SetActive(true);
                    goProgressBarVipPoints.SetActive(false);
                }
                else
                {
                    goNeedPointsLabel.SetActive(false);
                    if (_currentUserVip.isLastPestigeLevel())
                        goProgressBarVipPoints.SetActive(false);
                    else
                        goProgressBarVipPoints.SetActive(true);
                }

            // The buy buttons follow the user's own level, not the viewed one. The prestige button
            // shows when checkNeedBuyPrestige holds for the user's points. Otherwise the VIP
            // button shows, unless the user is at the last prestige level.
            if (_currentUserVip.checkNeedBuyPrestige(_vipInfo.Points))
            {
                goButtonBuyPrestige.SetActive(true);
                goButtonBuyVip.SetActive(false);
            }
            else
            {
                goButtonBuyPrestige.SetActive(false);
                if (_currentUserVip.isLastPestigeLevel())
                    goButtonBuyVip.SetActive(false);
                else
                    goButtonBuyVip.SetActive(true);
            }

            int numberOfBonuses = 0;

            foreach (Bonus bonus in _currentVip.getVipBonuses())
            {
                String vipLevelCardDescription = String.Empty;

                // A bonus whose description throws is logged and keeps the empty string, so it is
                // skipped just like one with no description.
                try
                {
                    vipLevelCardDescription = bonus.getBonusDescriptionWithAmount();
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log("VipLevelControl exception when bonus.getBonusDescriptionWithAmount() for bonus type id = " + bonus.type + " StackTrace: " + ex.StackTrace);
                }

                VipLevelCard vipLevelCard = null;

                if (vipLevelCardDescription != String.Empty)
                {
                    // Grid children are reused by position; a new VipLevelCard is created under
                    // goBonusGrid only when there are fewer children than cards needed.
                    if (goBonusGrid.GetComponent<UIGrid>().GetChildList().Count > numberOfBonuses)
                    {
                        goBonusGrid.GetComponent<UIGrid>().GetChild(numberOfBonuses).gameObject.SetActive(true);
                        vipLevelCard = goBonusGrid.GetComponent<UIGrid>().GetChild(numberOfBonuses).GetComponent<VipLevelCard>();
                    }
                    else
                    {
                        vipLevelCard = Controls.get<VipLevelCard>(goBonusGrid);
                    }

                    // The counter rises before SetVipLevelCard, so cards are numbered from 1, and
                    // skipped bonuses take no number.
                    numberOfBonuses++;

                    vipLevelCard.SetVipLevelCard(numberOfBonuses, vipLevelCardDescription);

                    vipLevelCard.ShowControl();
                }
            }

            // Cards left over from a level with more bonuses are hidden, not removed. For example,
            // with 5 children and 3 shown bonuses, children 3 and 4 are hidden.
            for (int i = numberOfBonuses; i < goBonusGrid.GetComponent<UIGrid>().GetChildList().Count; i++)
            {
                goBonusGrid.GetComponent<UIGrid>().GetChild(i).gameObject.SetActive(false);
            }

            // The first card draws the table lines for all shown cards; this screen passes false,
            // while the level-up screen passes true.
            if (goBonusGrid.GetComponent<UIGrid>().GetChildList().Count > 0)
                (goBonusGrid.GetComponent<UIGrid>().GetChild(0).GetComponent<VipLevelCard>()).MakeTableLines(numberOfBonuses, false);

            goBonusGrid.GetComponent<UIGrid>().Reposition();

            goBonusGrid.SetActive(false);
            goBonusGrid.SetActive(true);
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Keys goLevel's children 1, 2, 3 and so on in transform order and hides each one. Each
        /// call rebuilds the dictionary from scratch.
        /// </summary>
        private void initNumbersDict()
        {
            int i = 1;
            numbersDict = new Dictionary<int, GameObject>();
            foreach (Transform numberTransform in goLevel.transform)
            {
                numberTransform.gameObject.SetActive(false);
                numbersDict.Add(i, numberTransform.gameObject);
                i++;
            }
        }

        /// <summary>
        /// Steps down to the nearest lower id present in vipsDict. With keys 1, 2 and 4 and id 4
        /// viewed, 3 is skipped and level 2 is shown. Returns false when already at the minimum or
        /// when no lower key exists.
        /// </summary>
        protected virtual bool arrowPreviousClick(GameObject go)
        {
            if (_currentVipId > _minVipId)
            {
                for (int newVip = _currentVipId - 1; newVip >= _minVipId; newVip--)
                {
                    if (GameStateStatic.vipsDict.ContainsKey(newVip))
                    {
                        SetPage(newVip);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of arrowPreviousClick: steps up to the nearest present id, no higher than
        /// _maxVipId.
        /// </summary>
        protected virtual bool arrowNextClick(GameObject go)
        {
            if (_currentVipId < _maxVipId)
            {
                for (int newVip = _currentVipId + 1; newVip <= _maxVipId; newVip++)
                {
                    if (GameStateStatic.vipsDict.ContainsKey(newVip))
                    {
                        SetPage(newVip);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the bar relative to the user's current level threshold. With 1500 points, a current
        /// threshold of 1000 and a next threshold of 2000, passed is 500 of a full 1000.
        /// </summary>
        private void RecountVipPoints()
        {
            int currentPoints = this._vipInfo.Points - this._currentUserVip.Points;
            int neededPoints = this._nextUserVip.Points - this._currentUserVip.Points;
            _progressVipPoints.full = neededPoints;
            _progressVipPoints.passed = currentPoints;
        }


        /// <summary>
        /// Fills the bar once, resets rate to zero, then attaches RecountVipPoints to OnUpdate so
        /// the values are read again while the started bar runs.
        /// </summary>
        private void setProgressBarVipPoints()
        {
            RecountVipPoints();
            _progressVipPoints.rate = 0f;
            _progressVipPoints.OnUpdate += RecountVipPoints;
            _progressVipPoints.start();
        }

        /// <summary>
        /// Returns the same passed and needed pair as RecountVipPoints, as text, from freshly read
        /// VIP data, and stores the user's level in _currentUserVip. With the numbers above it
        /// returns 500/1000.
        /// </summary>
        private string getPointsCountValueText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            this._currentUserVip = GameState.selfUser.getCurrentVip();
            int currentPoints = GameState.selfUser.getVipInfo().Points - this._currentUserVip.Points;
            int neededPoints = this._currentUserVip.getNextLevelVIP().Points - this._currentUserVip.Points;
            return currentPoints + "/" + neededPoints;
        }

        private string getTitleText(ManagedLabel mLabel)
        {
            if (_currentVip.FType == 1)
                return String.Format("{0} {1}", Localization.Get("VIP_VIP"), String.Format(Localization.Get("TH_LEVEL_2"), _currentVip.Level));
            else
                return String.Format("{0} {1}", Localization.Get("VIP_PRESTIGE"), String.Format(Localization.Get("TH_LEVEL_2"), _currentVip.Level));
        }

        /// <summary>
        /// Points still missing to reach the viewed level: with a threshold of 3000 and 1500 points
        /// the text is 1500. The result goes negative when the user already has more points than
        /// the threshold.
        /// </summary>
        private string getNeedPointsCountValueText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            int neededPoints = this._currentVip.Points - GameState.selfUser.getVipInfo().Points;
            return neededPoints.ToString();
        }

        /// <summary>
        /// Fills the localized VIP_USE_BUTTON format with the VIP or prestige word. Here FType 2 of
        /// the user's own level selects prestige; any other value selects VIP.
        /// </summary>
        private string getUsePointsLabelText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            String use = Localization.Get("VIP_USE_BUTTON");
            String th = Localization.Get("VIP_VIP");
            if (GameState.selfUser.getCurrentVip().FType == 2)
                th = Localization.Get("VIP_PRESTIGE");
            return String.Format(use, th);
        }

        /// <summary>
        /// Crystal price of the premium item of type 42, the same item that buttonBuyPrestigeClick
        /// buys.
        /// </summary>
        private string getCostLabelText(ManagedLabel mLabel)
        {
            return PremiumItemHelper.getPremiumItemByType(42).CrystalPrice.ToString();
        }

        /// <summary>
        /// Opens the treasury light control on category 23 and always reports the click as handled.
        /// </summary>
        private bool buttonBuyVipClick(GameObject go)
        {
            Controls.get<TreasureLightControl>(null).SetCategory(23).ShowControl();
            return true;
        }

        /// <summary>
        /// When a prestige purchase is due: an item id below 1 returns false, and enough money
        /// sends the buy request for the current city and returns its result. Otherwise a
        /// not-enough-crystals assistant opens with a bank control parented to this one. When no
        /// purchase is due, the treasury opens on category 24.
        /// </summary>
        private bool buttonBuyPrestigeClick(GameObject go)
        {
            if (_currentUserVip.checkNeedBuyPrestige(_vipInfo.Points))
            {
                PremiumItems item = PremiumItemHelper.getPremiumItemByType(42);
                if (item.Id < 1)
                    return false;

                if (item.CrystalPrice <= getUser().Money)
                    return Action_WRAPPER_USER_BUY_PREMIUM_ITEM.create(item.Id, GameState.selfCityId, false);

                Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"),
                    Localization.Get("BANK_TITLE"), Controls.get<BankControl>(null).SetParentControl(this)).ShowControl();
            }
            else
            {
                Controls.get<TreasureLightControl>(null).SetCategory(24).ShowControl();
            }

            return true;
        }
    }
}
