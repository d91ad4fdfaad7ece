/*
 * Displays one building of a city as a slider card, showing its icon, its name and a level badge
 * that appears only when the level is not zero.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;


namespace dalbelix.ui.city_profile
{
    public class BuildingInCityCard : Control
    {
        [SerializeField]
        private UISprite spriteIcon;
        [SerializeField]
        private GameObject goLevel;

        private Building _building;
        private int _level = 0;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public BuildingInCityCard SetBuildingCard(CityBuilding building)
        {
            // The card looks up the shared Building by the city building's BuildingId, and the
            // level shown is that Building's Level.
            _building = GameStateStatic.buildingsDict[building.BuildingId()];
            _level = _building.Level;
            goLevel.SetActive(_level != 0);
            KHAWUIHelper.setControlImage(spriteIcon, _building.GetImageIcon());

            return this;
        }

        private string getLevelText(ManagedLabel mLabel)
        {
            return string.Format("{0} {1}", _level, Localization.Get("LVL"));
        }

        private string getItemNameText(ManagedLabel mLabel)
        {
            string labelLevel = string.Empty;
            if (_level > 0)
            {
                // For level 3 the name gets the suffix " 3 " plus the localized LVL text. Level 0
                // leaves the bare building name.
                labelLevel = string.Format(" {0} {1}", _level, Localization.Get("LVL"));
            }

            return _building.GetName() + labelLevel;
        }
    }
}
