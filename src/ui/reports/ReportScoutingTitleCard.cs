/*
 * Title card showing a name and a total. SetCard stores the name and base count and toggles the
 * total panel. SetArmyMovingCard stores the armies and registers UpdateControl to run on user
 * bonus changes. UpdateControl rebuilds the total from the base count each run.
 */
using UnityEngine;

using synelix.subscription;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.ui.reports
{
	public class ReportScoutingTitleCard : Control
	{
		[SerializeField] GameObject goTotalPanel;

		private string _name;
		private long  _count;
		private long  _baseCount;
		private bool  _showCount;
		private List<Army> _armies;

		public ReportScoutingTitleCard()
		{
		}
		
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public ReportScoutingTitleCard SetCard(string name, long count, bool showCount, bool showAllCount = true)
		{
			_name = name;
			_count = count;
			_baseCount = count;
			_showCount = showCount;

			goTotalPanel.SetActive(showAllCount);

			return this;
		}

		public ReportScoutingTitleCard SetArmyMovingCard(List<Army> armies)
		{
			dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserBonus, 0, "UpdateControl");

			_armies = armies;

			return this;
		}

		public override void UpdateControl()
		{
			// With showCount set, _armies must already be set by SetArmyMovingCard. Each run sets
			// _count to the value given to SetCard plus the matching bonus count.
			if(_showCount)
			{
				_count = _baseCount;
				foreach(Army army in _armies)
				{
					// Adds the user bonus entries of each army's user; e.g. a base of 10 and two
					// armies of one user with 3 bonuses gives 16.
					_count += GameState.userBonusList.Where(x => x.UserId == army.UserId).Count();
				}

				base.UpdateControl();
				SetControlChanged();
			}
		}

		private string getNameLabelText(ManagedLabel mLabel)
		{
			return _name;
		}

		private string getTotalCountLabelText(ManagedLabel mLabel)
		{
			if(_showCount)
			{
				// Without showCount the total shows as three question marks.
				return _count.AsQuantityString();
			}
			else
			{
				return "???";
			}
		}
	}
}
