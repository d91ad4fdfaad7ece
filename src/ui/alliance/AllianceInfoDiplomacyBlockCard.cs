/*
 * Shows a clan's alliances and wars in two grids. Relationships of type 2 go to the union grid and
 * type 1 to the war grid. A grid that ends up empty gets a placeholder card built from the default
 * relationship, with type 4 for union and 3 for war. Both grids are rebuilt on every ShowControl
 * and UpdateControl and emptied on HideControl. SetClan must come first.
 */
namespace dalbelix.ui.alliance
{
	using components;
	using communication;
	using data;
	using data.model;
	using synelix;
	using UnityEngine;
	using System.Collections.Generic;

	internal class AllianceInfoDiplomacyBlockCard : global::dalbelix.components.Control
	{
		[SerializeField] private GameObject	goGridUnion;
		[SerializeField] private GameObject	goGridWar;

		private Clan _clan;

		public AllianceInfoDiplomacyBlockCard() {
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public AllianceInfoDiplomacyBlockCard SetClan(Clan clan) {
			this._clan = clan;
			return this;
		}

		/// <summary>
		/// Relationships with any value other than 1 or 2 get no card.
		/// </summary>
		void fillGrids() {
			this.clearGrid(goGridUnion);
			this.clearGrid(goGridWar);

			foreach (ClanRelationship relation in this._clan.GetClanRelationShips()) {
				switch (relation.Relationship) {
					case 2:
						Controls.get<AllianceInfoDiplomacyRelationCard>(goGridUnion).SetRelation(relation, this._clan.Id, 2).ShowControl();
						break;
					case 1: 
						Controls.get<AllianceInfoDiplomacyRelationCard>(goGridWar).SetRelation(relation, this._clan.Id, 1).ShowControl();
						break;
				}
			}

			// The placeholder check counts children after the loop, so exactly one placeholder
			// appears only when no relationship of that type was added.
			if (this.goGridUnion.GetComponent<UIGrid>().GetChildList().Count == 0) {
				Controls.get<AllianceInfoDiplomacyRelationCard>(goGridUnion).SetRelation(Defaults.ClanRelationship, this._clan.Id, 4).ShowControl();
			}
			if (this.goGridWar.GetComponent<UIGrid>().GetChildList().Count == 0) {
				Controls.get<AllianceInfoDiplomacyRelationCard>(goGridWar).SetRelation(Defaults.ClanRelationship, this._clan.Id, 3).ShowControl();
			}
			this.goGridWar.GetComponent<UIGrid>().Reposition();
			this.goGridUnion.GetComponent<UIGrid>().Reposition();
		}

		/// <summary>
		/// hideInactive is switched off while collecting children so that GetChildList also returns
		/// inactive ones. Each child Control is hidden and removed before the setting is restored
		/// and the grid is cleared.
		/// </summary>
		void clearGrid(GameObject go) {
			UIGrid grid = go.GetComponent<UIGrid>(); grid.hideInactive = false;
			List<Transform> childs = grid.GetChildList();
		    foreach( Transform child in childs )
		    {
				Control childControl = child.GetComponent<Control>();
		        if( childControl != null )
		        {
		            childControl.HideControl();
					childControl.RemoveControl();
		        }
		    }
			grid.hideInactive = true;
			grid.clear();
		}

		public override void ShowControl()
		{
			base.ShowControl();
			this.UpdateControl();
		}

		public override void UpdateControl()
		{
			this.fillGrids();
			
			base.UpdateControl();
		}

		public override void HideControl() {
			this.clearGrid(goGridUnion);
			this.clearGrid(goGridWar);
			
			base.HideControl();
		}
	}
}
