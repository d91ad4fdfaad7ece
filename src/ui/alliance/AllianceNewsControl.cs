/*
 * Builds the scrollable news list for the current user's own clan. ShowControl subscribes
 * UpdateControl to changes of the own clan and of clan news, gives the scroll view the control's
 * panel depth, caches the user's clan membership and then runs UpdateControl. UpdateControl hides
 * the control when the user has no clan. Otherwise it clears the grid and refills it: first an
 * add-news card for members with lieutenant rights, then one card for each of the clan's news
 * entries, newest Id first.
 */
using System.Linq;
using dalbelix.action;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityAsync;
using UnityEngine;

namespace dalbelix.ui.alliance
{
    public class AllianceNewsControl : Control
    {

        [SerializeField] private GameObject goScrollView;

        [SerializeField] private GameObject goGrid;

        [SerializeField] private GameObject goBottomPanel;

        private ClanMember _currentUserClanMember;

        private Control parentControl;

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan, GameState.selfClanId, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanNews, 0, "UpdateControl");

            base.ShowControl();

            // Matching depths keeps the scroll view drawn at the same level as the control's own
            // panel.
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());

            // Cached before UpdateControl because fillGrid reads it, and cached only here, so a
            // change of rights shows on the next ShowControl.
            this._currentUserClanMember = ClanHelper.getClanMemberByUserId(GameState.selfUserId);

            this.UpdateControl();

            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        private void fillGrid()
        {
            if (this._currentUserClanMember.hasLieutenantRights())
            {
                Controls.get<AllianceNewsAddCard>(goGrid).SetParentControl(this).ShowControl();
            }

            // Sorted by descending Id, so entries 3, 8 and 5 appear as 8, 5, 3; entries of other
            // clans in the shared list are skipped.
            foreach (var clanNew in GameState.clanNewsList.OrderByDescending(x => x.Id))
            {
                if (clanNew.ClanId == GameState.selfClanId)
                {
                    Controls.get<AllianceNewsCard>(goGrid).SetParentControl(this).SetAllianceNewsCard(clanNew).ShowControl();
                }
            }
            // Reposition runs after all cards are added, so the table lays out the full set once.
            goGrid.GetComponent<UITable>().Reposition();

            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(0);

        }

        public override void UpdateControl()
        {
            // A clan Id below 1 means no clan: the control hides itself and skips the base
            // refresh.
            if (GameState.selfClanId < 1)
            {
                this.HideControl();
                return;
            }
            this.clearGrid();
            this.fillGrid();
            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        private void clearGrid()
        {
            // Every child is hidden and then removed, so each rebuild starts from an empty grid.
            foreach (var child in goGrid.GetComponent<UITable>().GetChildList())
            {
                child.GetComponent<Control>().HideControl();
                child.GetComponent<Control>().RemoveControl();
            }
        }

        public AllianceNewsControl SetParentControl(Control control)
        {
            this.parentControl = control;
            return this;
        }
    }
}
