/*
 * Drives the alliance hub screen, showing numbered badges for new members, help, attacks, news and
 * gifts, and routing each hub button to its sub-screen. ShowControl subscribes to the clan-related
 * data sources and runs UpdateControl before the base show, so the badges are filled on first
 * display. UpdateControl recounts everything from GameState and shows each badge only when its
 * count is above zero. The count getters feed badge labels from the values UpdateControl last
 * stored, and HideControl also resets the bottom viewport's buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui;
using dalbelix.ui.viewport;
using dalbelix.communication;
using dalbelix.ui.popups;

namespace dalbelix.ui.alliance
{
	public class AllianceControl : Control
	{
		[SerializeField] GameObject goMemberNotifyIcon;
		[SerializeField] GameObject goHelpNotifyIcon;
		[SerializeField] GameObject goAttackNotifyIcon;
		[SerializeField] GameObject goNewsNotifyIcon;
		[SerializeField] GameObject goGiftNotifyIcon;
		private int _newMemberCount;
		private int _newHelpCount;
		private int _newAttacksCount;
		private int _newNewsCount;
		private int _newGiftsCount;
		
		public override ControlType getType() { return ControlType.Interface; }
		public override void ShowControl()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanInvite);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanAttack);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanNews);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanMember);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.ClanPrizeUserPrizes);
			UpdateControl();
			base.ShowControl();
		}
		public override void UpdateControl()
		{
			// A selfClanId of 0 or less means the user has no clan. The member count is zeroed and
			// the screen hides, but the remaining badges are still recomputed below.
			if (GameState.selfClanId > 0)
			{
				var listClanRequest = ClanHelper.getRequestsToClanListByClanId(GameState.selfClanId);
				var listClanInvite = ClanHelper.getInvitesToClanListByClanId(GameState.selfClanId);

				// Pending join requests and invites for the clan count together, so 2 requests and
				// 1 invite show a badge of 3.
				_newMemberCount = listClanRequest.Count + listClanInvite.Count;
			}
			else
			{
				_newMemberCount = 0;
				HideControl();
			}
			goMemberNotifyIcon.SetActive(_newMemberCount > 0);

			// Ids of the user's own cities, used below to leave out help calls aimed at them.
			var myCities = GameState.citysList.Where(x => x.UserId == GameState.selfUserId).Select(x => x.Id).ToList();
			// The help count is the clanmate help records plus armies asking this clan for help,
			// skipping relocations and armies headed to one of the user's own cities.
			_newHelpCount = GameState.clanmateHelpRecords.Count +
				GameState.armysList.FindAll(delegate(Army army) {
					return
						army.NeedClanHelp == GameState.selfClanId &&
						army.MissionType != (int)ArmyMissionTypes.Relocation &&
						!myCities.Contains(army.DestCityId);
				}).Count;
			goHelpNotifyIcon.SetActive(_newHelpCount > 0);
			_newAttacksCount = GameState.clanAttacksList.FindAll(x => x.ClanId == GameState.selfClanId).Count;
			goAttackNotifyIcon.SetActive(_newAttacksCount > 0);
			// Counts only this clan's news whose id is above the member's stored LastNewsId.
			_newNewsCount = GameState.clanNewsList.FindAll(x => x.Id > GameState.selfClanMember.LastNewsId && x.ClanId == GameState.selfClanId).Count;
			goNewsNotifyIcon.SetActive(_newNewsCount > 0);
			_newGiftsCount = GameState.clanPrizeUserPrizesList.FindAll(x => !x.IsGiftExpired()).Count;
			goGiftNotifyIcon.SetActive(_newGiftsCount > 0);

			SetControlChanged();
			base.UpdateControl();
		}
		public override void HideControl()
		{
            Controls.get<ViewPortBottomMobile>().ResetButtons();
			base.HideControl();
		}
		private string getMemberNotifyCountText(ManagedLabel mLabel) { return _newMemberCount.ToString(); }
		private string getHelpNotifyCountText(ManagedLabel mLabel) { return _newHelpCount.ToString(); }
		private string getAttackNotifyCountText(ManagedLabel mLabel) { return _newAttacksCount.ToString(); }
		private string getNewsNotifyCountText(ManagedLabel mLabel) { return _newNewsCount.ToString(); }
		#region Click
		private bool allianceRatingButtonClick(GameObject go) { Controls.get<AllianceRatingControl>().ShowControl(); return true; }
		private bool allianceInfoButtonClick(GameObject go) { Controls.get<AllianceInfoControl>().SetParentControl(this).SetClan(GameState.selfClanId).ShowControl(); return false; }
		private bool allianceMembersButtonClick(GameObject go) { Controls.get<AllianceSquadControl>().SetParentControl(this).SetClan(GameState.selfClanId).ShowControl(); return false; }
		private bool allianceMeButtonClick(GameObject go) { Controls.get<AllianceUserControl>().SetParentControl(this).ShowControl(); return true; }
		private bool allianceCitadelButtonClick(GameObject go) {return false; }
		private bool allianceStatsButtonClick(GameObject go) { Controls.get<AllianceStatControl>().ShowControl(); return true; }
		private bool allianceHelpButtonClick(GameObject go) { Controls.get<AllianceHelpControl>().SetParentControl(this).ShowControl(); return false; }
		private bool allianceThroneButtonClick(GameObject go) {return false; }
		private bool allianceCoopAttackButtonClick(GameObject go) { Controls.get<AllianceAttackControl>().SetParentControl(this).ShowControl(); return true; }
		/// <summary>
		/// After the news screen opens, request 167 is sent with the user id, but only when the
		/// user is in a clan.
		/// </summary>
		private bool allianceNewsButtonClick(GameObject go) { Controls.get<AllianceNewsControl>().SetParentControl(this).ShowControl(); if (GameState.selfClanId > 0) { WrapperHelper.wrapperRequest(167, GameState.selfUserId.ToString()); }  return true; }
		private bool allianceWarBlockButtonClick(GameObject go) { Controls.get<AllianceWarBlockControl>().SetParentControl(this).ShowControl(); return true; }
		private bool allianceGiftsButtonClick(GameObject go) { Controls.get<AllianceGiftControl>().SetParentControl(this).ShowControl(); return true; }
		private bool allianceLeaveButtonClick(GameObject go) {
			var clan = GameState.selfClan;
			// A clan id below 1 means there is no clan, so no prompt is shown and false is
			// returned.
			if (clan.Id < 1)
				return false;

			var ac = Controls.get<AssistantSmallControl>();
			// The leader gets the disband confirmation wired to Option1. Any other member gets the
			// leave prompt, with the clan name filled in, wired to Option2.
			if (clan.Leader == GameState.selfUserId)
			{
				ac.Set(2, Localization.Get("CLAN_DISBAND_CONFIRM"), Localization.Get("DISBAND_CLAN"));
				ac.SetAction((int)Assistant.AssistantButtonIndex.Option1).ShowControl();
			}
			else
			{
				ac.Set(2, String.Format(Localization.Get("ASK_LEAVE_CLAN"), clan.Name), Localization.Get("LEAVE_CLAN"));
				ac.SetAction((int)Assistant.AssistantButtonIndex.Option2).ShowControl();
			}
			return true; 
		}
		#endregion
	}
}
