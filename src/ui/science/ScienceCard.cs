/*
 * Fills one science slider card from a Science record and tells the caller whether the card should
 * count as blocked. SetScience chooses which science's restrictions matter: the next level if the
 * current one is researched, otherwise the science itself. It asks the city state how many of
 * those restrictions are still unmet and shows or hides the lock, level, max-level, glow and gray
 * visuals from that count. The stored science, restriction list and count are what the getters
 * return afterwards, so SetScience has to run first.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.additional_info;
using dalbelix.ui.troop_shop;
using System.Collections.Generic;
using UnityEngine;
using Controls = dalbelix.components.Controls;
using dalbelix.quest;

namespace dalbelix.ui.science
{
    public class ScienceCard : Control
    {
        [SerializeField] private ManagedLabel lblLevelLabel;
        [SerializeField] private ManagedLabel lblScienceNameLabel;
        [SerializeField] private UISprite spriteScienceImage;
        [SerializeField] private GameObject goLevelMaxIcon;
        [SerializeField] private GameObject goLevelIcon;
        [SerializeField] private GameObject goLock;
        [SerializeField] private GameObject goGlow;
        [SerializeField] private GameObject goFAQButton;

        private Science _science;
        private List<ScienceRestriction> _restrictions = new List<ScienceRestriction>();

        public int _scienceId;
        private int _neededRestrictionsCount;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// blocked starts true and becomes false only when the science is researched, or when it is
        /// not researched, the unmet count is zero and RestrictionCard reports every restriction as
        /// completed. A researched science whose next level still has unmet restrictions therefore
        /// shows the lock but is not blocked.
        /// </summary>
        public ScienceCard SetScience(Science science, bool researched, out bool blocked)
        {
            _science = science;
            _scienceId = science.Id;
            blocked = true;
            // Clearing the list here means a card reused from an earlier science keeps no stale
            // restrictions when the branches below assign nothing.
            _restrictions.Clear();

            lblScienceNameLabel.setServerString(_science.Name);

            _neededRestrictionsCount = 0;
            if (researched)
            {
                Science nextScience = _science.NextLevel();
                // If NextLevel gives an Id of 0 or below, the count stays 0 and the list stays
                // empty, so the card takes the unlocked branch.
                if (nextScience.Id > 0)
                {
                    _neededRestrictionsCount = GameState.selfCity.getNeededScienceRestrictionsCount(nextScience);
                    // A new List built from the returned restrictions holds copies of their
                    // references, so later changes to the card's list leave the source collection
                    // alone.
                    _restrictions = new List<ScienceRestriction>(nextScience.GetScienceRestrictions());
                }
            }
            else
            {
                _neededRestrictionsCount = GameState.selfCity.getNeededScienceRestrictionsCount(_science);
                _restrictions = new List<ScienceRestriction>(_science.GetScienceRestrictions());
            }

            // The glow only mirrors the toggle state at the moment SetScience is called; it is not
            // updated here when the toggle changes later.
            if (GetComponent<UIToggle>().value)
            {
                goGlow.SetActive(true);
            }
            else
            {
                goGlow.SetActive(false);
            }

            KHAWUIHelper.setControlImage(spriteScienceImage, _science.Image);

            if (_restrictions != null && _neededRestrictionsCount > 0)
            {
                // Graying is skipped until the tutorial is finished, but the lock icon is shown
                // either way.
                if (QuestHelper.isTutorialFinished())
                    KHAWUIHelper.SetSpriteGrayForScrollScience(true, spriteScienceImage.gameObject);
                goLock.SetActive(true);
                goLevelMaxIcon.SetActive(false);

                if (researched)
                {
                    blocked = false;
                    if (QuestHelper.isTutorialFinished())
                        KHAWUIHelper.SetSpriteGrayForScrollScience(true, goLevelIcon);
                    goLevelIcon.SetActive(true);
                }
                else goLevelIcon.SetActive(false);
            }
            else
            {
                goLock.SetActive(false);

                if (researched)
                {
                    blocked = false;
                    // The max-level check has to come before the Level >= 1 check, because a
                    // science at its maximum level also meets that second condition.
                    if (_science.Level == _science.GetMaxLevel())
                    {
                        KHAWUIHelper.SetSpriteGrayForScrollScience(false, goLevelIcon);
                        goLevelIcon.SetActive(true);
                        goLevelMaxIcon.SetActive(true);
                    }
                    else if (_science.Level >= 1)
                    {
                        KHAWUIHelper.SetSpriteGrayForScrollScience(false, goLevelIcon);
                        goLevelIcon.SetActive(true);
                        goLevelMaxIcon.SetActive(false);
                    }
                    else
                    {
                        goLevelIcon.SetActive(false);
                        goLevelMaxIcon.SetActive(false);
                    }
                }
                else
                {
                    goLevelIcon.SetActive(false);
                    goLevelMaxIcon.SetActive(false);

                    // With an empty restriction list the loop never runs, so isAllCompleted stays
                    // true and the card is unblocked.
                    bool isAllCompleted = true;
                    if (_restrictions != null)
                    {
                        foreach (var restriction in _restrictions)
                        {
                            if (RestrictionCard.isRestrictionNotCompleted(restriction.FType, restriction.Value, 0))
                            {
                                isAllCompleted = false;
                                break;
                            }
                        }

                        if (isAllCompleted)
                        {
                            blocked = false;
                        }
                    }
                }

                // Reused cards may have been grayed by an earlier locked science, so every
                // unlocked case clears the gray here.
                KHAWUIHelper.SetSpriteGrayForScrollScience(false, spriteScienceImage.gameObject);
            }

            gameObject.SetActive(true);
            return this;
        }

        public Science getScience()
        {
            return _science;
        }

        public List<ScienceRestriction> getRestrictions()
        {
            return _restrictions;
        }

        public int GetNeededRestrictionsCount()
        {
            return _neededRestrictionsCount;
        }

        private string getLevelLabelText(ManagedLabel mLabel)
        {
            // An Id below 1 marks an empty science, so no level text is produced.
            if (_science.Id < 1) return null;
            return _science.Level.ToString();
        }

        public override void ResetControl()
        {
            // After a reset the card holds the default science, and the Id checks in the click
            // handlers then return false.
            _science = Defaults.Science;
            GetComponent<UIToggle>().ResetControl();
            GetComponent<UIToggledObjects>().ResetControl();
            base.ResetControl();
        }

        private bool fAQButtonClick(GameObject go)
        {
            if (_science.Id < 1) return false;
            Controls.get<AdditionalInfoControl>().SetScience(_science).ShowControl();
            return true;
        }

        private bool detailButtonClick(GameObject go)
        {
            if (_science.Id < 1) return false;
            // The parent control receives this card's toggle, so the selection is handled by the
            // parent and not by the card.
            _parent.OnControlToggle(GetComponent<UIToggle>());
            return true;
        }
    }
}
