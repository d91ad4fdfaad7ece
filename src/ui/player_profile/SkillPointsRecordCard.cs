/*
 * Fills a slider card for one user title. The card glows when the title matches the player's
 * current title, shows the title name and a rank icon chosen by position, and builds text for the
 * level number and the points the title needs. SetSkillPointsRecord must run before the text
 * getters, because they read the title and number it stores.
 */
using UnityEngine;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.player_profile
{
    internal class SkillPointsRecordCard : Control
    {
        [SerializeField]
        private ManagedLabel lblName2Label;
        [SerializeField]
        private UISprite spriteIcon;
        [SerializeField]
        private GameObject goGlow;
        [SerializeField]
        private GameObject goLevelGlowIcon;

        UserTitle _userTitle;
        int _number;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public SkillPointsRecordCard SetSkillPointsRecord(UserTitle userTitle, int number)
        {
            _userTitle = userTitle;
            _number = number;

            // The glow shows and the icon stays in colour only when the player's title id equals
            // this card's title id; every other title gets no glow and a gray icon.
            if (GameState.selfUser.Title == _userTitle.Id)
            {
                goGlow.SetActive(true);
                KHAWUIHelper.SetSpriteGrayForScroll(false, goLevelGlowIcon);
            }
            else
            {
                goGlow.SetActive(false);
                KHAWUIHelper.SetSpriteGrayForScroll(true, goLevelGlowIcon);
            }

            lblName2Label.setServerString(_userTitle.TitleName);

            // The icon name comes from the number, so number 3 gives "player_rank_lvl_3".
            string iconId = string.Format("player_rank_lvl_{0}", _number);
            KHAWUIHelper.setControlImage(spriteIcon, iconId);

            return this;
        }

        private string getLevelCountText(ManagedLabel mLabel)
        {
            return _number.ToString();
        }

        private string getFinishLabelText(ManagedLabel mLabel)
        {
            // The NeedUpkeep amount is formatted by the quantity helper, then a space and the text
            // localized from the "POINTOV" key are added.
            return DALBELIXHelper.AsQuantityString(_userTitle.NeedUpkeep) + " " + Localization.Get("POINTOV"); 
        }
    }
}
