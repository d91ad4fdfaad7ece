/*
 * Placeholder slider card for an empty city slot in the player profile. It reports the slider card
 * type, and its found-button handler returns false without doing anything else.
 */
using dalbelix.data;
using dalbelix.data.model;
using synelix.subscription;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.player_profile
{
    public class CityRecordEmpty : dalbelix.components.Control
    {
        #region PUBLIC MEMBERS

        #endregion
        #region PRIVATE MEMBERS

        #endregion
        #region CONST VALUES START
        #endregion CONST VALUES END
        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SliderCard;
        }

        #endregion
        #region EVENTS
        bool foundButtonClick(UnityEngine.GameObject go)
        {
            return false;
        }
        #endregion
    }
}
