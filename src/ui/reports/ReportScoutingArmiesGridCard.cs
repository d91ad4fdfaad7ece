/*
 * Fills a grid with report cards for one scouted side and sizes its background to fit them.
 * SetUnits and SetReinforceUnits create unit cards at once. SetBuildings, SetSciences and
 * SetBonuses only store a list, which UpdateControl (run from ShowControl) turns into cards. The
 * house-of-shadows level sets the detail: below 10, troops show as one card per category; below
 * 12, buildings show as counts per sort type; above those, there is one card per troop or
 * building. HideControl removes every created card and clears the stored lists so the control can
 * be filled again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;

using com.synelix.proto;

namespace dalbelix.ui.reports
{
	public class ReportScoutingArmiesGridCard : Control
	{
		/// <summary>
		/// Holds every card this control creates, so HideControl can hide and remove each one.
		/// </summary>
		private List<Control> cards = new List<Control>();

		[SerializeField]
		GameObject					goColliderBG;
		[SerializeField]
		GameObject					goGrid;
		[System.NonSerialized]
		private BattleRecordMember 	_member;
		/// <summary>
		/// Of the buildings, bonuses and sciences lists, UpdateControl renders only the first
		/// non-null one, in that order.
		/// </summary>
		[System.NonSerialized]
		private List<BattleRecordMemberScoutBuilding>  _buildings;
		[System.NonSerialized]
		private List<BattleRecordMemberScoutScience>   _sciences;
		[System.NonSerialized]
		private List<ReportBonusRecord> _bonuses;

		/// <summary>
		/// Each Set method overwrites this with its own argument, so the last call decides the
		/// detail that UpdateControl uses.
		/// </summary>
		private int					_houseOfShadowsLevel;

		/// <summary>
		/// Cell height and per-row background height for unit, building and science grids; bonus
		/// grids use the shorter value below.
		/// </summary>
		const int ColliderHeight = 300;
		const int ColliderBonusesHeight = 200;

		/// <summary>
		/// Cards per grid row, used to turn the child count into a row count.
		/// </summary>
		const int ColumnCount = 4;

		public ReportScoutingArmiesGridCard()
		{

		}


		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Adds cards in this order: the user card when asked, a hero card when hero details exist
		/// with a level above 0, then troop cards. Returns this so calls can be chained.
		/// </summary>
		public ReportScoutingArmiesGridCard SetUnits( BattleRecordMember member, int houseOfShadowsLevel, bool haveUserCard)
		{
			_member = member;
			_houseOfShadowsLevel = houseOfShadowsLevel;

			if(haveUserCard)
			{
				ReportScoutingUnitCard userCard = goGrid.get<ReportScoutingUnitCard>().SetUser(_member.Info);
				userCard.ShowControl();
				cards.Add(userCard);
			}

			if(_member.hasHeroDetails() && _member.HeroDetails.Level > 0)
			{
				ReportScoutingUnitCard heroCard = goGrid.get<ReportScoutingUnitCard>().SetHero(_member.HeroDetails.Level, _member.Info.UserGender);
				heroCard.ShowControl();
				cards.Add(heroCard);
			}

			if(_houseOfShadowsLevel < 10)
			{
				// Category 1 also takes troop id 18, and category 3 takes troop id 19, whatever
				// their Type; each category card appears once however many troops match.
				if (_member.Troops.Any(x => x.Type == 1 || x.TroopId == 18))
				{
					ReportScoutingUnitCard basicCard = goGrid.get<ReportScoutingUnitCard>().SetTroopType(1, _houseOfShadowsLevel);
					basicCard.ShowControl();
					cards.Add(basicCard);
				}

				if (_member.Troops.Any(x => x.Type == 2))
				{
					ReportScoutingUnitCard cavCard = goGrid.get<ReportScoutingUnitCard>().SetTroopType(2, _houseOfShadowsLevel);
					cavCard.ShowControl();
					cards.Add(cavCard);
				}

				if (_member.Troops.Any(x => x.Type == 3 || x.TroopId == 19))
				{
					ReportScoutingUnitCard roCard = goGrid.get<ReportScoutingUnitCard>().SetTroopType(3, _houseOfShadowsLevel);
					roCard.ShowControl();
					cards.Add(roCard);
				}

				if (_member.Troops.Any(x => x.Type == 11))
				{
					ReportScoutingUnitCard siegeCard = goGrid.get<ReportScoutingUnitCard>().SetTroopType(11, _houseOfShadowsLevel);
					siegeCard.ShowControl();
					cards.Add(siegeCard);
				}
			}
			else
			{
				// Troops with nothing left are skipped; e.g. 50 lost of 50 gives no card, while 40
				// lost of 50 gives one.
				foreach(BattleRecordMemberTroop troop in _member.Troops)
				{
					if(troop.TroopLost != troop.TroopCount)
					{
						ReportScoutingUnitCard unitCard = goGrid.get<ReportScoutingUnitCard>().SetTroop(troop.TroopId, troop.TroopLevel, troop.TroopCount, _houseOfShadowsLevel);
						unitCard.ShowControl();
						cards.Add(unitCard);
					}
				}
			}
			
			return this;
		}

		public ReportScoutingArmiesGridCard SetBuildings( List<BattleRecordMemberScoutBuilding> buildings, int houseOfShadowsLevel)
		{
			_buildings = buildings;
			_houseOfShadowsLevel = houseOfShadowsLevel;

			return this;
		}

		public ReportScoutingArmiesGridCard SetSciences( List<BattleRecordMemberScoutScience> sciences, int houseOfShadowsLevel)
		{
			_sciences = sciences;
			_houseOfShadowsLevel = houseOfShadowsLevel;
			
			return this;
		}

		public ReportScoutingArmiesGridCard SetBonuses( List<ReportBonusRecord> bonuses, int houseOfShadowsLevel)
		{
			_bonuses = bonuses;
			_houseOfShadowsLevel = houseOfShadowsLevel;
			
			return this;
		}

		/// <summary>
		/// The hero card needs a level of 0 or more, so the default of -1 skips it; troop cards get
		/// level 0 and a detail of 999, above every level threshold used in these files.
		/// </summary>
		public ReportScoutingArmiesGridCard SetReinforceUnits(List<ResourcePointTroops> troops, int heroLevel = -1, int gender = 0)
		{
			if(heroLevel >= 0)
			{
				ReportScoutingUnitCard heroCard = goGrid.get<ReportScoutingUnitCard>().SetHero(heroLevel, gender);
				heroCard.ShowControl();
				cards.Add(heroCard);
			}

			foreach(ResourcePointTroops troop in troops)
			{
				ReportScoutingUnitCard unitCard = goGrid.get<ReportScoutingUnitCard>().SetTroop(troop.TroopId, 0, troop.TroopCount, 999);
				unitCard.ShowControl();
				cards.Add(unitCard);
			}

			return this;
		}

		public override void ShowControl()
		{
			base.ShowControl();

			UpdateControl();
		}
		
		public override void UpdateControl()
		{
			base.UpdateControl();

			int cnt = 0;

			if(_buildings != null)
			{
				// Below 12, three summary cards count buildings by sort type 1, 2 and 4; e.g. sort
				// types 1, 1, 2 and 4 give counts 2, 1 and 1, and other sort types are not
				// counted.
				if(_houseOfShadowsLevel < 12)
				{
					cnt = _buildings.Where(x => x.BuildingLevel.getBuildingByLevelAndType(x.BuildingType).SortType == 1).Count();
					ReportScoutingUnitCard baseCard = goGrid.get<ReportScoutingUnitCard>().SetBuildingType(1, cnt, _houseOfShadowsLevel);
					baseCard.ShowControl();
					cards.Add(baseCard);
					
					cnt = _buildings.Where(x => x.BuildingLevel.getBuildingByLevelAndType(x.BuildingType).SortType == 2).Count();
					baseCard = dalbelix.components.Controls.get<ReportScoutingUnitCard>(goGrid).SetBuildingType(2, cnt, _houseOfShadowsLevel);
					baseCard.ShowControl();
					cards.Add(baseCard);
					
					cnt = _buildings.Where(x => x.BuildingLevel.getBuildingByLevelAndType(x.BuildingType).SortType == 4).Count();
					baseCard = dalbelix.components.Controls.get<ReportScoutingUnitCard>(goGrid).SetBuildingType(4, cnt, _houseOfShadowsLevel);
					baseCard.ShowControl();
					cards.Add(baseCard);
				}
				else
				{
					foreach(BattleRecordMemberScoutBuilding building in _buildings)
					{
						ReportScoutingUnitCard buildingCard = goGrid.get<ReportScoutingUnitCard>().SetBuilding(building.BuildingType, building.BuildingLevel, _houseOfShadowsLevel);
						buildingCard.ShowControl();
						cards.Add(buildingCard);
					}
				}
			}
			else if(_bonuses != null)
			{
				foreach(ReportBonusRecord record in _bonuses)
				{
					ReportScoutingPremiumItemCard bonusCard = goGrid.get<ReportScoutingPremiumItemCard>().SetPremiumItem(record.PremiumItemId, record.Type, record.Amount, _houseOfShadowsLevel, true);
					bonusCard.ShowControl();
					cards.Add(bonusCard);
				}
			}
			else if(_sciences != null)
			{
				foreach(BattleRecordMemberScoutScience science in _sciences)
				{
					ReportScoutingScienceCard scienceCard = goGrid.get<ReportScoutingScienceCard>().SetScience(science.ScienceType, science.ScienceLevel, _houseOfShadowsLevel);
					scienceCard.ShowControl();
					cards.Add(scienceCard);
				}
			}
			
			// Bonus grids use the shorter cell height and sit higher in the card.
			if(_bonuses != null)
			{
				goGrid.GetComponent<UIGrid>().cellHeight = ColliderBonusesHeight;
				goGrid.transform.localPosition = new Vector3(-370f, 65f, 0);
			}
			else
			{
				goGrid.GetComponent<UIGrid>().cellHeight = ColliderHeight;
				goGrid.transform.localPosition = new Vector3(-370f, -20, 0);
			}

			goGrid.GetComponent<UIGrid>().Reposition();
			
			// Rows are the child count divided by 4, rounded up; e.g. 9 cards give 2 and then 3.
			int col = goGrid.GetComponent<UIGrid>().GetChildList().Count / ColumnCount;
			
			if(goGrid.GetComponent<UIGrid>().GetChildList().Count % ColumnCount > 0)
			{
				col++;
			}

			if(_bonuses != null)
			{
				// Background height is 25 plus one cell height per row; e.g. 3 rows of 300 give
				// 925.
				goColliderBG.GetComponent<UIWidget>().height = 25 + ( ColliderBonusesHeight * col );
			}
			else
			{
				goColliderBG.GetComponent<UIWidget>().height = 25 + ( ColliderHeight * col );
			}

			// The collider is centred half the height below the widget's origin and sized to the
			// widget, so it spans the whole grown background.
			goColliderBG.GetComponent<BoxCollider>().center = new Vector3(0, -goColliderBG.GetComponent<UIWidget>().height / 2f);
			goColliderBG.GetComponent<BoxCollider>().size = new Vector3(goColliderBG.GetComponent<UIWidget>().width, goColliderBG.GetComponent<UIWidget>().height);
		}

		/// <summary>
		/// Cards are hidden and removed before the list and grid are cleared; the detail level is
		/// kept.
		/// </summary>
		public override void HideControl()
		{
			foreach(Control card in cards)
			{
				card.HideControl();
				card.RemoveControl();
			}

			cards.Clear();

			goGrid.GetComponent<UIGrid>().clear();
			
			_member = null;
			_buildings = null;
			_sciences = null;
			_bonuses = null;
			
			base.HideControl();
		}
	}
}
