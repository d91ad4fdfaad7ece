/*
 * Shows a scrolling table with one LevelsExpRecordCard for each entry of
 * GameStateStatic.heroStaticsDict. The table is built every time the control is shown and torn
 * down when it is hidden. ShowControl gives the scroll view's panel the control's own depth and
 * registers it with ControlManager before fillTable creates the cards, so the table draws on the
 * control's layer. Created cards are kept in cards so HideControl can hide and remove each one and
 * empty the list, and repeated show and hide cycles don't stack duplicate cards.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class UserProfileHeroLevelsControl : Control
    {
        [SerializeField]
        private GameObject goScrollView;

        [SerializeField]
        private GameObject goGrid;

        [SerializeField]
        private GameObject goScrollBar;

        /// <summary>
        /// Height handed to ResizeScrollViewOnMobiles at the start of fillTable, before any card
        /// exists.
        /// </summary>
        private const int HEADER_TABLE_OFFSET = 302;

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
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_TABLE_OFFSET);
            float scrollOffset = 1f;
            foreach (HeroStatic heroStatic in GameStateStatic.heroStaticsDict.Values)
            {
                // Each card is parented under goGrid; the Reposition call after the loop lays them
                // out, then ResetPosition scrolls the view back to its start.
                var card = Controls.get<LevelsExpRecordCard>(goGrid).SetLevelExpRecord(heroStatic);
                card.ShowControl();
                cards.Add(card);
            }
            scrollOffset = (scrollOffset / (GameStateStatic.heroStaticsDict.Values.Count - goGrid.GetComponent<UIGrid>().cellHeight / 2f)) * (GameState.selfHero.Level - 1);
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Hiding also hides and removes every card through HideControl.
        /// </summary>
        private bool backButtonClick(GameObject go)
        {
            HideControl();
            return true;
        }
    }
}
