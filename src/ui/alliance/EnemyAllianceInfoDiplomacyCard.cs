/*
 * Card for diplomacy between the player's clan and another clan. SetCard stores the relationship
 * and opponent id and shows either the invite block, when the relationship Id is 0 or less, or the
 * stop-relation block otherwise. The labels read the same stored relationship, so SetCard must run
 * before they are drawn.
 */
using dalbelix.components;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using System;
using UnityEngine;

namespace dalbelix.ui.alliance {
	class EnemyAllianceInfoDiplomacyCard : Control {
		[SerializeField]
		private GameObject goNewInviteBlock;
		[SerializeField]
		private GameObject goStopRelationBlock;
		
		private int _opponentClanId;
		private ClanRelationship _relation;

		public EnemyAllianceInfoDiplomacyCard() {
		}

		public EnemyAllianceInfoDiplomacyCard SetCard(ClanRelationship relation, int opponentClanId=0) {
			_relation = relation;
			_opponentClanId = opponentClanId;
			if (relation.Id <= 0) {
				NGUITools.SetActive(goStopRelationBlock, false);
				NGUITools.SetActive(goNewInviteBlock, true);
			} else {
				NGUITools.SetActive(goStopRelationBlock, true);
				NGUITools.SetActive(goNewInviteBlock, false);
			}
			return this;
		}

		override public ControlType getType() {
			return ControlType.SliderCard;
		}

		/// <summary>
		/// The union, war and stop handlers send the same wrapper request 148 with the own clan id
		/// and the opponent id, differing only in the last argument, 2, 1 or 0; nothing is sent
		/// while the opponent id is 0, its default, and each handler returns true.
		/// </summary>
		protected bool inviteToUnionButtonClick(GameObject go) {
			if (_opponentClanId > 0) {
				WrapperHelper.wrapperRequest(148, GameState.selfClanId.ToString(), _opponentClanId.ToString(), 2.ToString());
			}
			return true;
		}
		
		protected bool warButtonClick(GameObject go) {
			if (_opponentClanId > 0) {
				WrapperHelper.wrapperRequest(148, GameState.selfClanId.ToString(), _opponentClanId.ToString(), 1.ToString());
			}
			return true;
		}

		protected bool stopRelationButtonClick(GameObject go) {
			if (_opponentClanId > 0) {
				WrapperHelper.wrapperRequest(148, GameState.selfClanId.ToString(), _opponentClanId.ToString(), 0.ToString());
			}
			return true;
		}



		
		private string getDescriptionLabelText(ManagedLabel mLabel) {
			if (_relation.Id <= 0) {
				return String.Empty;
			}
			// Relationship 1 picks the war text; any other value picks the union text.
			return _relation.Relationship == 1 ? Localization.Get("YOUR_CLAN_IN_WAR_WITH_CLAN") : Localization.Get("YOUR_CLAN_IN_UNION_WITH_CLAN");
		}
		
		private string getStopRelationButtonLabelText(ManagedLabel mLabel) {
			if (_relation.Id <= 0) {
				return String.Empty;
			}
			return _relation.Relationship == 1 ? Localization.Get("BREAK_WAR_SN") : Localization.Get("BREAK_UNION_SN");
		}
	}
}
