/*
 * Popup for a monster on the map, identified by the id of the city that holds it. SetMonster
 * stores that id. ShowControl subscribes to the city, requests it from the server if it is not
 * loaded, and then calls UpdateControl. UpdateControl hides the popup unless the city has
 * coordinates and State 11. Otherwise it looks up the monster by Slot2, rebuilds the award cards,
 * and sets the icon, texts, lifetime bar and health bar. attackButtonClick runs a chain of checks,
 * shows a dialog and returns false at the first failure, and sends an army with the hero only when
 * all checks pass.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.dalbelix.data.model;
using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.alliance;
using dalbelix.ui.popups;
using dalbelix.ui.science;
using dalbelix.ui.treasury;
using UnityEngine;

namespace dalbelix.ui.monsters
{
	public class MonsterControl : Control
	{
		[SerializeField] private ManagedLabel lblTitle;
		[SerializeField] private ManagedLabel lblPopUpDescription;
		[SerializeField] private UISprite     spriteMonsterIcon;
		[SerializeField] private GameObject goTimerLabelRemain;
		[SerializeField] private GameObject goProgressBarTimeRemain;
		[SerializeField] private GameObject goAwardGrid;
		[SerializeField] private GameObject goProgressBarHealth;

		private const int ITEMS_IN_PAGE = 5;

		private int currentPage;
		private int pageCount;
		private int start;
		private int finish;
		
		private PremiumAwards awards;
		private MonsterItemCard card;

		private List<Control> cards = new List<Control>();

		public override ControlType getType()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Start as Defaults so the label getters' Id checks return empty text before data arrives.
		/// </summary>
		private City city = Defaults.City;
		private Monsters monster = Defaults.Monsters;

		private List<ArmyTroop> troops = new List<ArmyTroop>();

		/// <summary>
		/// Must be called before ShowControl. Returns this for chaining.
		/// </summary>
		public MonsterControl SetMonster(int cityId)
		{
			_cityId = cityId;

			return this;
		}

		public override void ShowControl()
		{
			subscribeToForeignData("city", "city_id", CityId.ToString());

			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City, 0, "UpdateControl");
			base.ShowControl();

			city = getCity();

			// The city is not in local state yet, so it is requested. UpdateControl returns early
			// until the city is loaded.
			if (city.Id <= 0)
			{
				dalbelix.communication.MyConn.GetData(DALBELIXDataSources.City, new[] { CityId });
			}

			UpdateControl();
		}

		public override void UpdateControl()
		{
			base.UpdateControl();

			city = getCity();

			if (city.Id <= 0)
				return;

			// Hidden when the city has no coordinates or its State is not 11.
			if (city.CellCoordinates <= 0 || city.State != 11)
			{
				HideControl();
				return;
			}

			monster = GameStateStatic.monstersDict[city.Slot2];
			
			if(monster.Id < 0)
				return;
			
			awards =
				PremiumItemHelper.getPremiumItemById(monster.PrizePremiumItemId).getAward();

			// Old award cards are removed first, so repeated updates do not stack duplicate cards.
			RemoveCards();
    		
    		// The first card is gold, created with item id -1. GetValueOrDefault gives a default
    		// Resources value when the award has none.
    		card = goAwardGrid.get<MonsterItemCard>().SetItem(-1, awards.Resources.GetValueOrDefault().Gold);
    			
    		card.ShowControl();
    			
    		cards.Add(card);

			// One card per premium item in the award, added after the gold card.
			for (int i = 0; i < awards.PremiumItemsLength; i++)
			{
				var item = awards.PremiumItems(i).GetValueOrDefault();

				card = goAwardGrid.get<MonsterItemCard>().SetItem(item.Id, item.Count);
    			
				card.ShowControl();
    			
				cards.Add(card);
			}
    		
    		goAwardGrid.GetComponent<UIGrid>().Reposition();
			
			spriteMonsterIcon.setControlImage(monster.AvatarImageName);
			lblTitle.setServerString(monster.SecondName);
			lblPopUpDescription.setServerString(monster.Description);

			//set time
			float full = monster.Lifetime;
			// Worked example: with Lifetime 3600, ResourcesTimestamp 1000 and server time 1600,
			// passed is 600 and the countdown shows 3000.
			float passed = (float)GameState.currentServerTime - city.ResourcesTimestamp;

			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().full = full;
			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().passed = passed;
			goTimerLabelRemain.GetComponent<KHAWUICountDown>().time = full - passed;
			goTimerLabelRemain.GetComponent<KHAWUICountDown>().start();
			goProgressBarTimeRemain.GetComponent<KHAWUIProgress>().start();

			//set health
			goProgressBarHealth.GetComponent<KHAWUIProgress>().full = monster.Health;
			// Slot1 is subtracted from Health, so with Health 500 and Slot1 200, the bar's passed
			// value is 300.
			goProgressBarHealth.GetComponent<KHAWUIProgress>().passed = monster.Health - city.Slot1;

			SetControlChanged();
		}

		public override void HideControl()
		{
			base.HideControl();

			// Resets to Defaults so a reopened popup does not show the previous monster's data.
			city = Defaults.City;
			monster = Defaults.Monsters;

			currentPage = 0;
			
			RemoveCards();
		}
		
		private void RemoveCards()
		{
			foreach (var card in cards)
			{
				card.RemoveControl();
			}
			
			cards.Clear();
		}

		protected string getCoordsText(ManagedLabel managedLabel)
		{
			// Subscribes the label to City data so the coordinates refresh when the city changes.
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);

			return city.Id > 0 ? city.GetCoordString() : string.Empty;
		}

		protected string getTitleText(ManagedLabel managedLabel)
		{
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City, 0);

			return city.Id > 0 && monster.Id > 0 ? string.Empty : string.Empty;
		}

		protected bool attackButtonClick(GameObject go)
		{
			// Gets the city's building of type 8. If there is none, the attack is refused with the
			// rally point message.
			Building barrack = GameState.selfCity.getBuildingInCityByType(8);

			if (barrack.Id > 0)
			{
				// Counts armies whose home city is the player's city. For example, Specific 3 plus
				// a bonus of 1 against 4 such armies means 4 <= 4, so the attack is blocked.
				var activeArmy = GameState.armysList.Aggregate(0, (acc, x) => acc + ((x.HomeCityId == GameState.selfCityId) ? 1 : 0));
				var bonus      = (int)Bonus.getBonusAmountByType(38, true);

				//если армия полна и нету бонуса то выдаем окошко с большим количеством войск
				if ((barrack.Specific + bonus) <= activeArmy)
				{
					// When the bonus is not active, an offer for premium item 1310 is shown;
					// otherwise the maximum armies message is shown.
					if (!GameState.activeUserBonuses.ContainsKey(38))
					{
						Controls.get<BuyOrUsePremiumItemControl>(null)
						    .SetPremiumItemAndDescription(
							    PremiumItemHelper.getPremiumItemById(1310), Localization.Get("FOR_SEND_MORE_ARMY_YOU_NEED"), string.Empty, 0).ShowControl();
					}
					else
					{
						Controls.get<AssistantSmallControl>(null).Set(1, Localization.Get("MAX_ARMIES_COUNT"), Localization.Get("OK"), null).ShowControl();
					}

					return false;
				}
			}
			else
			{
				Controls.get<AssistantSmallControl>(null).Set(1,
				                                             Localization.Get("RALLY_POINT_EXCEPTION"),
				                                             Localization.Get("OK"), null).ShowControl();

				return false;
			}

			// The distance check uses the x and y of the monster city's cell coordinates.
			if (!ArmyHelper.canArmyAttackOnDistance(
				new Vector3(DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).x,
				            DALBELIXHelper.getVectorCoordinates(city.CellCoordinates).y)))
			{
				Controls.get<NotificationControl>(null).SetMessage(Localization.Get("DISTANCE_EXCEPTION"), string.Empty)
				    .ShowControl();

				return false;
			}

			// Players without a clan get a dialog that opens alliance creation on tab 1.
			if (GameState.selfUser.ClanId <= 0)
			{
				Controls.get<AssistantSmallControl>(null).Set(2,
				                                             Localization.Get("CONDITION_ALLIANCE"),
				                                             Localization.Get("IN_CLAN"),
				                                             Controls.get<AllianceCreateControl>(null).SetTab(1))
				    .ShowControl();

				return false;
			}

			int maxLevel = DALBELIXHelper.getMaxMonsterLevelForAttack();

			// When the allowed monster level is too low, the dialog offers the science found for
			// bonus type 217 at the monster's level.
			if (maxLevel < monster.Level)
			{
				Science science = ScienceHelper.getScienceByBonusTypeAndAmount(217, monster.Level);

				Controls
				   .get<AssistantSmallControl>(null)
				   .Set(2,
				        $"{Localization.Get("SCIENCE_NEEDED")} : {science.GetName()}", Localization.Get("LEARN"),
				        Controls.get<ScienceControl>(null).SetParentControl(null).SetScience(science.Id)).ShowControl();

				return false;
			}

            //проверка наличия и воскрешения героя
            if (GameState.selfCity.HeroInCity <= 0 || GameState.selfHero.isKilledAndResurrection())
            {
                // No return here, so this path falls through to the final return false.
                Controls.get<NotificationControl>(null).SetMessage(Localization.Get("WAIT_HERO_RETURN"), string.Empty)
                .ShowControl();
            }
            else
            {
                //проверка на количество энергии у героя
                if (GameState.selfHero.getCurrentEnergy() < monster.getEnergyCampaign())
                {
                    Controls.get<AssistantSmallControl>(null).Set(2, Localization.Get("NOT_ENOUGH_ENERGY"),
                                                                Localization.Get("TREASURY"),
                                                                Controls.get<TreasureLightControl>(null).SetCategory(21)).ShowControl();
                    return false;
                }

                JSONObject json  = new JSONObject();
                JSONObject heroesJson = new JSONObject();
                
                // The payload is {"heroes": {"<own city id>": own hero id}}, sent with the army
                // from the player's city to CityId.
                heroesJson.putInt(GameState.selfCityId.ToString(), GameState.selfHeroId);
                json.putObject("heroes", heroesJson);

                dalbelix.communication.action.Action_WRAPPER_ARMY_SEND.create(dalbelix.data.GameState.selfCityId, CityId, 10, json);

                // The popup closes only after the army has actually been sent.
                HideControl();
                return true;
            }

            return false;
		}

		protected string getNeedEnergyText(ManagedLabel managedLabel)
		{
			if (city.Id <= 0 || monster.Id <= 0)
				return string.Empty;

			// Inserts the monster's energy cost into the localized NEED_HERO_ENERGY format.
			return string.Format(Localization.Get("NEED_HERO_ENERGY"), monster.getEnergyCampaign());
		}

		protected string getHealthText(ManagedLabel managedLabel)
		{
			if (city.Id <= 0 || monster.Id <= 0)
				return string.Empty;

			int left    = monster.Health - city.Slot1;
			// Integer division truncates the percentage. For example, Health 500 and Slot1 200
			// leave 300 and show "300/500 (60%)".
			int percent = (left * 100) / monster.Health;
			
			return $"{ (monster.Health - city.Slot1) }/{ monster.Health } ({percent}%)";
		}
	}
}
