/*
 * Slider card for one science: SetScienceInCityCard looks the science up in
 * GameStateStatic.sciencesDict by id, caches its level and sets the icon, and the label getters
 * read those cached values.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.prefabs;
using UnityEngine;

namespace dalbelix.ui.city_profile
{
    public class ScienceInCityCard : Control
    {
        [SerializeField]
        UISprite spriteIcon;

        private Science _science;        
        private int _level;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ScienceInCityCard SetScienceInCityCard(CityScience science)
        {
            this._science = GameStateStatic.sciencesDict[science.ScienceId];            
            this._level = _science.Level;
            KHAWUIHelper.setControlImage(spriteIcon, _science.Image);
            return this;
        }

        private string getLevelLabelText(ManagedLabel mLabel)
        {
            return _level.ToString();
        }

        private string getItemNameText(ManagedLabel mLabel)
        {
            string levelStr = string.Empty;
            // The suffix is added only above level 0: level 3 gives the name, a space, 3, a space
            // and the localized LVL text.
            if (this._level > 0)
            {
                levelStr = string.Format(" {0} {1}", _level, Localization.Get("LVL"));
            }
            return _science.GetName() + levelStr;
        }
    }
}
