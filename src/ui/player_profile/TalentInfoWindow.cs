/*
 * Window for a single hero talent that shows the current and next level and then exactly one of
 * three panels: max level, blocked with a list of unmet restrictions, or buy with a research
 * button. SetTalent and SetParentControl must be called before ShowControl. ShowControl copies the
 * parent's panel depth, subscribes to hero talent data with the name "UpdateControl", and then
 * calls UpdateControl. UpdateControl swaps the given talent for the level the player owns of the
 * same FType. SetLevelDescriptionPanel then fills _restrictions and _allRestrictionsComplete,
 * which decide the panel. HideControl removes the restriction cards and clears the parent's talent
 * flags.
 */
using System;
using UnityEngine;
using dalbelix.ui.external;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.communication.action;
using dalbelix.quest;
using dalbelix.data;
using System.Linq;
using System.Collections.Generic;
using dalbelix.ui.popups;
using dalbelix.ui.troop_shop;
using dalbelix.ui.additional_info_talents;

namespace dalbelix.ui.player_profile
{
    public class TalentInfoWindow : Control
    {
        [SerializeField]
        private UISprite spriteTalentImage;
        [SerializeField]
        private UISprite spriteCurrentLevelIcon;
        [SerializeField]
        private UISprite spriteNextLevelIcon;
        [SerializeField]
        private GameObject goBGPanel;
        [SerializeField]
        private GameObject goTalentInfoPanel;
        [SerializeField]
        private GameObject goLevelDescriptions;
        [SerializeField]
        private GameObject goNextLevelPanel;
        [SerializeField]
        private GameObject goBuyPanel;
        [SerializeField]
        private GameObject goResearchButton;
        [SerializeField]
        private GameObject goBlockedPanel;
        [SerializeField]
        private GameObject goGridRestrictions;
        [SerializeField]
        private GameObject goMaxLevelPanel;
        [SerializeField]
        private GameObject goBlueBG;
        [SerializeField]
        private GameObject goRedBG;

        HeroTalentStatic _talent;
        HeroTalentStatic _talentNextLevel;
        const int BLOCKED_PANEL_HEX_BG_HEIGHT = 430;
        /// <summary>
        /// This y position is used for the restriction grid only when it holds more than one card.
        /// </summary>
        const int RESTRICTIONS_POS = 67;
        /// <summary>
        /// Set by SetLevelDescriptionPanel and read by UpdateControl to choose the blocked panel.
        /// </summary>
        bool _allRestrictionsComplete;
        /// <summary>
        /// Set through SetParentControl; ShowControl reads its panel depth without a null check, so
        /// it must be set before the window is shown.
        /// </summary>
        UserProfileControl parentControl;
        List<HeroTalentRestriction> _restrictions = new List<HeroTalentRestriction>();
        /// <summary>
        /// The restriction cards currently in the grid; they are removed and rebuilt on every
        /// blocked update and removed on hide.
        /// </summary>
        List<RestrictionCard> cards = new List<RestrictionCard>();


        public override ControlType getType()
        {
            return ControlType.Window;
        }

        public TalentInfoWindow SetTalent(HeroTalentStatic talent)
        {
            _talent = talent;
            _userId = GameState.selfUserId;

            // If the player owns any level of a talent with the same FType, the window switches to
            // that owned level and the level after it. Otherwise the given talent is the first
            // level to buy, so the next level is the talent itself. Example: passing level 1 of a
            // type the player owns at level 2 shows level 2, with level 3 as next.
            if (GameState.heroUserTalentsList.Any(x => GameStateStatic.heroTalentStaticsDict[x.HeroTalentId].FType == _talent.FType))
            {
                // Find returns the first matching owned entry; the Any check above ensures one
                // exists.
                _talent = GameStateStatic.heroTalentStaticsDict[GameState.heroUserTalentsList.Find(x => GameStateStatic.heroTalentStaticsDict[x.HeroTalentId].FType == _talent.FType).HeroTalentId];
                _talentNextLevel = HeroTalentExt.NextLevel(_talent);
            }
            else
            {
                _talentNextLevel = _talent;
            }

            KHAWUIHelper.setControlImage(spriteTalentImage, _talent.Image);

            return this;
        }

        public TalentInfoWindow SetParentControl(UserProfileControl control)
        {
            parentControl = control;
            return this;
        }

        public override void ShowControl()
        {
            // Subscribes before the base show, so later talent data changes are tied to
            // UpdateControl.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0, "UpdateControl");

            base.ShowControl();

            // The background panel and the scroll view both take the parent's depth before they
            // are registered with ControlManager.
            goBGPanel.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goBGPanel.GetComponent<UIPanel>());

            MainScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());

            // The scroll view is resized for mobile first and then its position is reset, so the
            // reset uses the new size.
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles();
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();

            UpdateControl();
        }

        public override void UpdateControl()
        {
            // All three panels are hidden first; each branch below turns exactly one of them back
            // on.
            goBuyPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goMaxLevelPanel.SetActive(false);

            // Re-resolves the owned level, which may have changed since SetTalent. There is no
            // else branch here, so _talentNextLevel keeps its earlier value when nothing of this
            // FType is owned.
            if (GameState.heroUserTalentsList.Any(x => GameStateStatic.heroTalentStaticsDict[x.HeroTalentId].FType == _talent.FType))
            {
                _talent = GameStateStatic.heroTalentStaticsDict[GameState.heroUserTalentsList.Find(x => GameStateStatic.heroTalentStaticsDict[x.HeroTalentId].FType == _talent.FType).HeroTalentId];
                _talentNextLevel = HeroTalentExt.NextLevel(_talent);
            }

            // Must run before the checks below, because it refreshes _restrictions and
            // _allRestrictionsComplete.
            SetLevelDescriptionPanel();

            // The max-level panel needs the current level to be the max and this exact talent id
            // to be owned.
            if (_talent.Level == HeroTalentExt.GetMaxLevel(_talent) && IsTalentResearched(_talent.Id))
            {
                goBlueBG.SetActive(true);
                goRedBG.SetActive(false);
                goMaxLevelPanel.SetActive(true);
            }
            else if (_restrictions.Count > 0 && !_allRestrictionsComplete)
            {
                // This is the blocked case: at least one restriction exists and at least one of
                // them is unmet.
                goBlueBG.SetActive(false);
                goRedBG.SetActive(true);

                // Cards from the previous update are removed before one card is built for each
                // restriction, so repeated updates do not stack cards.
                foreach (RestrictionCard card in cards)
                {
                    card.RemoveControl();
                }
                cards.Clear();

                foreach (HeroTalentRestriction restriction in _restrictions)
                {
                    RestrictionCard card = Controls.get<RestrictionCard>(goGridRestrictions).SetRestriction(restriction.FType, restriction.Value);
                    card.ShowControl();
                    cards.Add(card);
                }
                goGridRestrictions.GetComponent<UIGrid>().Reposition();

                goBlockedPanel.SetActive(true);

                // With two or more cards the grid is placed at y 67; with a single card it stays
                // at 0.
                goGridRestrictions.transform.localPosition = new Vector3(0, cards.Count > 1 ? RESTRICTIONS_POS : 0);
            }
            else
            {
                goBlueBG.SetActive(true);
                goRedBG.SetActive(false);

                goBuyPanel.SetActive(true);

                // The cost is the talent's own CostPoints, unless it is studied and below max;
                // then the next level's cost applies. Example: a studied level 2 of 3 costs what
                // level 3 costs.
                int neededUpkeep = _talent.CostPoints;
                if (HeroTalentExt.IsStudied(_talent) && _talent.Level != HeroTalentExt.GetMaxLevel(_talent))
                {
                    neededUpkeep = HeroTalentExt.NextLevel(_talent).CostPoints;
                }

                // The button is disabled only when points are below the cost; equal points enable
                // it.
                if (GameState.selfHero.Points < neededUpkeep)
                {
                    KHAWUIHelper.SetButtonState(false, goResearchButton, 1f);
                }
                else
                {
                    KHAWUIHelper.SetButtonState(true, goResearchButton, 1f);
                }
            }

            base.UpdateControl();

            SetControlChanged();
        }

        public override void HideControl()
        {
            // Removes the restriction cards and resets the parent's open-window flag and talent
            // card reference, if a parent was set.
            foreach (RestrictionCard card in cards)
            {
                card.RemoveControl();
            }
            cards.Clear();

            if (parentControl != null)
            {
                parentControl._isTalentInterfaceOpened = false;
                parentControl._talentCard = null;
            }

            base.HideControl();
        }

        /// <summary>
        /// Matches the exact talent id, so owning a different level of the same FType returns
        /// false.
        /// </summary>
        public bool IsTalentResearched(int talentId)
        {
            if (GameState.heroUserTalentsList.Any(x => x.HeroTalentId == talentId))
            {
                return true;
            }

            return false;
        }

        void SetLevelDescriptionPanel()
        {
            // When the next level is a real level above 1, the next-level panel shows and the
            // restrictions come from that next level.
            if (_talentNextLevel.Id > 0 && _talentNextLevel.Level > 1)
            {
                goNextLevelPanel.SetActive(true);
                spriteNextLevelIcon.UpdateAnchors();
                KHAWUIHelper.SetSpriteBlockedForMobile(true, spriteNextLevelIcon.gameObject);
                goLevelDescriptions.GetComponent<UITable>().Reposition();
                _restrictions = HeroTalentExt.GetTalantRestriction(_talentNextLevel);
            }
            else
            {
                // An unowned talent is checked against its own restrictions; an owned one with no
                // real next level gets an empty list.
                if (!IsTalentResearched(_talent.Id))
                {
                    _restrictions = HeroTalentExt.GetTalantRestriction(_talent);
                }
                else
                {
                    _restrictions = new List<HeroTalentRestriction>();
                }
                
                // The next-level panel is hidden only when the next level is a placeholder with an
                // Id below 1.
                if (_talentNextLevel.Id < 1)
                {
                    goNextLevelPanel.SetActive(false);
                }
                else
                {
                    goNextLevelPanel.SetActive(true);
                }

                goLevelDescriptions.GetComponent<UITable>().Reposition();
            }

            // Starts true and flips to false at the first unmet restriction, so an empty list
            // counts as complete.
            _allRestrictionsComplete = true;
            foreach (HeroTalentRestriction restriction in _restrictions)
            {
                if (dalbelix.ui.troop_shop.RestrictionCard.isRestrictionNotCompleted(restriction.FType, restriction.Value))
                {
                    _allRestrictionsComplete = false;
                    break;
                }
            }
        }

        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_talent.Id < 1)
            {
                return null;
            }

            return _talent.GetName();
        }

        private string getLevelCountText(ManagedLabel mLabel)
        {
            if (_talent.Id < 1)
            {
                return null;
            }

            // An unstudied level 1 is shown as level 0, since nothing has been learned yet.
            if (!_talent.IsStudied() && _talent.Level == 1)
            {
                return "0";
            }

            return _talent.Level.ToString() ;
        }

        private string getNextLevelCountText(ManagedLabel mLabel)
        {
            if (_talentNextLevel.Id < 1)
            {
                return null;
            }

            return _talentNextLevel.Level.ToString();
        }

        private string getCurrentLevelTxtText(ManagedLabel mLabel)
        {
            if (_talent.Id < 1)
            {
                return null;
            }
            
            // Unstudied level 1 gives the localized "CURRENT_LEVEL" text plus " (0)" with no
            // colon; level 2 gives " (2):".
            if (!_talent.IsStudied() && _talent.Level == 1)
            {
                return Localization.Get("CURRENT_LEVEL") + " (0)";
            }

            return Localization.Get("CURRENT_LEVEL") + " (" + _talent.Level + "):" ;
        }

        private string getNextLevelTxtText(ManagedLabel mLabel)
        {
            if (_talentNextLevel.Id < 1)
            {
                return null;
            }

            return Localization.Get("NEXT_LEVEL") + " (" + _talentNextLevel.Level + "):" ;
        }

        private string getCurrentLevelDescriptionText(ManagedLabel mLabel)
        {
            // No current description is shown for a placeholder or an unstudied level 1.
            if (_talent.Id < 1 || (!_talent.IsStudied() && _talent.Level == 1))
            {
                return null;
            }

            return _talent.GetDescription();
        }

        private string getNextLevelDescriptionText(ManagedLabel mLabel)
        {
            if (_talentNextLevel.Id < 1)
            {
                return null;
            }

            return _talentNextLevel.GetDescription();
        }

        private string getBuyTalentNameLabelText(ManagedLabel mLabel)
        {
            if (_talentNextLevel.Id < 1)
            {
                return null;
            }


            // Gives the next level's name followed by the lowercased localized "LEVEL_LOWER" word
            // and the level number in parentheses, for example a name plus " (level 3)".
            return string.Format("{0} ({1} {2})", _talentNextLevel.GetName(), Localization.Get("LEVEL_LOWER").ToLower(), _talentNextLevel.Level);
        }

        private string getNeedPointsLabelText(ManagedLabel mLabel)
        {
            if (_talent.Id < 1)
            {
                return null;
            }

            // Uses the same cost rule as UpdateControl; change both together so the label and the
            // button state agree.
            int neededUpkeep = _talent.CostPoints;
            if (HeroTalentExt.IsStudied(_talent) && _talent.Level != HeroTalentExt.GetMaxLevel(_talent))
            {
                neededUpkeep = HeroTalentExt.NextLevel(_talent).CostPoints;
            }
            return string.Format("{0}: {1}", Localization.Get("LEARN"), neededUpkeep);
        }

        private string getFreePointsCountLabelText(ManagedLabel mLabel)
        {
            // The label subscribes to hero user data each time its text is requested, then shows
            // the hero's free points.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser, 0);
            return GameState.selfHero.Points.ToString();
        }

        bool talentFAQButtonClick(GameObject go)
        {
            if (_talent.Id < 1)
            {
                return false;
            }

            Controls.get<AdditionalInfoTalentsControl>().SetTalent(_talent).ShowControl();
            return true;
        }

        bool talentResetButtonClick(GameObject go)
        {
            // Opens the buy-or-use control for a premium item looked up by type, with the
            // localized "DROP_HERO_TALENTS" text.
            Controls.get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(PremiumItemHelper.getPremiumItemByType(31), Localization.Get("DROP_HERO_TALENTS"), string.Empty, 0).ShowControl();
            return true;
        }

        bool researchButtonClick(GameObject go)
        {
            // A captive or dead hero gets a message box instead of research, and the click still
            // returns true.
            if (getHero().isCaptiveOrDead())
            {
                Controls.get<AssistantSmallControl>().Set(1, Localization.Get("RESTR_HERO_IN_PRISON"), Localization.Get("OK"), null).ShowControl();
                return true;
            }
            // A studied talent sends the next level's id to the research action; an unstudied one
            // sends its own id. The click returns the result of create.
            if (_talent.IsStudied())
            {
                return Action_WRAPPER_HERO_TALENT_START.create(HeroTalentExt.NextLevel(_talent).Id);
            }
            else
            {
                return Action_WRAPPER_HERO_TALENT_START.create(_talent.Id);
            }
        }
    }
}
