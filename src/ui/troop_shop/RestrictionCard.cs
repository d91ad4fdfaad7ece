/*
 * Fills one requirement card: an icon, a text naming what is needed, and a level, each decoded
 * from a type code and a packed value. Most packed values hold a type and a level as
 * type*100+level, so 1205 means type 12 at level 5. SetRestriction draws the card, then asks the
 * static isRestrictionNotCompleted whether the current city or hero already meets the requirement
 * and shows either the completed or the needed elements. It keeps the three inputs so a later
 * click on the card can pass them to QuestHelper.
 */
using System;
using System.Linq;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.quest;

namespace dalbelix.ui.troop_shop
{
	public class RestrictionCard 	: Control
	{
		#region Inspector Variables

		[SerializeField] private UISprite spriteRestrictionScienceImage = null;
		[SerializeField] private UISprite spriteRestrictionImage = null;
	
		[SerializeField] private GameObject goCompletedElements = null;
		[SerializeField] private GameObject goNeedElements = null;
		
		[SerializeField] private GameObject goLevelIcon = null;

		#endregion

		#region Private Variables

		/// <summary>
		/// Level shown on the card. Most cases set it from the found object or the packed value;
		/// case 7 always sets 1.
		/// </summary>
		private int level = 0;
		/// <summary>
		/// The inputs are kept for colliderBGClick, which runs after SetRestriction.
		/// </summary>
		private int _rType;
		private int _rValue;
		private int _rValue2;
		private string restrictionText = string.Empty;
		#endregion

		#region Public Methods
		
		public override ControlType getType() { return ControlType.SliderCard; }

		/// <summary>
		/// Returns this so calls can be chained. Case 2 has no display branch, so that card keeps
		/// its old icon and text but still gets its state.
		/// </summary>
		public RestrictionCard SetRestriction(int rType, int rValue, int rValue2 = 0)
		{
			_rType = rType;
			_rValue = rValue;
			_rValue2 = rValue2;
			
			switch (rType)
			{
				case 1:
				case 10:
				{
					// The level comes from rValue%100 and the type from rValue/100, e.g. 1205
					// gives level 5 of type 12.
					var building = BuildingHelper.getBuildingByLevelAndType(rValue%100, rValue/100);
					if (rValue2 > 0)
					{
						var building2 = BuildingHelper.getBuildingByLevelAndType(rValue2%100, rValue2/100);
						// The second building is used when the first was not found (Id below 1),
						// or when the player is in their capital and the second one exists.
						if (building.Id < 1 || (GameState.selfCity.Id == GameState.selfCapitalCity.Id && building2.Id > 0))
						{
							building = building2;
						}
					}
					spriteRestrictionScienceImage.gameObject.SetActive(false);
					spriteRestrictionImage.gameObject.SetActive(true);
					
					KHAWUIHelper.setControlImage(spriteRestrictionImage, building.GetImageIcon());

					level = building.Level;
					// The text is the localized header, a line break, then the quoted name and
					// level. The next line adds the level word and the closing quote.
					restrictionText = string.Format("{0}\r\n\"{1} {2}",Localization.Get("BUILDING_NEEDED"), building.GetName(), level);
					restrictionText = string.Format("{0} {1}\"", restrictionText, Localization.Get("LVL"));
				}
					break;
				case 5:
				{
					var science = ScienceHelper.GetScienceByLevelAndType(rValue%100, rValue/100);

					// If no science is found, the sprites, level and text are left as an earlier
					// call set them.
					if (science.Id > 0)
					{
						spriteRestrictionScienceImage.gameObject.SetActive(true);
						spriteRestrictionImage.gameObject.SetActive(false);

						KHAWUIHelper.setControlImage(spriteRestrictionScienceImage, science.Image);

						level = science.Level;
						restrictionText = string.Format("{0}\r\n\"{1} {2}", Localization.Get("SCIENCE_NEEDED"), science.GetName(), level);
						restrictionText = string.Format("{0} {1}\"", restrictionText, Localization.Get("LVL"));
					}
				}
					break;
				
				case 9:
				{
					var unitPos = rValue / 100;

					spriteRestrictionScienceImage.gameObject.SetActive(false);
					spriteRestrictionImage.gameObject.SetActive(true);

					// troopsDict is indexed by the type from the packed value. Only the level part
					// comes from rValue%100, not from a looked-up object.
					KHAWUIHelper.setControlImage(spriteRestrictionImage, GameStateStatic.troopsDict[unitPos].GetImageIcon());

					level = rValue%100;
					restrictionText = string.Format("{0}\r\n\"{1} {2}", Localization.Get("TROOP_UPGRADE_NEEDED"), GameStateStatic.troopsDict[unitPos].GetName(), level);
					restrictionText = string.Format("{0} {1}\"", restrictionText, Localization.Get("LVL"));
				}
					break;
				
				case 4:
				{
					var room = RoomHelper.getRoomByLevelAndType(rValue%100, rValue/100);

					if (room.Id > 0)
					{
						spriteRestrictionScienceImage.gameObject.SetActive(false);
						spriteRestrictionImage.gameObject.SetActive(true);

						KHAWUIHelper.setControlImage(spriteRestrictionImage, room.GetImageIcon());

						level = room.Level;
						restrictionText = string.Format("{0}\r\n\"{1} {2}", Localization.Get("DEPARTMENT_NEEDED"), room.GetName(), level);
						restrictionText = string.Format("{0} {1}\"", restrictionText, Localization.Get("LVL"));
					}
				}
					break;
				
				case 7:
				{
					// rValue here is a plain talent type, not a packed value. The level-1 talent
					// is loaded only for its image and name.
					var talent = HeroTalentExt.GetTalentByLevelAndType(1, rValue);
					
					spriteRestrictionScienceImage.gameObject.SetActive(true);
					spriteRestrictionImage.gameObject.SetActive(false);

					KHAWUIHelper.setControlImage(spriteRestrictionScienceImage, talent.Image);

					restrictionText = string.Format("{0}\r\n\"{1}\"", Localization.Get("NEED2"), HeroTalentExt.GetName(talent));
					level = 1;
				}
					break;
				
				case 8:
				{
					int needTalentType = rValue / 100;
					level = rValue % 100;
					
					var talent = HeroTalentExt.GetTalentByLevelAndType(level, needTalentType);
					
					spriteRestrictionScienceImage.gameObject.SetActive(true);
					spriteRestrictionImage.gameObject.SetActive(false);

					KHAWUIHelper.setControlImage(spriteRestrictionScienceImage, talent.Image);

					// The closing quote comes right after the name, so the level and the level
					// word stand outside it, unlike in the other cases.
					restrictionText = string.Format("{0}\r\n\"{1}\" {2}", Localization.Get("NEED2"), HeroTalentExt.GetName(talent), level);
					restrictionText = string.Format("{0} {1}", restrictionText, Localization.Get("LVL"));

				}
					break;
			}

			// Both sprites are grayed or cleared together, whichever one is active.
			if (!isRestrictionNotCompleted(_rType, _rValue, _rValue2))
			{
				goNeedElements.SetActive(false);
				goCompletedElements.SetActive(true);
				KHAWUIHelper.SetSpriteGray(false, spriteRestrictionImage.gameObject);
				KHAWUIHelper.SetSpriteGray(false, spriteRestrictionScienceImage.gameObject);
			}
			else
			{
				goNeedElements.SetActive(true);
				goCompletedElements.SetActive(false);
				KHAWUIHelper.SetSpriteGray(true, spriteRestrictionImage.gameObject);
				KHAWUIHelper.SetSpriteGray(true, spriteRestrictionScienceImage.gameObject);
			}

			return this;
		}

		public static bool isRestrictionNotCompleted(int rType, int rValue, int rValue2 = 0)
		{
			switch (rType)
			{
				case 1:
					// Met if either building is present. When rValue2 is 0 the second check is
					// skipped.
					return  !(GameState.selfCity.checkCityBuildingByLevel(rValue%100, rValue/100) || (rValue2 != 0 && GameState.selfCity.checkCityBuildingByLevel(rValue2%100, rValue2/100)));
				case 10:
				{
					var buildingType = rValue / 100;
					var buildingLevel = rValue % 100;

					// Unlike case 1, type 10 checks only rValue, even though SetRestriction may
					// show the building from rValue2.
					return
						!GameState.selfCity.checkCityBuildingByLevel(buildingLevel, buildingType);
				}
				case 5:
				{
					return !GameState.selfCity.checkCityScienceByLevel(rValue%100, rValue/100);
				}

				case 9:
				{
					var unitType = rValue / 100;
					var needLevel= rValue % 100;

					var unitLevel = ResearchHelper.GetUnitLevel(unitType);

					// Not met while the researched unit level is below the needed level. Equal
					// counts as met.
					return unitLevel < needLevel;
				}

				case 4:
				{
					return !GameState.selfCity.checkCityRoomByLevel(rValue%100, rValue/100);
				}
				
				case 7:
				{
					// Any owned talent of this type meets it, whatever its level.
					return !GameState.selfHero.Talents().Any(talent => talent.Value.FType == rValue);
				}
				
				case 8:
				{
					var needTalentLevel = rValue % 100;
					var needTalentType = rValue / 100;

					return !GameState.selfHero.Talents().Any(talent => (talent.Value.FType == needTalentType && talent.Value.Level >= needTalentLevel));
				}
				
				case 2:
				{
					// rValue indexes the dictionary directly, without being split. A research with
					// Id 0 or lower never counts as unmet.
					var research = GameStateStatic.researchsDict[rValue];
					var cityResearchs = GameState.selfCity.cityResearch();
					
					return (research.Id > 0 && !cityResearchs.Contains(research.Id));
				}

			}

			// Any type not listed above counts as met.
			return false;
		}

		#endregion

		#region Private Methods

		private string getRestrictionLabelText(ManagedLabel mLabel)
		{
			return restrictionText;
		}

		private string getLevelLabelText(ManagedLabel mLabel)
		{
			return level.ToString();
		}

		/// <summary>
		/// Closes the stacked controls first, then hands the stored requirement to QuestHelper.
		/// Returns true.
		/// </summary>
		private bool colliderBGClick(GameObject go)
		{
			ControlManager.HideAllVisibleStackControls();
			QuestHelper.helpUserWithRestriction(_rType, _rValue, _rValue2);
			return true;
		}

		#endregion
	}
}
