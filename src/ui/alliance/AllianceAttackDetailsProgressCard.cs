/*
 * Shows how many of a clan attack's slots are taken as "(taken/total)". For example, 3 armies and
 * 5 slots read "(3/5)".
 */
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.alliance
{
	public class AllianceAttackDetailsProgressCard : Control
	{
		private int _busySlots;

		[SerializeField]
		private GameObject goProgressPanel;

		[SerializeField]
		private GameObject goTimeRemainLabel;

		private ClanAttack _attack = Defaults.ClanAttack;

		public AllianceAttackDetailsProgressCard()
		{
		}

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public AllianceAttackDetailsProgressCard SetAttack(ClanAttack attack)
		{
			_attack = attack;
			// Armies are counted once, here, so the label is only as fresh as the last SetAttack
			// call.
			_busySlots = GameState.clanAttackArmysList.Where((ClanAttackArmy x) => x.ClanAttackId == _attack.Id).Count();
			return this;
		}

		private string getSlotsLabelText(ManagedLabel mLabel)
		{
			return string.Format("({0}/{1})", _busySlots, _attack.SlotsCount);
		}
	}
}
