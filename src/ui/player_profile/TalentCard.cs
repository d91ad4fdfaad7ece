/*
 * Sets up a slider card for one hero talent and reports through an out flag whether the card
 * counts as blocked. SetTalent first clears every indicator. It then takes the restrictions of the
 * talent's next level when the talent is researched, or of the talent itself when it is not, and
 * picks the lock, gray and level icons from them. The stored talent, the needed-restriction count
 * and the restriction list are read later by the getters and click handlers. ResetControl puts
 * back a default talent; the handlers and the level text do nothing while the talent's Id is below
 * 1.
 */
using UnityEngine;
using dalbelix.components;
using System.Collections.Generic;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.additional_info_talents;

namespace dalbelix.ui.player_profile
{
    public class TalentCard : Control
    {
        [SerializeField]
        private ManagedLabel lblLevelLabel;
        [SerializeField]
        private ManagedLabel lblScienceNameLabel;
        [SerializeField]
        private UISprite spriteScienceImage;
        [SerializeField]
        private GameObject goLevelMaxIcon;
        [SerializeField]
        private GameObject goLevelIcon;
        [SerializeField]
        private GameObject goLock;
        [SerializeField]
        private GameObject goGlow;
        [SerializeField]
        private GameObject goFAQButton;

        HeroTalentStatic _talent;
        int _neededRestrictionsCount;
        List<HeroTalentRestriction> _restrictions = new List<HeroTalentRestriction>();

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public TalentCard SetTalent(HeroTalentStatic talent, bool researched, out bool blocked)
        {
            _talent = talent;

            // All four indicators are switched off first, so a card set up again does not keep
            // icons from an earlier talent.
            goLevelMaxIcon.SetActive(false);
            goLevelIcon.SetActive(false);
            goLock.SetActive(false);
            goGlow.SetActive(false);

            // blocked starts true and becomes false only in the researched branches, so an
            // unresearched talent reports blocked even when it has no restrictions.
            blocked = true;

            lblScienceNameLabel.setServerString(_talent.Name);
            KHAWUIHelper.setControlImage(spriteScienceImage, _talent.Image);

            _neededRestrictionsCount = 0;
            
            // A researched level is already owned, so the restrictions that matter are those for
            // upgrading to the next level.
            if (researched)
            {
                _neededRestrictionsCount = HeroTalentExt.GetNeededTalantRestrictionsCount(HeroTalentExt.NextLevel(_talent));
                _restrictions = HeroTalentExt.GetTalantRestriction(HeroTalentExt.NextLevel(_talent));
            }
            else
            {
                _neededRestrictionsCount = HeroTalentExt.GetNeededTalantRestrictionsCount(_talent);
                _restrictions = HeroTalentExt.GetTalantRestriction(_talent);
            }

            // The locked path needs a non-null list and a count above zero; a null list or a count
            // of 0 takes the unlocked path.
            if (_restrictions != null && _neededRestrictionsCount > 0)
            {
                // Graying is applied only after the tutorial is finished; during the tutorial the
                // lock still shows, but the image keeps its colour.
                if (QuestHelper.isTutorialFinished())
                {
                    KHAWUIHelper.SetSpriteGrayForScrollTalent(true, spriteScienceImage.gameObject);
                }

                goLock.SetActive(true);

                // A researched talent with unmet next-level restrictions is still not blocked; its
                // level icon shows, grayed once the tutorial is done.
                if (researched)
                {
                    blocked = false;
                    if (QuestHelper.isTutorialFinished())
                    {
                        KHAWUIHelper.SetSpriteGrayForScrollTalent(true, goLevelIcon);
                    }
                    goLevelIcon.SetActive(true);
                }
            }
            else
            {
                if (researched)
                {
                    blocked = false;
                    // At max level both the level icon and the max-level icon show; below max only
                    // the level icon shows; neither is grayed.
                    if (_talent.Level == HeroTalentExt.GetMaxLevel(_talent))
                    {
                        KHAWUIHelper.SetSpriteGrayForScrollTalent(false, goLevelIcon);
                        goLevelIcon.SetActive(true);
                        goLevelMaxIcon.SetActive(true);
                    }
                    else
                    {
                        KHAWUIHelper.SetSpriteGrayForScrollTalent(false, goLevelIcon);
                        goLevelIcon.SetActive(true);
                    }

                }
                // Clears any gray left on the image by an earlier locked setup.
                KHAWUIHelper.SetSpriteGrayForScrollTalent(false, spriteScienceImage.gameObject);
            }

            gameObject.SetActive(true);

            return this;
        }

        //возвращает талант котоый изучает игрок
        public HeroTalentStatic getTalent()
        {
            return _talent;
        }

        /// <summary>
        /// Holds the count computed in the last SetTalent call; it is 0 when the talent was
        /// unresearched and had no needed restrictions.
        /// </summary>
        public int getNeededRestrictionsCount()
        {
            return _neededRestrictionsCount;
        }

        //возвращает ограничения на следующее состояние таланта
        public List<HeroTalentRestriction> getRestrictions()
        {
            return _restrictions;
        }

        private string getLevelLabelText(ManagedLabel mLabel)
        {
            // Returns null for a placeholder talent with an Id below 1, otherwise the level number
            // as text.
            if (_talent.Id < 1)
            {
                return null;
            }

            return _talent.Level.ToString();
        }

        /// <summary>
        /// Swaps in the default talent and resets the toggle components before the base reset.
        /// </summary>
        public override void ResetControl()
        {
            _talent = Defaults.HeroTalentStatic;
            GetComponent<UIToggle>().ResetControl();
            GetComponent<UIToggledObjects>().ResetControl();
            base.ResetControl();
        }

        /// <summary>
        /// Opens the additional talent info control for this talent and returns true; returns false
        /// without opening anything when the Id is below 1.
        /// </summary>
        bool fAQButtonClick(GameObject go)
        {
            if (_talent.Id < 1)
            {
                return false;
            }

            Controls.get<AdditionalInfoTalentsControl>().SetTalent(_talent).ShowControl();
            return true;
        }

        /// <summary>
        /// Passes this card's UIToggle to the inherited _parent control so it can react to the
        /// selection; returns false for a placeholder talent.
        /// </summary>
        bool detailButtonClick(GameObject go)
        {
            if (_talent.Id < 1)
            {
                return false;
            }

            _parent.OnControlToggle(GetComponent<UIToggle>());
            return true;
        }
    }
}
