/*
 * Shows a single text string on a card. SetText stores the string and shows the control at once,
 * and getLabelText hands the stored text back to the label.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.ComponentsErrors;

namespace dalbelix.ui.resourcesdetail
{
    public class ResourceDetailGlowCard : Control
    {
        #region Public

        public ResourceDetailGlowCard()
            : base()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Methods

        /// <summary>
        /// Calling SetText again replaces the text and shows the control again; it returns this so
        /// calls can chain.
        /// </summary>
        public ResourceDetailGlowCard SetText(string text)
        {
            this.text = text;

            ShowControl();

            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        #endregion
        #endregion

        #region Private

        #region Methods
        protected string getLabelText(ManagedLabel managedLabel)
        {
            return text;
        }

        #endregion
        #endregion
        #region Additional Classes

        [SerializeField]
        ManagedLabel lblLabel;

        string text;
        #endregion
    }
}
