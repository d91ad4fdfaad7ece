/*
 * Slider card for one troop type, filled from either a CityTroop or an ArmyTroop. Both setters
 * find the troop in GameStateStatic.troopsDict, take its count, read the unit level from
 * ResearchHelper and set the icon. The label getters only format those cached values, so a setter
 * must run before the labels are read.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.city_profile
{
    public class TroopInCityCard : Control
    {
        [SerializeField]
        UISprite spriteIcon;

        [SerializeField]
        GameObject goLevel;
        
        Troop _troop;
        int _count;
        int _level;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public TroopInCityCard SetCityTroopCard(CityTroop troop)
        {
            // The dictionary indexer throws if the troop id is absent from troopsDict.
            this._troop = GameStateStatic.troopsDict[troop.TroopId];
            this._count = troop.TroopCount;
            _level = ResearchHelper.GetUnitLevel(troop.TroopId);
            // The level marker is hidden when the level is 0.
            goLevel.SetActive(_level != 0);
            KHAWUIHelper.setControlImage(spriteIcon, _troop.GetImageIcon());
            return this;
        }


        public TroopInCityCard SetArmyTroopCard(ArmyTroop troop)
        {
            this._troop = GameStateStatic.troopsDict[troop.TroopId];
            this._count = troop.TroopCount;
            _level = ResearchHelper.GetUnitLevel(troop.TroopId);
            goLevel.SetActive(_level != 0);
            KHAWUIHelper.setControlImage(spriteIcon, _troop.GetImageIcon());
            return this;
        }
        
        private string getLevelText(ManagedLabel mLabel)
        {
            return string.Format("{0} {1}", _level, Localization.Get("LVL"));
        }

        private string getCountText(ManagedLabel mLabel)
        {
            return DALBELIXHelper.getFormattedNumber(this._count);
        }

        private string getItemNameText(ManagedLabel mLabel)
        {
            string levelStr = string.Empty;
            // Unlike getLevelText, the name gets a level suffix only when the level is above 0.
            if (this._level > 0)
            {
                levelStr = string.Format(" {0} {1}", _level, Localization.Get("LVL"));
            }
            return _troop.GetName() + levelStr;
        }

        public override void ShowControl()
        {
            base.ShowControl();            
        }
    }
}
