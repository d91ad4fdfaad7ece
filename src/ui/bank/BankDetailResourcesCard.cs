/*
 * Builds a grid of item cards from a map of ids to counts when shown, and tears them down when
 * hidden. SetResources must be called before ShowControl. The award type it stores is passed to
 * every item card as that card's type.
 */
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.bank {
	public class BankDetailResourcesCard : Control {

		[SerializeField]
		private GameObject goCenterContainer;
		[SerializeField]
		private GameObject goFrameGrid;

		private Dictionary<int, int> _resources;
		private int _awardType;
		private List<Control> _cards = new List<Control>();

		public BankDetailResourcesCard() {
		}

		public BankDetailResourcesCard SetResources(Dictionary<int, int> resources, int awardsType) {
			_awardType = awardsType;
			_resources = resources;
			return this;
		}


		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public override void ShowControl() {
			base.ShowControl();
			FillGrid();

		}

		private void FillGrid() {
			// Clearing first keeps repeated shows from stacking duplicate cards.
			clearGrid();
			foreach (int item in _resources.Keys) {
				BankDetailResourceItemCard card = goFrameGrid.get<BankDetailResourceItemCard>().SetItem(item, _awardType, _resources[item]);
				card.ShowControl();
				_cards.Add(card);
			}
			goFrameGrid.GetComponent<UIGrid>().Reposition();
		}

		private void clearGrid() {
			foreach (Control card in _cards) {
				card.RemoveControl();
				card.HideControl();
			}
			_cards.Clear();
		}

		public override void HideControl() {
			base.HideControl();
			if (_resources != null) {
				// This empties the dictionary the caller passed in, since only its reference was
				// kept, so a later show without a new SetResources finds no entries.
				_resources.Clear();
			}
			clearGrid();
		}
	}
}
