/*
 * Builds the detail view of one game report: SetReport stores a UserReportRecord, and ShowControl
 * turns it into header texts, a colored top strip and a stack of cards inside goTable. ShowControl
 * runs three switches on the report type. The first picks the title, type and description texts
 * and sometimes the top strip. The second rewrites the descriptions and strip for battle-like
 * types, and the third calls the Fill methods that add cards. The Fill methods share _report and
 * _isUserAttacker, so both must be set before they run, and HideControl removes every card so the
 * next show starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using com.synelix.proto;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.ui.reports
{
	public class ReportsControl : Control
	{
		[SerializeField]
		private UISprite spriteTopImage;
	
		/// <summary>
		/// Scroll view around goTable. ShowControl gives its UIPanel this control's panel depth,
		/// registers it, and resets its scroll position after the cards are added.
		/// </summary>
		[SerializeField]
		private GameObject goScrollView;
		/// the parent of all cards
		[SerializeField]
		private GameObject goTable;
		/// <summary>
		/// Gray, green and red top strips. ShowControl turns all three off, and each report type
		/// handled there turns exactly one back on.
		/// </summary>
		[SerializeField]
		private GameObject goGrayTop;
		[SerializeField]
		private GameObject goGreenTop;
		[SerializeField]
		private GameObject goRedTop;

		/// <summary>
		/// Passed to ResizeScrollViewOnMobiles each time the view is shown.
		/// </summary>
		private const int SCROLL_OFFSET = 130; 

		/// <summary>
		/// The report being shown, set only through SetReport. ShowControl and every Fill method
		/// read it without a null check, so SetReport must be called first. NonSerialized keeps
		/// Unity's serializer from saving it.
		/// </summary>
		[NonSerialized]
		private UserReportRecord _report;
	
		/// <summary>
		/// True when the viewing user is on the attacking side, as found by isAttackSide. It is
		/// computed in ShowControl before the Fill methods run, and they use it to decide which
		/// side's header is requested first and what details appear.
		/// </summary>
		private bool _isUserAttacker;

		/// <summary>
		/// Header texts handed out by the label getters at the end of the class. Each report type
		/// handled in ShowControl assigns all four of these fields.
		/// </summary>
		private string _titleText = String.Empty;
		private string _reportTypeText = String.Empty;
		private string _reportDescription = String.Empty;
		private string _reportDescriptionCentral = String.Empty;
	

		public ReportsControl()
		{
		}

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Stores the report and returns this so the call can be chained before ShowControl;
		/// nothing is built until ShowControl runs.
		/// </summary>
		public ReportsControl SetReport(UserReportRecord report)
		{
			_report = report;

			return this;
		}

		/// <summary>
		/// The order of steps matters here. Texts and the top strip are chosen first, then
		/// base.ShowControl runs, then _isUserAttacker is set because the Fill calls read it, and
		/// only then are cards added, laid out and scrolled to the start.
		/// </summary>
		public override void ShowControl()
		{
			_userId = GameState.selfUserId;

			string userName = String.Empty;
			string cityName = String.Empty;

			// All strips are switched off first so that only the one chosen below stays visible
			// after an earlier show.
			goGrayTop.SetActive(false);
			goGreenTop.SetActive(false);
			goRedTop.SetActive(false);
		
			// Define top part
			switch(_report.getType())
			{
				// MonsterAttack
				case ReportType.R_MONSTER_ATTACK:
					// Monster attacks always get the win text here. The second switch fills in
					// their descriptions and always shows the green strip.
					this._titleText = Localization.Get("ATTACK");
					this._reportTypeText = Localization.Get("ATACK_WIN2");
					break;

				// Dungeons
				case ReportType.R_DUNGEONS_STATUS:
				case ReportType.R_DUNGEONS_COMPLETE:
				case ReportType.R_DUNGEONS_ATTACK:
					this._titleText = Localization.Get("ATTACK");
					this._reportTypeText = string.Empty;
					this._reportDescription = string.Empty;

					userName = string.Empty;
					// The attacker's part is filled only for a positive user id; otherwise
					// userName stays empty.
					if(_report.getAttackerInfo().UserId > 0)
					{
						userName = _report.getAttackerInfo().getUserName().translitString(0) + " (" + _report.getAttackerInfo().getCityName().translitString(0) + ")";
					}
					cityName = string.Empty;
					// A defender id below 1 is looked up in darkLegionLeadersDict for a boss name,
					// which stays empty when absent. The defender's city name is then used as a
					// format string with the boss name as {0}, so a city name containing {0} gets
					// the boss name inserted. A defender with a positive id leaves cityName empty.
					if(_report.getDefenderInfo().UserId < 1)
					{
						string bossName = string.Empty;
						if(GameStateStatic.darkLegionLeadersDict.ContainsKey(_report.getDefenderInfo().UserId))
						{
							bossName = GameStateStatic.darkLegionLeadersDict[_report.getDefenderInfo().UserId].GetName();
						}
						string cityNames = _report.getDefenderInfo().getCityName().translitString(0);
						cityNames = String.Format(cityNames, bossName);
						cityName = bossName + " (" + cityNames + ")";
					}

					_reportDescriptionCentral = String.Format(Localization.Get("TRIES_TO_ATTACK"), userName, cityName);
					goGrayTop.SetActive(true);
					break;

				// NPC Attack
				case ReportType.R_ATTACK:
				case ReportType.R_NPC_ATTACK:
					this._titleText = Localization.Get("ATTACK");
					// A Winner of 1 selects the win text and any other value the lose text. The
					// second switch then sets both descriptions for these types.
					if(_report.getWinner() == 1)
					{
						this._reportTypeText = Localization.Get("ATACK_WIN2");
					}
					else
					{
						this._reportTypeText = Localization.Get("ATACK_LOSE2");
					}
					break;
			
				// Attack + Reinforcement
				case ReportType.R_RESOURCE_ATTACK:
				case ReportType.R_SELF_REINFORCE_ATTACK:
					// Both sides sharing the same positive clan id marks a reinforcement. For
					// example, clans 7 and 7 give REINFORCEMENT, while clans 0 and 0 give ATTACK
					// because the id must be above 0. The same test is repeated for the
					// description below and in the card switch, so all three must stay in step.
					if(_report.getAttackerInfo().ClanId > 0 && _report.getAttackerInfo().ClanId == _report.getDefenderInfo().ClanId)
					{
						this._titleText = Localization.Get("REINFORCEMENT");
					}
					else
					{
						this._titleText = Localization.Get("ATTACK");
					}
					this._reportTypeText = string.Empty;
					this._reportDescription = string.Empty;

					userName = string.Empty;
					if(_report.getAttackerInfo().UserId > 0)
					{
						userName = _report.getAttackerInfo().getUserName() + " (" + _report.getAttackerInfo().getCityName() + ")";
					}
					cityName = string.Empty;
					// A defender id of exactly 0 falls back to the attacker's own name and city. A
					// negative id leaves cityName empty.
					if(_report.getDefenderInfo().UserId > 0)
					{
						cityName = _report.getDefenderInfo().getUserName() + " (" + _report.getDefenderInfo().getCityName() + ")";
					}
					else if(_report.getDefenderInfo().UserId == 0)
					{
						cityName = _report.getAttackerInfo().getUserName() + " (" + _report.getAttackerInfo().getCityName() + ")";
					}

					if(_report.getAttackerInfo().ClanId > 0 && _report.getAttackerInfo().ClanId == _report.getDefenderInfo().ClanId)
					{
						this._reportDescriptionCentral = String.Format(Localization.Get("TRIES_TO_REINFORCEMENT"), userName, cityName);			
					}
					else
					{
						this._reportDescriptionCentral = String.Format(Localization.Get("TRIES_TO_ATTACK"), userName, cityName);			
					}
					goGrayTop.SetActive(true);
					break;

				case ReportType.R_RECONNAITRE:
					this._titleText = Localization.Get("SCOUTS");
					this._reportTypeText = string.Empty;
					this._reportDescription = string.Empty;
				
					userName = string.Empty;
					// A side whose user id is 0 or less leaves its part of the
					// TRIES_TO_RECONNAITRE sentence empty.
					if(_report.getAttackerInfo().UserId > 0)
					{
						userName = _report.getAttackerInfo().getUserName() + " (" + _report.getAttackerInfo().getCityName() + ")";
					}
					cityName = string.Empty;
					if(_report.getDefenderInfo().UserId > 0)
					{
						cityName = _report.getDefenderInfo().getUserName() + " (" + _report.getDefenderInfo().getCityName() + ")";
					}

					_reportDescriptionCentral = String.Format(Localization.Get("TRIES_TO_RECONNAITRE"), userName, cityName);
					goGrayTop.SetActive(true);
					break;

				case ReportType.R_DEFENCE:
					this._titleText = Localization.Get("DEFENCE");
					if(_report.getWinner() == 1)
					{
						this._reportTypeText = Localization.Get("DEFENCE_WIN");
					}
					else
					{
						this._reportTypeText = Localization.Get("DEFENCE_LOSE");
					}
					break;
			
				case ReportType.R_SCOUT:
					this._titleText = Localization.Get("SCOUTS");
					if(_report.getWinner() == 1)
					{
						this._reportTypeText = Localization.Get("SCOUT_WIN");
					}
					else
					{
						this._reportTypeText = Localization.Get("SCOUT_LOSE");
					}
					break;
			
				case ReportType.R_REINFORCE:
					this._titleText = Localization.Get("REINFORCEMENT");
					this._reportTypeText = string.Empty;
					this._reportDescription = string.Empty;
					// The attacker's city name is the only argument to the movement text.
					this._reportDescriptionCentral = String.Format(Localization.Get("PROGRESS_TEXT_MOVEMENT_DEFENCE"), _report.AttackerInfo.CityName);
					goGreenTop.SetActive(true);
					break;
			
				case ReportType.R_TRADE:
					userName = string.Empty;
					cityName = string.Empty;
					if(_report.getAttackerInfo().UserId > 0)
					{
						userName = _report.getAttackerInfo().getUserName() + " (" + _report.getAttackerInfo().getCityName() + ")";
					}
					if(_report.getDefenderInfo().UserId > 0)
					{
						cityName = _report.getDefenderInfo().getUserName() + " (" + _report.getDefenderInfo().getCityName() + ")";
					}
					// For market buys the attacker text fills {0} and the defender text {1}. For
					// sells the two are passed in the other order under the same key. Any other
					// FromMarket value is titled and worded as a plain delivery.
					if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_BUY)
					{
						_titleText = Localization.Get("DEAL_FINISHED");
						_reportDescriptionCentral = String.Format(Localization.Get("USER_BUY_LOT_FROM"), userName, cityName);
					}
					else if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_SELL)
					{
						_titleText = Localization.Get("DEAL_FINISHED");
						_reportDescriptionCentral = String.Format(Localization.Get("USER_BUY_LOT_FROM"), cityName, userName);
					}
					else
					{
						_titleText = Localization.Get("DELIVERY_REPORT");
						_reportDescriptionCentral = String.Format(Localization.Get("USER_SENDED_RES_TO"), userName, cityName);
					}
					_reportTypeText = string.Empty;
					_reportDescription = string.Empty;
					goGreenTop.SetActive(true);
					break;
				case ReportType.R_FIELD:
					_titleText = Localization.Get("FIELD_WIN");
					_reportTypeText = string.Empty;
					_reportDescription = string.Empty;
				
					string user = string.Empty;
					if(_report.getAttackerInfo().UserId > 0)
					{
						user = _report.getAttackerInfo().getUserName() + " (" + _report.getAttackerInfo().getCityName() + ")";
					}

					string city = String.Empty;
					string coords = String.Empty;
					// Coordinates are appended only while the field still has resources. MapCoords
					// holds y above x in base 10000: 1230456 gives y = 123 and x = 456, shown as "
					// (456:123)".
					if(!isExhausted(_report.ResourceRecord.RemainRes))
					{
						int y = _report.getDefenderInfo().MapCoords / 10000;
						int x = _report.getDefenderInfo().MapCoords % 10000;
						coords = String.Format(" ({0}:{1})", x, y);
					}
					city = _report.getDefenderInfo().getCityName().translitString(_report.getDefenderInfo().CityState) + coords;
					_reportDescriptionCentral = String.Format(Localization.Get("REPORT_TYPE_FIELD"), user, city);
					goGreenTop.SetActive(true);
					break;

			}
		
			// For battle-like types this builds the REPORT_TYPE_ATTACK line from both sides and
			// clears the central description. A side without a positive user id is named through
			// its boss in darkLegionLeadersDict, with the same city-name formatting as the dungeon
			// case.
			switch(_report.getType())
			{
				case ReportType.R_ATTACK:
				case ReportType.R_NPC_ATTACK:
				case ReportType.R_DEFENCE:
				case ReportType.R_MONSTER_ATTACK:
				case ReportType.R_SCOUT:
					// Header part
					userName = string.Empty;
					if(_report.getAttackerInfo().UserId > 0)
					{
						userName = _report.getAttackerInfo().getUserName().translitString(0) + " (" + _report.getAttackerInfo().getCityName().translitString(0) + ")";
					}
					else
					{
						string bossName = string.Empty;
						if(GameStateStatic.darkLegionLeadersDict.ContainsKey(_report.getAttackerInfo().UserId))
						{
							bossName = GameStateStatic.darkLegionLeadersDict[_report.getAttackerInfo().UserId].GetName();
						}
						string cityNames = _report.getAttackerInfo().getCityName().translitString(0);
						cityNames = String.Format(cityNames, bossName);
						userName = bossName + " (" + cityNames + ")";
					}
					cityName = string.Empty;
					if(_report.getDefenderInfo().UserId > 0)
					{
						cityName = _report.getDefenderInfo().getUserName().translitString(0) + " (" + _report.getDefenderInfo().getCityName().translitString(0) + ")";
					}
					else
					{
						string bossName = string.Empty;
						if(GameStateStatic.darkLegionLeadersDict.ContainsKey(_report.getDefenderInfo().UserId))
						{
							bossName = GameStateStatic.darkLegionLeadersDict[_report.getDefenderInfo().UserId].GetName();
						}
						string cityNames = _report.getDefenderInfo().getCityName().translitString(0);
						cityNames = String.Format(cityNames, bossName);
						cityName = bossName + " (" + cityNames + ")";
					}
					_reportDescription = String.Format(Localization.Get("REPORT_TYPE_ATTACK"), userName, cityName);
					_reportDescriptionCentral = String.Empty;
					// Monster attacks always get the green strip. The other types get green only
					// when Winner is 1 and red otherwise.
					if(_report.getWinner() == 1 || _report.getType() == ReportType.R_MONSTER_ATTACK)
					{
						goGreenTop.SetActive(true);
					}
					else
					{
						goRedTop.SetActive(true);
					}
					break;
			}
		
			base.ShowControl();

			// Must come before the Fill calls below, all of which read _isUserAttacker.
			_isUserAttacker = isAttackSide(getUser().Id);

			// The scroll view's panel takes this control's depth before it is registered with
			// ControlManager, so both panels share one depth.
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);
			goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(SCROLL_OFFSET);
		
			// Fill table
			switch(_report.getType())
			{
				case ReportType.R_MONSTER_ATTACK:
					Controls.get<ReportMonsterHeaderCard>(goTable).SetMonsterHeader(_report).ShowControl();
				
					// The reward count sums, for each prize's premium item, the lengths of its
					// premium item, timer, material and rune award lists. A prize id missing from
					// premiumItemsDict is logged and adds nothing. For example, one prize whose
					// awards hold 2 premium items and 1 rune counts 3.
					int prizesCount = 0;
					foreach(PremiumItemPrizes prize in _report.MonsterAttack.Prizes)
					{
						if(!GameStateStatic.premiumItemsDict.ContainsKey(prize.Id))
						{
							Debug.LogError("No PremiumItem in the database Id = " + prize.Id);
							continue;
						}
						var pas = GameStateStatic.premiumItemsDict[prize.Id].Awards.GetValueOrDefault();
						prizesCount += pas.PremiumItemsLength;
						prizesCount += pas.TimerLength;
						prizesCount += pas.MaterialsLength;
						prizesCount += pas.RunesLength;
					}
					Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("REWARD"), prizesCount, true, true).ShowControl();
					Controls.get<ReportBattleMaterialsAndRunesCard>(goTable).SetMonsterPrizes(_report.MonsterAttack.Prizes, false).ShowControl();
					break;

				case ReportType.R_DUNGEONS_STATUS:
				case ReportType.R_DUNGEONS_COMPLETE:
				case ReportType.R_DUNGEONS_ATTACK:
					Controls.get<ReportMonsterHeaderCard>(goTable).SetMonsterHeader(_report).ShowControl();
					break;

				case ReportType.R_ATTACK:
				case ReportType.R_DEFENCE:
				case ReportType.R_NPC_ATTACK:
					FillAttackHeader();
					FillAttackBattleDetail();
					FillAttackBattleMaterials();
					break;

				case ReportType.R_SCOUT:
					FillScoutingHeader();
					// Details are added only when the viewer scouted and won. For R_SCOUT,
					// isAttackSide can only return true through a matching battle record, so
					// FillScoutingDetails can read BattleRecords[0].
					if(_isUserAttacker && _report.Winner == 1)
					{
						FillScoutingDetails();
					}
					break;

				case ReportType.R_REINFORCE:
					FillReinforceReport();
					break;
			
				case ReportType.R_TRADE:
					// Market buys and sells get the trade layout and everything else the delivery
					// layout, matching the title choice in the first switch.
					if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_BUY 
						|| _report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_SELL)
					{
						FillTradeReport();
					}
					else
					{
						FillDeliveryReport();
					}
					break;

				case ReportType.R_FIELD:
					FillFieldReport();
					break;
			
				case ReportType.R_RESOURCE_ATTACK:
				case ReportType.R_SELF_REINFORCE_ATTACK:
					// Same clan test as in the first switch: a reinforcement between clanmates
					// shows the reinforcement cards, and anything else shows the protected-attack
					// headers.
					if(_report.getAttackerInfo().ClanId > 0 && _report.getAttackerInfo().ClanId == _report.getDefenderInfo().ClanId)
					{
						FillReinforceReport();
					}
					else
					{
						FillHeaderWhenAttackProtect();
					}
					break;
				case ReportType.R_RECONNAITRE:
					FillHeaderWhenReconnaitreProtect();
					break;
			}

			// Lays out the new cards first, then moves the scroll view back to its start so the
			// offset from a previous report is not kept.
			goTable.GetComponent<UITable>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
	
		/// <summary>
		/// True only when all six amounts, gold included, are 0. Any amount other than 0 counts as
		/// resources remaining.
		/// </summary>
		private bool isExhausted(ResourceRecord res)
		{
			if(res.Wood == 0 && res.Stone == 0 && res.Iron == 0 && res.Food == 0 && res.Silver == 0 && res.Gold == 0)
				return true;
			return false;
		}

		/// <summary>
		/// Hides and removes every card in goTable and then clears the table before the base hide.
		/// This empties the table so the next ShowControl builds a fresh stack instead of adding to
		/// the old one.
		/// </summary>
		public override void HideControl()
		{
			foreach(Transform child in goTable.GetComponent<UITable>().GetChildList())
			{
				child.GetComponent<Control>().HideControl();
				child.GetComponent<Control>().RemoveControl();
			}
			goTable.GetComponent<UITable>().Clear();

			base.HideControl();
		}

		/// <summary>
		/// With battle records present, the user is on the attack side if any record's attacker has
		/// that id, in any position. Without records, only resource attacks, reconnaissance and
		/// self-reinforcing attacks compare against AttackerInfo, and every other type gives false.
		/// A report that has records but no matching attacker gives false even for those three
		/// types.
		/// </summary>
		private bool isAttackSide(int userId)
		{
			if(_report.BattleRecords.Count > 0)
			{
				foreach(BattleRecord battleRecord in _report.BattleRecords)
				{
					if( battleRecord.getAttacker().getInfo().getUserId() == userId)
					{
						return true;
					}
				}
			}
			else if(_report.getType() == ReportType.R_RESOURCE_ATTACK
				|| _report.getType() == ReportType.R_RECONNAITRE
				|| _report.getType() == ReportType.R_SELF_REINFORCE_ATTACK)
			{
				return _report.AttackerInfo.UserId == userId;
			}
			return false;
		}

		/// <summary>
		/// The viewer's own side is requested first: a defending viewer gets the defender block
		/// before the attacker card, and an attacking viewer gets it after. With more than one
		/// battle record, a reinforcement title and one card per record follow the attacker card,
		/// each told whether the defender is an NPC citadel.
		/// </summary>
		private void FillAttackHeader()
		{
			if(!_isUserAttacker)
			{
				FillAttackDefender();
			}
			
			var attackerCard = Controls.get<ReportUserHeaderCard>(goTable).SetAttacker(_report, _isUserAttacker, _report.Winner, true);
			attackerCard.ShowControl();
			
			if(_report.getBattleRecords().Count > 1)
			{
				Controls.get<ReportReinforcementTitleHeaderCard>(goTable).SetAttacker().ShowControl();
				foreach(BattleRecord br in _report.getBattleRecords())
				{
					Controls.get<ReportReinforcementHeaderCard>(goTable).SetAttacker(
						_report.getType(),
						br,
						_isUserAttacker, _report.Winner, 
						_report.getDefenderInfo().CityState == RecordInfo.CityState.NPC_CITADEL).ShowControl();
				}
			}
			
			if(_isUserAttacker)
			{
				FillAttackDefender();
			}
		}

		/// <summary>
		/// The defender header is disabled only for an attacking viewer whose Winner is not 1. The
		/// per-army list appears only when the defender has two or more armies, and the citadel
		/// flag goes to index 0 alone. For example, three armies at an NPC citadel give one title
		/// card and three army cards, with only the first flagged.
		/// </summary>
		private void FillAttackDefender()
		{
			var attackingArmiesCount = _report.getDefenderInfo().Armies.Count;
			var showAttackingArmyTitle = attackingArmiesCount > 1;
			var isDefenderHeaderEnabled = true;
			if(_isUserAttacker && _report.Winner != 1)
			{
				isDefenderHeaderEnabled = false;
			}

			var defenderCard = Controls.get<ReportUserHeaderCard>(goTable).SetDefender(_report, _isUserAttacker, _report.Winner, isDefenderHeaderEnabled);
			defenderCard.ShowControl();

			if(showAttackingArmyTitle)
			{
				Controls.get<ReportReinforcementTitleHeaderCard>(goTable).SetDefender(true).ShowControl();
				for(var i = 0; i < attackingArmiesCount; i++)
				{
					Controls.get<ReportReinforcementHeaderCard>(goTable).SetDefender(
						_report.getType(),
						_report.getDefenderInfo().Armies[i],
						_isUserAttacker, _report.Winner, false,
						i == 0 && _report.getDefenderInfo().CityState == RecordInfo.CityState.NPC_CITADEL).ShowControl();
				}
			}
		}

		private void FillAttackBattleDetail()
		{
			Controls.get<ReportBattleDetailCard>(goTable).SetReport(_report, _isUserAttacker).ShowControl();
		}
	
		private void FillAttackBattleEffects()
		{
			if(_report.getBattleRecords()[0].getAttacker().Bonuses.Count > 0
				|| _report.getBattleRecords()[0].getDefender().Bonuses.Count > 0)
			{
				Controls.get<ReportBattleEffectsCard>(goTable).SetReport(_report, _isUserAttacker).ShowControl();
			}
		}

		/// <summary>
		/// The section appears only when at least one material was received. The title count is the
		/// total of all merged counts, so ids 5 with 7 and 9 with 2 give 9.
		/// </summary>
		private void FillAttackBattleMaterials()
		{
			List<BattleReceivedMaterials> allremats = getMaterialsForCurrentAttack();
			if(allremats.Count > 0)
			{
				int matsCount = 0;
				foreach(BattleReceivedMaterials rm in allremats)
				{
					matsCount += rm.MaterialCount;
				}
				Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("ADDITIONAL_AWARD_COLON"), matsCount, true, true).ShowControl();
				Controls.get<ReportBattleMaterialsAndRunesCard>(goTable).SetMaterials(allremats).ShowControl();
			}
		}

		private void FillAttackBattleRunes()
		{
			List<BattleReceivedRunes> allRunes = getRunesForCurrentAttack();
			if(allRunes.Count > 0)
			{
				int runesCount = 0;
				foreach(BattleReceivedRunes br in allRunes)
				{
					runesCount += br.RuneCount;
				}
				Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("RUNES"), runesCount, true, true).ShowControl();
				Controls.get<ReportBattleMaterialsAndRunesCard>(goTable).SetRunes(allRunes).ShowControl();
			}
		}

		/// <summary>
		/// Materials from every battle record are pooled before merging, so an id received in
		/// several battles ends up as a single entry.
		/// </summary>
		private List<BattleReceivedMaterials> getMaterialsForCurrentAttack()
		{
			List<BattleReceivedMaterials> allMats = new List<BattleReceivedMaterials>();
			foreach(BattleRecord br in _report.getBattleRecords())
			{
				allMats.AddRange(br.ReceivedMaterials);
			}
			Dictionary<int, BattleReceivedMaterials> allRemats = new Dictionary<int, BattleReceivedMaterials>();
			foreach(BattleReceivedMaterials rm in allMats)
			{
				if(!allRemats.ContainsKey(rm.Id))
				{
					allRemats.Add(rm.Id, new BattleReceivedMaterials { Id = rm.Id, MaterialCount = rm.MaterialCount });
				}
				else
				{
					// Each Id gets a copy of its first record, whose MaterialCount is raised here,
					// so the report's own records stay as they came. Two records with Id 5 and
					// counts 3 and 4 leave one entry with 7.
					allRemats[rm.Id].MaterialCount += rm.MaterialCount;
				}
			}
			return allRemats.Values.ToList<BattleReceivedMaterials>(); 
		}

		private List<BattleReceivedRunes> getRunesForCurrentAttack()
		{
			List<BattleReceivedRunes> allrunes = new List<BattleReceivedRunes>();
			foreach(BattleRecord br in _report.getBattleRecords())
			{
				allrunes.AddRange(br.ReceivedRunes);
			}
			Dictionary<int, BattleReceivedRunes> allRunes = new Dictionary<int, BattleReceivedRunes>();
			foreach(BattleReceivedRunes rune in allrunes)
			{
				if(!allRunes.ContainsKey(rune.Id))
				{
					allRunes.Add(rune.Id, new BattleReceivedRunes { Id = rune.Id, RuneCount = rune.RuneCount });
				}
				else
				{
					allRunes[rune.Id].RuneCount += rune.RuneCount;
				}
			}
			return allRunes.Values.ToList<BattleReceivedRunes>(); 
		}

		/// <summary>
		/// Same ordering as FillAttackHeader but with scouting header cards, and without the
		/// per-record reinforcement list.
		/// </summary>
		private void FillScoutingHeader()
		{
			if(!_isUserAttacker)
			{
				FillScoutingDefender();
			}
		
			var attackerCarr = Controls.get<ReportUserScoutingHeaderCard>(goTable).SetAttacker(_report, _isUserAttacker, _report.Winner, true);
			attackerCarr.ShowControl();
			
			if(_isUserAttacker)
			{
				FillScoutingDefender();
			}
		}
	
		/// <summary>
		/// Mirrors FillAttackDefender with scouting cards. Here the reinforcement title gets false
		/// and each army card gets true as its fifth argument, where the attack version passes the
		/// opposite values.
		/// </summary>
		private void FillScoutingDefender()
		{
			var attackingArmiesCount = _report.getDefenderInfo().Armies.Count;
			var showAttackingArmyTitle = attackingArmiesCount > 1;
			var isDefenderHeaderEnabled = true;
			if(_isUserAttacker && _report.Winner != 1)
			{
				isDefenderHeaderEnabled = false;
			}

			var defenderCard = Controls.get<ReportUserScoutingHeaderCard>(goTable).SetDefender(_report, _isUserAttacker, _report.Winner, isDefenderHeaderEnabled);
			defenderCard.ShowControl();
		
			if(showAttackingArmyTitle)
			{
				Controls.get<ReportReinforcementTitleHeaderCard>(goTable).SetDefender(false).ShowControl();
				for(var i = 0; i < attackingArmiesCount; i++)
				{
					Controls.get<ReportReinforcementHeaderCard>(goTable).SetDefender(_report.getType(),
					                                                                 _report.getDefenderInfo().Armies[i],
					                                                                 _isUserAttacker,
					                                                                 _report.Winner,
					                                                                 true, i == 0 && _report.getDefenderInfo().CityState == RecordInfo.CityState.NPC_CITADEL).ShowControl();
				}
			}
		}

		/// <summary>
		/// Builds the scouted sections for resources, armies, houses, sciences and buffs. Each
		/// section is a title card whose third argument depends on scoutLevel, followed by the
		/// details or an upgrade card. It reads BattleRecords[0], which exists whenever ShowControl
		/// calls it.
		/// </summary>
		private void FillScoutingDetails()
		{
			// A defender whose main building is level 15 or higher first adds the clan attack
			// card.
			if(_report.getBattleRecords()[0].Defender.Info.CityMainBuildingLevel >= 15)
			{
				Controls.get<ReportScoutingClanAttackCard>(goTable).ShowControl();
			}

			// A fixed-level bonus equal to 1 sets scoutLevel to 25, above every threshold below;
			// otherwise the first record's HouseOfShadowLevel is used. For example, level 12
			// passes the armies (6), grid (2), houses (4) and buildings (8) checks and skips the
			// army (under 10) and house (under 12) upgrade cards. It still shows upgrade cards for
			// buffs, and for resources and sciences when those sections appear.
			var scoutLevel = (int)Bonus.getBonusAmountByType((int)Bonus.BType.HOUSE_OF_SHADOW_SCOUTING_FIXED_LEVEL, true) == 1 ? 25 : 0;
			
			if(scoutLevel == 0)
			{
				scoutLevel = _report.BattleRecords[0].HouseOfShadowLevel;
			}
			
			// NPC cities skip the resources section. The first operand is cast to long so the five
			// amounts are added in long arithmetic.
			if(_report.DefenderInfo.getCityState() != RecordInfo.CityState.NPC_CITY)
			{
				var res = _report.BattleRecords[0].WasRes;
				long resCount = (long)res.Stone + res.Wood + res.Food + res.Iron + res.Silver;
		
				Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("RESOURCES"), resCount, (scoutLevel >= 16), true).ShowControl();
				// Level 20 or more lists the resources, and below that an upgrade card takes their
				// place. The title card's third argument is scoutLevel >= 16 in both cases.
				if(scoutLevel >= 20)
				{
					Controls.get<ReportScoutingResourcesCard>(goTable).SetResources(_report.BattleRecords[0].WasRes).ShowControl();
				}
				else
				{
					Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(true).ShowControl();
				}
			}
			
			// Troops wholly lost, with TroopLost equal to TroopCount, are left out, and the others
			// add their full TroopCount. For example, 50 lost of 50 adds 0, while 10 lost of 50
			// adds 50.
			var troopsCount = 0;
			foreach(var army in _report.getDefenderInfo().Armies)
			{
				foreach(var troop in army.Troops)
				{
					if(troop.TroopLost != troop.TroopCount)
					{
						troopsCount += troop.TroopCount;
					}
				}
			}
			
			var cardArmies = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("ARMIES"), troopsCount, (scoutLevel >= 6), true);
			cardArmies.ShowControl();
			if(scoutLevel >= 2)
			{
				for(var i = 0; i < _report.getDefenderInfo().Armies.Count; i++)
				{
					var hardKill = 0;
					foreach(var troop in _report.getDefenderInfo().Armies[i].Troops)
					{
						if(troop.TroopLost != troop.TroopCount)
						{
							hardKill += troop.TroopCount;
						}
					}
					
					// An army is shown if any troop is not wholly lost or it has a hero above
					// level 0. Each shown army after index 0 is preceded by a reinforcement card,
					// and the grid is told whether the defender has several armies.
					if(hardKill > 0 || (_report.getDefenderInfo().Armies[i].hasHeroDetails() && _report.getDefenderInfo().Armies[i].HeroDetails.Level > 0))
					{
						if(i > 0)
						{
							var cardReinforcement = Controls.get<ReportScoutingReinforcementCard>(goTable);
							cardReinforcement.ShowControl();
						}
						Controls.get<ReportScoutingArmiesGridCard>(goTable).SetUnits(_report.getDefenderInfo().Armies[i], scoutLevel,
						                                                             _report.getDefenderInfo().Armies.Count > 1).ShowControl();
					}
				}
			}
			// Below level 10 an upgrade card follows the armies section, even when the grids were
			// already shown at levels 2 to 9.
			if(scoutLevel < 10)
			{
				var cardArmiesAddNeedUpgrade = Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(true);
				cardArmiesAddNeedUpgrade.ShowControl();
			}
		
			var housesCount = _report.BattleRecords[0].Defender.ScoutBuildings.Count;
			var cardHouses = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("HOUSES"), housesCount, (scoutLevel >= 4), true);
			cardHouses.ShowControl();
			// Levels 8 to 11 show both the building details and this upgrade card.
			if(scoutLevel < 12)
			{
				Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(true).ShowControl();
			}
			if(scoutLevel >= 8)
			{
				Controls.get<ReportDetailCard>(goTable).SetBuildings(_report.BattleRecords[0].Defender.ScoutBuildings, scoutLevel).ShowControl();
			}
		
			// Sciences appear only for a defender with a positive user id. When the scouted city
			// is that user's capital, they follow the thresholds of 14 and 18. Otherwise a
			// zero-count title and an upgrade card built with false are shown.
			if(_report.DefenderInfo.UserId > 0)
			{
				if(_report.BattleRecords[0].Defender.Info.UserCapital == _report.BattleRecords[0].Defender.CityId)
				{
					int sciencesCount = _report.BattleRecords[0].Defender.ScoutSciences.Count;
					var cardSciences = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("SCIENCES"), sciencesCount, scoutLevel >= 14, true);
					cardSciences.ShowControl();
					if(scoutLevel < 18)
					{
						Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(true).ShowControl();
					}
					if(scoutLevel >= 14 && sciencesCount > 0)
					{
						Controls.get<ReportDetailCard>(goTable).SetSciences(_report.BattleRecords[0].Defender.ScoutSciences, scoutLevel).ShowControl();
					}
				}
				else
				{
					Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("SCIENCES"), 0L, false, false).ShowControl();
					Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(false).ShowControl();
				}
			}
			
			// bonuses section
			int bonusesCount = _report.DefenderInfo.Armies.Count > 0 ? _report.DefenderInfo.Armies[0].BonusesPremium.Count : 0;
			// Buffs come from the first defender army's BonusesPremium, with 0 when there are no
			// armies. From level 22 they are listed if any exist, and below that an upgrade card
			// replaces them.
			Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("BUFFS"), bonusesCount, (scoutLevel >= 22), true).ShowControl();
			if(scoutLevel >= 22)
			{
				if(bonusesCount > 0)
				{
					Controls.get<ReportScoutingArmiesGridCard>(goTable).SetBonuses(_report.DefenderInfo.Armies[0].BonusesPremium, scoutLevel).ShowControl();
				}
			}
			else
			{
				Controls.get<ReportScoutingNeedUpgradeLevelCard>(goTable).SetNeedUpgrade(true).ShowControl();
			}
		}
	
		/// <summary>
		/// Self-reinforcing attacks get only the header card. Other reinforcements list the troops
		/// still stationed, titled TROOPS_REMAINING_IN_REINFORCE_COLON when some came back and
		/// ARMIES otherwise, and then a section for the returned troops. The returned grid gets -1
		/// for hero level and 0 for gender instead of the report's values.
		/// </summary>
		private void FillReinforceReport()
		{
			Controls.get<ReportReinforceHeaderCard>(goTable).SetCard(_report).ShowControl();
		
			if(_report.Type != ReportType.R_SELF_REINFORCE_ATTACK)
			{
				int count = 0;
				if(_report.ReinforceReport.Troops.Count > 0)
				{
					foreach(ResourcePointTroops troop in _report.ReinforceReport.Troops)
					{
						count += troop.TroopCount;
					}
				}
				string cardname = Localization.Get("ARMIES");
				if(_report.ReinforceReport.ComebackTroops.Count > 0)
				{
					cardname = Localization.Get("TROOPS_REMAINING_IN_REINFORCE_COLON");
				}
				var cardArmies = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(cardname, count, true, true);
				cardArmies.ShowControl();
				var cardArmiesUnits = Controls.get<ReportScoutingArmiesGridCard>(goTable).SetReinforceUnits(_report.ReinforceReport.Troops, _report.ReinforceReport.HeroLevel, _report.AttackerInfo.UserGender);
				cardArmiesUnits.ShowControl();
			
				if(_report.ReinforceReport.ComebackTroops.Count > 0)
				{
					count = 0;
					foreach(ResourcePointTroops troop in _report.ReinforceReport.ComebackTroops)
					{
						count += troop.TroopCount;
					}
				
					cardArmies = Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("TROOPS_RETURNED_BACK_COLON"), count, true, true);
					cardArmies.ShowControl();
					cardArmiesUnits = Controls.get<ReportScoutingArmiesGridCard>(goTable).SetReinforceUnits(_report.ReinforceReport.ComebackTroops, -1, 0);
					cardArmiesUnits.ShowControl();
				}
			}
		}
	
		/// <summary>
		/// The receiver card is always shown. The back notice and sender card are added only when
		/// wasReturnedRes finds resources coming back.
		/// </summary>
		private void FillDeliveryReport()
		{
			var receiver = Controls.get<ReportUserDeliveryHeaderCard>(goTable).SetReceiver(_report);
			receiver.ShowControl();
		
			if(wasReturnedRes(_report.TradeRecord))
			{
				Controls.get<ReportDeliveryBackCard>(goTable).ShowControl();
				var sender = Controls.get<ReportUserDeliveryHeaderCard>(goTable).SetSender(_report);
				sender.ShowControl();
			}
		}
	
		/// <summary>
		/// ShowControl calls this only for market buys and sells. A buy makes AttackerInfo the
		/// receiver and DefenderInfo the sender, and a sell swaps them. The tax card is requested
		/// between the two headers.
		/// </summary>
		private void FillTradeReport()
		{
			if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_BUY)
			{
				var receiver = Controls.get<ReportUserTradeHeaderCard>(goTable).SetReceiver(_report, _report.AttackerInfo);
				receiver.ShowControl();
			}
			else if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_SELL)
			{
				var receiver = Controls.get<ReportUserTradeHeaderCard>(goTable).SetReceiver(_report, _report.DefenderInfo);
				receiver.ShowControl();
			}

			var taxCard = Controls.get<ReportTradeTaxCard>(goTable).SetTax(_report.TradeRecord);
			taxCard.ShowControl();

			if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_BUY)
			{
				var sender = Controls.get<ReportUserTradeHeaderCard>(goTable).SetSender(_report, _report.DefenderInfo);
				sender.ShowControl();
			}
			else if(_report.TradeRecord.FromMarket == FromMarket.RESAOURCE_MARKET_SELL)
			{
				var sender = Controls.get<ReportUserTradeHeaderCard>(goTable).SetSender(_report, _report.AttackerInfo);
				sender.ShowControl();
			}
		}
	
		/// <summary>
		/// Returns false when the trade has no returned-resources record. Otherwise it returns true
		/// if any of food, stone, iron, wood or silver is above 0; only these five amounts are
		/// checked.
		/// </summary>
		private bool wasReturnedRes(TradeRecord reportTrade)
		{
			if(!reportTrade.hasReturnedResources())
			{
				return false;
			}
			
			if(reportTrade.ReturnedResources.Food > 0
				|| reportTrade.ReturnedResources.Stone > 0
				|| reportTrade.ReturnedResources.Iron > 0
				|| reportTrade.ReturnedResources.Wood > 0
				|| reportTrade.ReturnedResources.Silver > 0)
			{
				return true;
			}
			
			return false;
		}
	
		/// <summary>
		/// Shows the field header, then either the exhausted notice or the remaining resources,
		/// then the attacker's troops. Capacity effects and any prizes follow.
		/// </summary>
		private void FillFieldReport()
		{
			ReportFieldHeaderCard header = Controls.get<ReportFieldHeaderCard>(goTable).SetUser(_report);
			header.ShowControl();

			if(isExhausted(_report.ResourceRecord.RemainRes))
			{
				Controls.get<ReportFieldExhaustedCard>(goTable).ShowControl();
			}
			else
			{
				Controls.get<ReportFieldLeftCard>(goTable).SetResource(_report.ResourceRecord.RemainRes).ShowControl();
			}

			int tCount = 0;
			List<int> bonusTypeIds = new List<int>();
			// These three capacity bonus types are always eligible for the effects list;
			// troop-specific ones are added below.
			bonusTypeIds.Add((int)Bonus.BType.MAIN_CASTLE_CAPACITY);
			bonusTypeIds.Add((int)Bonus.BType.WAREHOUSE_CAPACITY);
			bonusTypeIds.Add((int)Bonus.BType.DEPOT_CAPACITY);
			int btId = -1;

			if(_report.ResourceRecord.Troops.Count > 0)
			{
				foreach(ResourcePointTroops troop in _report.ResourceRecord.Troops)
				{
					tCount += troop.TroopCount;
					
					// Each troop can add one capacity bonus type by its id and another by its
					// troop type. A value of -1 means none, and the Contains checks keep the list
					// free of duplicates.
					btId = Bonus.getCapacityBonusByTroopId(troop.TroopId);
					if(btId != -1 && !bonusTypeIds.Contains(btId))
					{
						bonusTypeIds.Add(btId);
					}

					btId = Bonus.getCapacityBonusByTroopType(TroopHelper.getTroopById(troop.TroopId).FType);
					if(btId != -1 && !bonusTypeIds.Contains(btId))
					{
						bonusTypeIds.Add(btId);
					}
				}
			}
			Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("ARMIES"), tCount, true, true).ShowControl();

			// -1 is passed as the hero level when the attacker has no hero details.
			int heroLevel = -1;
			if(_report.AttackerInfo.hasHeroDetails())
			{
				heroLevel = _report.AttackerInfo.HeroDetails.Level;
			}
			Controls.get<ReportScoutingArmiesGridCard>(goTable).SetReinforceUnits(_report.ResourceRecord.Troops, heroLevel, _report.AttackerInfo.UserGender).ShowControl();
		
			// bonuses
			List<ReportBonusRecord> bonuses = new List<ReportBonusRecord>();
			// A bonus is kept only if its type was collected above and also exists in
			// bonusTypesDict. For example, with types A, B and C collected and records of types A
			// and D, only A is kept.
			foreach(ReportBonusRecord br in _report.ResourceRecord.Bonuses)
			{
				if(bonusTypeIds.Contains(br.Type) && GameStateStatic.bonusTypesDict.ContainsKey(br.Type))
				{
					bonuses.Add(br);
				}
			}
			int bonusesCount = bonuses.Count;
			if(bonusesCount > 0)
			{
				Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("EFFECTS"), bonusesCount, true, true).ShowControl();
				Controls.get<ReportBattleMaterialsAndRunesCard>(goTable).SetBonuses(bonuses, 999).ShowControl();
			}
		
			// prizes
			if(_report.ResourceRecord.Prizes.Count > 0)
			{
				// Unlike the monster reward count, this sums each prize's own Count, so prizes
				// with Count 2 and 3 give 5.
				int prizesCount = 0;
				foreach(PremiumItemPrizes pip in _report.ResourceRecord.Prizes)
				{
					prizesCount += pip.Count;
				}
				Controls.get<ReportScoutingTitleCard>(goTable).SetCard(Localization.Get("ADDITIONAL_AWARD_COLON"), prizesCount, true, true).ShowControl();
				Controls.get<ReportBattleMaterialsAndRunesCard>(goTable).SetMonsterPrizes(_report.ResourceRecord.Prizes, true).ShowControl();
			}
		}

		/// <summary>
		/// Same ordering rule as FillAttackHeader, using the protect variants. The defender card
		/// gets true as its last argument when shown first to a defending viewer and false when
		/// shown after the attacker to an attacking viewer.
		/// </summary>
		private void FillHeaderWhenAttackProtect()
		{
			if(!_isUserAttacker)
			{
				var defender = Controls.get<ReportUserHeaderCard>(goTable).SetDefenderWhenProtect(_report, _isUserAttacker, _report.Winner, true);
				defender.ShowControl();
			}
		
			var attacker = Controls.get<ReportUserHeaderCard>(goTable).SetAttackerWhenProtect(_report, _isUserAttacker, _report.Winner, true);
			attacker.ShowControl();
			
			if(_isUserAttacker)
			{
				var defender = Controls.get<ReportUserHeaderCard>(goTable).SetDefenderWhenProtect(_report, _isUserAttacker, _report.Winner, false);
				defender.ShowControl();
			}
		}

		/// <summary>
		/// Scouting counterpart of FillHeaderWhenAttackProtect, with the same order and flags.
		/// </summary>
		private void FillHeaderWhenReconnaitreProtect()
		{
			if(!_isUserAttacker)
			{
				var defender = Controls.get<ReportUserScoutingHeaderCard>(goTable).SetDefenderWhenProtect(_report, _isUserAttacker, _report.Winner, true);
				defender.ShowControl();
			}
		
			var attacker = Controls.get<ReportUserScoutingHeaderCard>(goTable).SetAttackerWhenProtect(_report, _isUserAttacker, _report.Winner, true);
			attacker.ShowControl();
			
			if(_isUserAttacker)
			{
				var defender = Controls.get<ReportUserScoutingHeaderCard>(goTable).SetDefenderWhenProtect(_report, _isUserAttacker, _report.Winner, false);
				defender.ShowControl();
			}
		}
	
		/// <summary>
		/// Each label getter returns the text stored by ShowControl and does not read its label
		/// argument.
		/// </summary>
		private string getTitleText(ManagedLabel mLabel)
		{
			return this._titleText;
		}

		private string getReportTypeLabelText(ManagedLabel mLabel)
		{
			return this._reportTypeText;
		}

		/// <summary>
		/// Returns null while no report is set; otherwise it returns the report id as text.
		/// </summary>
		private string getReportNumLabelText(ManagedLabel mLabel)
		{
			if(this._report == null)
			{
				return null;
			}

			return this._report.getReportId().ToString();
		}

		/// <summary>
		/// Returns null with no report set; otherwise it returns the report time converted with its
		/// plain ToString.
		/// </summary>
		private string getReportTimeText(ManagedLabel mLabel)
		{
			if(this._report == null)
			{
				return null;
			}

			return this._report.getTime().ToString();
		}

		private string getReportDescriptionLabelText(ManagedLabel mLabel)
		{
			return this._reportDescription;
		}

		/// <summary>
		/// Holds the sentence built in the first switch. The second switch clears it for battle
		/// types, which use the regular description instead.
		/// </summary>
		private string getReportDescriptionCentralLabelText(ManagedLabel mLabel)
		{
			return this._reportDescriptionCentral;
		}
	}
}
