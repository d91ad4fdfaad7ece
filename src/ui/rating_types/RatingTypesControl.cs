/*
 * Menu that opens either the player rating list or the alliance rating list; hiding it also resets
 * the bottom viewport buttons.
 */
using dalbelix.components;
using dalbelix.ui.viewport;
using dalbelix.ui.village;
using UnityEngine;
using dalbelix.data;
using synelix.collection;
using dalbelix.data.model;
using dalbelix.ui.about;
using dalbelix.ui.message;
using dalbelix.ui.language;
using dalbelix.ui.clan_details;

namespace dalbelix.ui.rating_types
{
    public class RatingTypesControl : Control
    {
        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void HideControl()
        {
            // The bottom buttons are reset before the base hide runs.
            Controls.get<ViewPortBottomMobile>().ResetButtons();
            base.HideControl();
        }

        private bool playersButtonClick(GameObject go)
        {
            ui.rating.RatingControl ratingControl = Controls.get<ui.rating.RatingControl>();
            ratingControl.ShowControl();
            return true;
        }

        private bool alliancesButtonClick(GameObject go)
        {
            ui.alliance.AllianceRatingControl allianceRatingControl = Controls.get<ui.alliance.AllianceRatingControl>();
            // The alliance list is reset before each show, while the player list is shown in
            // whatever state it was left.
            allianceRatingControl.ResetControl();
            allianceRatingControl.ShowControl();
            return true;
        }
    }

}
