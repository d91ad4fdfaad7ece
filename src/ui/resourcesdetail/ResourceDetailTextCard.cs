/*
 * Shows one name-and-count row with an alternating background and a chosen text colour. SetText
 * stores both strings, colours the two labels, toggles the background and shows the control.
 * getNameText and getCountText return the stored strings.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.ComponentsErrors;

namespace dalbelix.ui.resourcesdetail
{
    public class ResourceDetailTextCard : Control
    {
        #region Public

        public ResourceDetailTextCard()
            : base()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region Methods

        /// <summary>
        /// Resets the shared stripe flag so the next SetText call on any card draws no background.
        /// </summary>
        public ResourceDetailTextCard SetFirst()
        {
            isSecond = false;

            return this;
        }

        public ResourceDetailTextCard SetText(string nameText, string countText = " ", Color32 color = default(Color32))
        {
            this.nameText = nameText;
            this.countText = countText;

            // isSecond is static, so the stripe alternates across every card in call order.
            // Example: after SetFirst, rows one, two and three get the background off, on and off.
            goBg.SetActive(isSecond);
            isSecond = !isSecond;

            // An all-zero colour, which includes the default argument, is replaced with white.
            if (color == default(Color))
            {
                color = Color.white;
            }
            goName.GetComponent<UILabel>().color = color;
            goCount.GetComponent<UILabel>().color = color;

            ShowControl();

            return this;
        }

        public override void ShowControl()
        {
            // A null countText hides the count column. The default " " keeps the column but leaves it
            // blank.
            if (countText == null)
            {
                goCount.SetActive(false);
            }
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
        protected string getNameText(ManagedLabel managedLabel)
        {
            return nameText;
        }

        protected string getCountText(ManagedLabel managedLabel)
        {
            return countText;
        }

        #endregion

        #endregion

        #region Additional Classes

        [SerializeField]
        GameObject goName;
        [SerializeField]
        GameObject goCount;
        [SerializeField]
        GameObject goBg;

        string nameText;
        string countText;
        static bool isSecond = false;

        #endregion
    }
}
