/*
 * Fills one row of a report table with an icon and a description for a bonus, a single building, a
 * building category or a science. Each Set method first toggles the two background objects from
 * the first flag, which the table alternates to stripe its rows. It then shows either the item
 * sprite or the science sprite and stores the text that getDescriptionLabelText returns. Missing
 * static data is handled by falling back to a random building or science, or to a placeholder
 * icon.
 */
using System;
using System.Collections.Generic;
using com.synelix.proto;
using dalbelix.components;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.reports
{
    public class ReportTableBonusesCard : Control
    {
        [SerializeField]
        private UISprite spriteItemIcon;
        [SerializeField]
        private UISprite spriteScienceIcon;
        [SerializeField]
        private GameObject goBgSelected;
        [SerializeField]
        private GameObject goBgNotSelected;
        private string _description = string.Empty;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ReportTableBonusesCard SetBonus(KeyValuePair<int, float> bonus, bool first = true)
        {
            goBgSelected.SetActive(first);
            goBgNotSelected.SetActive(!first);

            // The bonus key and amount are resolved both as a science bonus and as a hero talent
            // bonus. An Id of 0 or less from either lookup means there was no match.
            ScienceBonus scienceBonus = Bonus.getScienceBonusByBonusTypeAndAmount(bonus.Key, bonus.Value);
            HeroTalentBonus talentBonus = Bonus.getTalentBonusByBonusTypeAndAmount(bonus.Key, bonus.Value);
            // Icon priority runs from the science image, to the bonus-type image, to the talent
            // image, to the placeholder sprite. Science and talent images use the science sprite,
            // and the others use the item sprite.
            if (scienceBonus.Id > 0 && GameStateStatic.sciencesDict.ContainsKey(scienceBonus.ScienceId) && GameStateStatic.sciencesDict[scienceBonus.ScienceId].Image != null)
            {
                spriteItemIcon.gameObject.SetActive(false);
                spriteScienceIcon.gameObject.SetActive(true);
                KHAWUIHelper.setControlImage(spriteScienceIcon, GameStateStatic.sciencesDict[scienceBonus.ScienceId].Image);
            }
            else {
                if (GameStateStatic.bonusTypesDict.ContainsKey(bonus.Key) && GameStateStatic.bonusTypesDict[bonus.Key].Image != null)
                {
                    spriteItemIcon.gameObject.SetActive(true);
                    spriteScienceIcon.gameObject.SetActive(false);
                    KHAWUIHelper.setControlImage(spriteItemIcon, GameStateStatic.bonusTypesDict[bonus.Key].Image);
                }
                else if (talentBonus.Id > 0 && GameStateStatic.heroTalentStaticsDict.ContainsKey(talentBonus.TalentId) && GameStateStatic.heroTalentStaticsDict[talentBonus.TalentId].Image != null)
                {
                    spriteItemIcon.gameObject.SetActive(false);
                    spriteScienceIcon.gameObject.SetActive(true);
                    KHAWUIHelper.setControlImage(spriteScienceIcon, GameStateStatic.heroTalentStaticsDict[talentBonus.TalentId].Image);

                }
                else {
                    spriteItemIcon.gameObject.SetActive(true);
                    spriteScienceIcon.gameObject.SetActive(false);
                    KHAWUIHelper.setControlImage(spriteItemIcon, "prem_item_plug");
                }
            }


            // The description follows its own order. A matched science supplies its own text;
            // otherwise the bonus type's description template is filled in, or the text stays
            // empty when the type is unknown.
            if (scienceBonus.Id > 0)
            {
                _description = GameStateStatic.sciencesDict[scienceBonus.ScienceId].GetDescription();
            }
            else
            {
                string description = GameStateStatic.bonusTypesDict.ContainsKey(bonus.Key) ? GameStateStatic.bonusTypesDict[bonus.Key].GetDescription() : string.Empty;
                if (description.Contains("{0}"))
                {
                    float amount;
                    // A template that contains a percent sign receives the value times 100, so
                    // 0.15 becomes 15 for "{0}%". Without one, the raw value is used.
                    if (description.Contains("%"))
                    {
                        amount = bonus.Value*100;
                    }
                    else
                    {
                        amount = bonus.Value;
                    }
                    // The format keeps at most three decimals and drops trailing zeros. For
                    // example, 12.3456 gives "12.346" and 2.5 gives "2.5".
                    description = string.Format(description, string.Format("{0:0.###}", amount));
                }

                _description = description;
            }
            return this;
        }

        public ReportTableBonusesCard SetBuilding(BattleRecordMemberScoutBuilding building, bool first = true)
        {
            goBgSelected.SetActive(first);
            goBgNotSelected.SetActive(!first);
            spriteItemIcon.gameObject.SetActive(false);
            spriteScienceIcon.gameObject.SetActive(true);
            // An unknown level and type pair falls back to a random building so the row still has
            // an icon and a name. The level in the text is still the scouted one.
            Building bld = BuildingHelper.getBuildingByLevelAndType(building.BuildingLevel, building.BuildingType);
            if (bld.Id < 1)
            {
                bld = BuildingHelper.GetRandomBuilding();
            }

            KHAWUIHelper.setControlImage(spriteScienceIcon, bld.GetImageIcon());
            _description = string.Format("{0} {1} {2}", bld.GetName(), building.BuildingLevel, Localization.Get("LVL"));
            return this;
        }
        /// <summary>
        /// A category row. Only types 1, 2 and 4 set an icon and text: type 2 with count 3 gives
        /// the war label, then "(3 ", the SHT word and ")".
        /// </summary>
        public ReportTableBonusesCard SetBuildingType(int buildingsType, int count, bool first = true)
        {
            goBgSelected.SetActive(first);
            goBgNotSelected.SetActive(!first);
            spriteItemIcon.gameObject.SetActive(true);
            spriteScienceIcon.gameObject.SetActive(false);
            switch (buildingsType)
            {
                case 1:
                    KHAWUIHelper.setControlImage(spriteItemIcon, "icon_type_attack_buildings_resources");
                    _description = string.Format("{0} ({1} {2})", Localization.Get("RESOURCE_MULTIPLE"), count, Localization.Get("SHT"));
                    break;
                case 2:
                    KHAWUIHelper.setControlImage(spriteItemIcon, "icon_type_attack_buildings_military");
                    _description = string.Format("{0} ({1} {2})", Localization.Get("WAR_MULTIPLE"), count, Localization.Get("SHT"));
                    break;
                case 4:
                    KHAWUIHelper.setControlImage(spriteItemIcon, "icon_type_attack_buildings_other");
                    _description = string.Format("{0} ({1} {2})", Localization.Get("OTHERS"), count, Localization.Get("SHT"));
                    break;
            }
            return this;
        }

        public ReportTableBonusesCard SetScience(BattleRecordMemberScoutScience science, int houseOfShadowsLevel, bool first = true)
        {
            goBgSelected.SetActive(first);
            goBgNotSelected.SetActive(!first);
            spriteItemIcon.gameObject.SetActive(false);
            spriteScienceIcon.gameObject.SetActive(true);
            Science sir = ScienceHelper.GetScienceByLevelAndType(science.ScienceLevel, science.ScienceType);
            if (sir.Id < 1)
            {
                sir = ScienceHelper.GetRandomScience();
            }

            KHAWUIHelper.setControlImage(spriteScienceIcon, sir.Image);
            // Science levels are shown only from house of shadows 18 upward. Below that, the level
            // is replaced by a question mark.
            if (houseOfShadowsLevel >= 18)
            {
                _description = string.Format("{0} ({1} {2})", sir.GetName(), science.ScienceLevel, Localization.Get("LVL"));
            }
            else
            {
                _description = string.Format("{0} (? {1})", sir.GetName(), Localization.Get("LVL"));
            }
            return this;
        }

        private string getDescriptionLabelText(ManagedLabel mLabel)
        {
            return _description;
        }
    }
}
