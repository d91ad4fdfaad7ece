/*
 * Slider card that shows a hero's level and an avatar inside a camp army card. SetCard must supply
 * the hero before ShowControl, which subscribes to hero data and refreshes the avatar.
 */
using System;
using UnityEngine;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.components.Mobile;
using dalbelix.ui.Mobile.tower_info;
using dalbelix.data;
using TNetSdk;

namespace dalbelix.ui.camp
{
    public class CampHeroCard : Control
    {
        [SerializeField]
        ManagedLabel lblHeroLevel;
        [SerializeField]
        UISprite spriteHeroAvatar;

        HeroUser hero = Defaults.HeroUser;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CampHeroCard SetCard(HeroUser hero)
        {
            this.hero = hero;
            return this;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0);
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl()
        {
            // The avatar comes from GameState.selfUser's hero avatar name, not from the stored
            // hero.
            KHAWUIHelper.setControlImage(spriteHeroAvatar, GameState.selfUser.getHeroAvatarName(true));
            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        /// <summary>
        /// Level 7 renders as "7 " followed by the localized LVL text.
        /// </summary>
        string getHeroLevelText(ManagedLabel managedLabel)
        {
            return String.Format("{0} {1}", hero.Level, Localization.Get("LVL"));
        }
    }
}
