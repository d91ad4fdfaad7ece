/*
 * Drives one card in the alliance diplomacy list: either a war or union card for a single clan
 * relation, or a placeholder card saying there are no wars or no unions. SetRelation stores the
 * relation, works out which clan is the other side, and turns on exactly one of the four blocks,
 * so it is expected before ShowControl. ShowControl registers UpdateControl, by name, for User
 * data changes and then runs it. UpdateControl looks up the other clan's leader and, while that
 * user is not loaded, requests it and returns early, leaving a later User update to finish the
 * refresh. The label getters and click handlers all read the same three fields, which start as
 * defaults so that every getter returns an empty string until real data is set.
 */
using System;
using dalbelix.action;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityAsync;
using UnityEngine;
using Action = dalbelix.communication.action.AbstractAction;

namespace dalbelix.ui.alliance
{
	class AllianceInfoDiplomacyRelationCard : Control
	{
		[SerializeField] private ManagedLabel lblUnionClanLead;
		[SerializeField] private ManagedLabel lblEnemyClanLead;

		[SerializeField] private UISprite spriteUnionAlianceIcon;
		[SerializeField] private UISprite spriteUnionAlianceIconColor;
		[SerializeField] private UISprite spriteEnemyAlianceIcon;
		[SerializeField] private UISprite spriteEnemyAlianceIconColor;

		[SerializeField] private GameObject goUnionBlock;
		[SerializeField] private GameObject goWarBlock;
		[SerializeField] private GameObject goNoUnionsBlock;
		[SerializeField] private GameObject goNoWarsBlock;

		public const int CARD_TYPE_WAR = 1;
		public const int CARD_TYPE_UNION = 2;
		public const int CARD_TYPE_NO_WARS = 3;
		public const int CARD_TYPE_NO_UNIONS = 4;

		/// <summary>
		/// Starts unset; UpdateControl and the date getters check its Id before using it.
		/// </summary>
		private ClanRelationship _relation;
		/// <summary>
		/// Defaults keep Id not positive, so name, level and click handlers stay empty or do
		/// nothing on placeholder cards, where SetRelation never replaces this value.
		/// </summary>
		private Clan _relationClan = Defaults.Clan;
		private User _relationClanLeader = Defaults.User;

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		public AllianceInfoDiplomacyRelationCard SetRelation(ClanRelationship relation, int currentClanId, int cardType)
		{
			this._relation = relation;

			switch (cardType)
			{
				case CARD_TYPE_UNION:
					// Picks the side of the relation that is not the current clan: with ClanId 7
					// and OpponentClanId 9, a current clan of 7 gives clan 9 and a current clan of
					// 9 gives clan 7.
					this._relationClan = getClanById(_relation.ClanId == currentClanId ? _relation.OpponentClanId : _relation.ClanId);
					NGUITools.SetActive(goUnionBlock, true);
					NGUITools.SetActive(goWarBlock, false);
					NGUITools.SetActive(goNoWarsBlock, false);
					NGUITools.SetActive(goNoUnionsBlock, false);
					_relationClan.SetClanAvatarImages(spriteUnionAlianceIconColor, spriteUnionAlianceIcon);
					break;
				case CARD_TYPE_WAR:
					this._relationClan = getClanById(_relation.ClanId == currentClanId ? _relation.OpponentClanId : _relation.ClanId);
					NGUITools.SetActive(goUnionBlock, false);
					NGUITools.SetActive(goWarBlock, true);
					NGUITools.SetActive(goNoWarsBlock, false);
					NGUITools.SetActive(goNoUnionsBlock, false);
					_relationClan.SetClanAvatarImages(spriteEnemyAlianceIconColor, spriteEnemyAlianceIcon);
					break;
				case CARD_TYPE_NO_WARS:
					NGUITools.SetActive(goUnionBlock, false);
					NGUITools.SetActive(goWarBlock, false);
					NGUITools.SetActive(goNoWarsBlock, true);
					NGUITools.SetActive(goNoUnionsBlock, false);
					break;
				case CARD_TYPE_NO_UNIONS:
					NGUITools.SetActive(goUnionBlock, false);
					NGUITools.SetActive(goWarBlock, false);
					NGUITools.SetActive(goNoWarsBlock, false);
					NGUITools.SetActive(goNoUnionsBlock, true);
					break;
				// Any other card type leaves the blocks and the stored clan as they were.
				default:
					break;
			}

			return this;
		}

		public override void ShowControl()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User, 0, "UpdateControl");
			// Runs before base.ShowControl, so the leader request can go out before the card is
			// shown.
			UpdateControl();
			base.ShowControl();
		}

		public override void UpdateControl()
		{
			// For a relation Id of zero or less the leader lookup is skipped and only the base
			// refresh runs.
			if (this._relation.Id > 0)
			{
				this._relationClanLeader = getUserById(_relationClan.Leader);
				// A leader Id of zero or less means the user is not loaded yet. The early return
				// also skips base.UpdateControl, so labels are not refreshed until the User update
				// arrives.
				if (this._relationClanLeader.Id <= 0)
				{
					MyConn.GetData(DALBELIXDataSources.User, _relationClan.Leader);
					return;
				}
				// Both leader labels are flagged, although only the union or the war block is
				// active.
				this.lblEnemyClanLead.SetLabelChanged();
				this.lblUnionClanLead.SetLabelChanged();
			}
			base.UpdateControl();
		}

		public override void HideControl()
		{
			base.HideControl();
		}

		protected string getUnionClanNameText(ManagedLabel mLabel)
		{
			return this._relationClan.Id > 0 ? this._relationClan.Name : string.Empty;
		}

		protected string getUnionClanLevelText(ManagedLabel mLabel)
		{
			// A clan at level 5 gives "5 " followed by the localized LVL text.
			return this._relationClan.Id > 0 ? (this._relationClan.Level + " " + Localization.Get("LVL")) : string.Empty;
		}

		protected string getEnemyClanLevelText(ManagedLabel mLabel)
		{
			return this._relationClan.Id > 0 ? (this._relationClan.Level + " " + Localization.Get("LVL")) : string.Empty;
		}

		protected string getUnionClanLeadText(ManagedLabel mLabel)
		{
			return this._relationClanLeader.Id > 0 ? this._relationClanLeader.Login : string.Empty;
		}

		protected string getUnionDateText(ManagedLabel mLabel)
		{
			// Gives the elapsed time in seconds: a server time of 1000 and a relation time of
			// 400 give "600".
			return this._relation.Id > 0 ? ((GameState.currentServerTime) - this._relation.Time).ToString() : string.Empty;
		}

		protected string getEnemyClanNameText(ManagedLabel mLabel)
		{
			return this._relationClan.Id > 0 ? this._relationClan.Name : string.Empty;
		}

		protected string getEnemyClanLeadText(ManagedLabel mLabel)
		{
			return this._relationClanLeader.Id > 0 ? this._relationClanLeader.Login : string.Empty;
		}

		/// <summary>
		/// Same elapsed-seconds value as getUnionDateText, for the war block.
		/// </summary>
		protected string getEnemyDateText(ManagedLabel mLabel)
		{
			return this._relation.Id > 0 ? ((GameState.currentServerTime) - this._relation.Time).ToString() : string.Empty;
		}

		/// <summary>
		/// The shared info control is hidden before SetClan and ShowControl, so an instance that is
		/// already open is shown again for the other clan. Returns true even when no clan is set
		/// and nothing opens.
		/// </summary>
		protected bool unionBlockClick(GameObject go)
		{
			if (this._relationClan.Id > 0)
			{
				Controls.get<AllianceInfoControl>().HideControl();
				Controls.get<AllianceInfoControl>().SetClan(this._relationClan.Id).ShowControl();
			}
			return true;
		}

		protected bool warBlockClick(GameObject go)
		{
			if (this._relationClan.Id > 0)
			{
				Controls.get<AllianceInfoControl>().HideControl();
				Controls.get<AllianceInfoControl>().SetClan(this._relationClan.Id).ShowControl();
			}
			return true;
		}
	}
}
