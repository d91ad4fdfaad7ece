/*
 * Lists every entry of GameStateStatic.userTitlesDict as a SkillPointsRecordCard in a scrollable
 * grid, numbered from 1 in the order the dictionary's values are enumerated. Showing the control
 * matches the scroll panel's depth to its own and registers the panel with ControlManager before
 * the cards are built. Hiding hides, removes and forgets each card, so the next show starts from
 * an empty grid.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class UserProfileTitlesControl : Control
    {
        [SerializeField]
        private GameObject goScrollView;

        [SerializeField]
        private GameObject goGrid;

        [SerializeField]
        private GameObject goScrollBar;

        private const int MOBILE_TOP_PANEL_HEIGHT = 217;

        private List<Control> cards = new List<Control>();
        
        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            base.ShowControl();
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());
            fillTable();
        }

        public override void HideControl()
        {
            ClearCards();
            base.HideControl();
        }

        private void ClearCards()
        {
            foreach (Control card in cards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            cards.Clear();
        }

        private void fillTable()
        {
            float scrollOffset = 1f;
            // Position handed to each card, starting at 1 and following the order in which the
            // dictionary's values are enumerated.
            int i = 1;
            foreach (UserTitle skillPoints in GameStateStatic.userTitlesDict.Values)
            {
                var card = Controls.get<SkillPointsRecordCard>(goGrid).SetSkillPointsRecord(skillPoints, i);
                card.ShowControl();
                cards.Add(card);
                i++;
            }
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();

            // The mobile resize runs after the grid layout and the scroll reset, using the top
            // panel height constant.
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(MOBILE_TOP_PANEL_HEIGHT);
        }
    }
}
