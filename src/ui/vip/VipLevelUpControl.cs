/*
 * Shows the signed-in user's own VIP or prestige level and its bonuses, using the same card layout
 * as the browsing screen but without navigation, progress or buy buttons. ShowControl plays a
 * sound, subscribes the control to UserVipInfo with UpdateControl as the callback name, builds the
 * level-number map and then redraws. UpdateControl records the user's level id in VipExt and calls
 * FillPage. Bonus cards are reused across updates and destroyed in HideControl.
 */
using dalbelix.data.model;
using dalbelix.ui.bank;
using System;
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using UnityEngine;

namespace dalbelix.ui.vip
{
    public class VipLevelUpControl : Control
    {
        [SerializeField]
        ManagedLabel lblTitle;

        [SerializeField]
        ManagedLabel lblDescr1;

        [SerializeField]
        ManagedLabel lblDescr2;

        [SerializeField]
        UISprite spriteRibon;

        [SerializeField]
        UISprite spriteIcon;

        [SerializeField]
        GameObject goGlow;

        [SerializeField]
        GameObject goLevel;

        [SerializeField]
        GameObject goBottomPanel;

        [SerializeField]
        GameObject goScrollView;

        [SerializeField]
        GameObject goBonusGrid;

        /// <summary>
        /// Passed to ResizeScrollViewOnMobiles in ShowControl.
        /// </summary>
        private const int HEADER_HEIGHT = 340;

        /// <summary>
        /// The user's own level, reloaded by UpdateControl and again by getDescr1Text.
        /// </summary>
        private Vip _currentUserVip;

        private Dictionary<int, GameObject> numbersDict;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            SoundPlayerFunctions.PlaySound(2);

            this._userId = GameState.selfUserId;
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserVipInfo, 0, "UpdateControl");

            // numbersDict must be built before UpdateControl, because FillPage reads it.
            initNumbersDict();

            base.ShowControl();

            this.UpdateControl();

            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);
        }

        public override void UpdateControl()
        {
            this._currentUserVip = GameState.selfUser.getCurrentVip();

            // Writes the shown level's id to the shared VipExt.currentUserVipLevel field on every
            // update, not only on the first showing.
            VipExt.currentUserVipLevel = this._currentUserVip.Id;

            FillPage();

            base.UpdateControl();
        }

        public override void HideControl()
        {
            // Cards are destroyed on hide, so the next FillPage creates them again through
            // Controls.get.
            List<Transform> bonusCards = goBonusGrid.GetComponent<UIGrid>().GetChildList();
            foreach (Transform item in bonusCards)
            {
                goBonusGrid.GetComponent<UIGrid>().RemoveChild(item);
                item.GetComponent<Control>().RemoveControl();
            }

            base.HideControl();
        }

        /// <summary>
        /// Draws the level number, icon, ribbon and bonus list for the user's current level. FType
        /// 1 selects the VIP sprites; any other value selects the prestige sprites.
        /// </summary>
        private void FillPage()
        {
            foreach (GameObject number in numbersDict.Values)
                number.SetActive(false);
            if (numbersDict.ContainsKey(_currentUserVip.Level))
                numbersDict[_currentUserVip.Level].SetActive(true);

            if (_currentUserVip.FType == 1)
            {
                KHAWUIHelper.setControlImage(spriteIcon, "gui_icon_vip_mob");
                KHAWUIHelper.setControlImage(spriteRibon, "frame_background_blue");
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteIcon, "gui_icon_prestige_mob");
                KHAWUIHelper.setControlImage(spriteRibon, "frame_background_red");
            }

            int numberOfBonuses = 0;

            // Same card handling as the browsing screen: bonuses with empty or throwing
            // descriptions are skipped, kept cards are numbered from 1, and surplus grid children
            // are hidden after the loop.
            foreach (Bonus bonus in _currentUserVip.getVipBonuses())
            {
                String vipLevelCardDescription = String.Empty;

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
                    if (goBonusGrid.GetComponent<UIGrid>().GetChildList().Count > numberOfBonuses)
                    {
                        goBonusGrid.GetComponent<UIGrid>().GetChild(numberOfBonuses).gameObject.SetActive(true);
                        vipLevelCard = goBonusGrid.GetComponent<UIGrid>().GetChild(numberOfBonuses).GetComponent<VipLevelCard>();
                    }
                    else
                    {
                        vipLevelCard = Controls.get<VipLevelCard>(goBonusGrid);
                    }

                    numberOfBonuses++;

                    vipLevelCard.SetVipLevelCard(numberOfBonuses, vipLevelCardDescription);

                    vipLevelCard.ShowControl();
                }
            }

            for (int i = numberOfBonuses; i < goBonusGrid.GetComponent<UIGrid>().GetChildList().Count; i++)
            {
                goBonusGrid.GetComponent<UIGrid>().GetChild(i).gameObject.SetActive(false);
            }

            // Passes true to MakeTableLines, where the browsing screen passes false for the same
            // card layout.
            if (goBonusGrid.GetComponent<UIGrid>().GetChildList().Count > 0)
                (goBonusGrid.GetComponent<UIGrid>().GetChild(0).GetComponent<VipLevelCard>()).MakeTableLines(numberOfBonuses, true);

            goBonusGrid.GetComponent<UIGrid>().Reposition();

            goBonusGrid.SetActive(false);
            goBonusGrid.SetActive(true);
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Keys goLevel's children from 1 in transform order, so level 3 shows the third child; a
        /// level beyond the child count shows none.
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
        /// Returns only the VIP or prestige word, chosen from the user's current level, with FType
        /// 1 meaning VIP.
        /// </summary>
        private string getTitleText(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            if (GameState.selfUser.getCurrentVip().FType == 1)
                return Localization.Get("VIP_VIP");
            else
                return Localization.Get("VIP_PRESTIGE");
        }

        /// <summary>
        /// Also refreshes _currentUserVip, then fills VIP_INFO_S1 with the level number and the VIP
        /// or prestige word.
        /// </summary>
        private string getDescr1Text(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            this._currentUserVip = GameState.selfUser.getCurrentVip();
            if (_currentUserVip.FType == 1)
                return String.Format(Localization.Get("VIP_INFO_S1"), _currentUserVip.Level, Localization.Get("VIP_VIP"));
            else
                return String.Format(Localization.Get("VIP_INFO_S1"), _currentUserVip.Level, Localization.Get("VIP_PRESTIGE"));
        }

        /// <summary>
        /// Fills VIP_INFO_S2 with the VIP or prestige word and the fixed number 24 in both
        /// branches.
        /// </summary>
        private string getDescr2Text(ManagedLabel mLabel)
        {
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.UserVipInfo, 0);
            if (GameState.selfUser.getCurrentVip().FType == 1)
            {
                return String.Format(Localization.Get("VIP_INFO_S2"), Localization.Get("VIP_VIP"), 24);
            }
            else
            {
                return String.Format(Localization.Get("VIP_INFO_S2"), Localization.Get("VIP_PRESTIGE"), 24);
            }
        }
    }
}
