/*
 * Shows one daily quest award as a small card in one of two forms, finished or processing.
 * SetAwardItem stores the award and turns on only the matching visual group. It sets that group's
 * popup panel depth and registers the panel with ControlManager, then sets the icon. A rarity
 * background appears only for material or rune awards. The text getters read the stored award, so
 * SetAwardItem must run before any label asks for text.
 */
using dalterel.Plugins.xD2.slash.utility;
using dalterel.unity.extensions.gameobject;
using dalbelix.components;
using dalbelix.components.controls;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.net.requests;
using UnityEngine;

namespace dalbelix.ui.daily_quests
{
    class DailyQuestAwardItemCard : Control
    {
        [SerializeField] private ManagedLabel lblFinishedCount;
        [SerializeField] private ManagedLabel lblProcessingCount;
        [SerializeField] private UISprite spriteFinishedBGColor;
        [SerializeField] private UISprite spriteFinishedIcon;
        [SerializeField] private UISprite spriteProcessingBGColor;
        [SerializeField] private UISprite spriteProcessingIcon;
        [SerializeField] private GameObject goFinishedAward;
        [SerializeField] private GameObject goFinishedPopUpPanel;
        [SerializeField] private GameObject goProcessingAward;
        [SerializeField] private GameObject goProcessingPopUpPanel;


        /// <summary>
        /// Award given to SetAwardItem; the text getters dereference it, so it must be set first.
        /// </summary>
        private UserDailyQuestAward _awardItem;

        /// <summary>
        /// 1 for a finished award, 2 for one still in progress; it picks which visual group
        /// SetAwardItem sets up.
        /// </summary>
        private int _cardType;

        public DailyQuestAwardItemCard()
        {
        }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        /// <summary>
        /// Returns this for chaining. A cardType other than 1 or 2 still stores the award but
        /// changes no visual, so both groups keep their previous state.
        /// </summary>
        public DailyQuestAwardItemCard SetAwardItem(UserDailyQuestAward awardItem, int cardType, int depth)
        {
            _awardItem = awardItem;
            _cardType = cardType;

            switch (_cardType)
            {
                case 1: //Finished award
                    {
                        goFinishedAward.SetActive(true);
                        goProcessingAward.SetActive(false);

                        // The popup takes the depth passed in by the caller and is then registered
                        // with ControlManager, so it draws in the caller's layer.
                        goFinishedPopUpPanel.GetComponent<UIPanel>().depth = depth;
                        ControlManager.AddPanel(goFinishedPopUpPanel.GetComponent<UIPanel>(), true);

                        KHAWUIHelper.setControlImage(spriteFinishedIcon, _awardItem.GetIcon());
                        // Only awards with a positive materialId or runedId get a rarity-colored
                        // background; for others the background is hidden so an older color from a
                        // reused card does not show.
                        if (_awardItem.materialId > 0 || _awardItem.runedId > 0)
                        {
                            spriteFinishedBGColor.gameObject.SetActive(true);
                            KHAWUIHelper.setItemBGImage(spriteFinishedBGColor, _awardItem.GetRarityType(), true, 0.7f);
                        }
                        else
                        {
                            spriteFinishedBGColor.gameObject.SetActive(false);
                        }
                        break;
                    }
                case 2: //Processing award
                    {
                        goFinishedAward.SetActive(false);
                        goProcessingAward.SetActive(true);

                        goProcessingPopUpPanel.GetComponent<UIPanel>().depth = depth;
                        ControlManager.AddPanel(goProcessingPopUpPanel.GetComponent<UIPanel>(), true);

                        KHAWUIHelper.setControlImage(spriteProcessingIcon, _awardItem.GetIcon());
                        if (_awardItem.materialId > 0 || _awardItem.runedId > 0)
                        {
                            spriteProcessingBGColor.gameObject.SetActive(true);
                            KHAWUIHelper.setItemBGImage(spriteProcessingBGColor, _awardItem.GetRarityType(), true, 0.7f);
                        }
                        else
                        {
                            spriteProcessingBGColor.gameObject.SetActive(false);
                        }
                        break;
                    }
            }

            return this;
        }

        /// <summary>
        /// Finished and processing counts show the same value, the award's count as text.
        /// </summary>
        protected string getFinishedCountText(ManagedLabel mLabel)
        {
            return _awardItem.GetCount().ToString();
        }

        protected string getProcessingCountText(ManagedLabel mLabel)
        {
            return _awardItem.GetCount().ToString();
        }

        /// <summary>
        /// Puts the description in parentheses on a new line after the name when it is not empty.
        /// For name "Sword" and description "x2" this gives "Sword \n(x2)". With an empty
        /// description, only the name is shown.
        /// </summary>
        protected string getItemNameText(ManagedLabel mLabel)
        {
            return _awardItem.GetDescription().Length > 0 ? string.Format("{0} \n({1})", _awardItem.GetName(), _awardItem.GetDescription()) : _awardItem.GetName();
        }
    }
}
