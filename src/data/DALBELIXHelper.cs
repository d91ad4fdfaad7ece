/*
 * Static helpers for game UI and data: they subscribe components to table/record updates, format
 * numbers, percentages, short quantities and Roman numerals, convert packed map cell integers to
 * coordinates, distances and walk times, and turn tagged name strings into localized or
 * transliterated text. Many of them read the global GameState and GameStateStatic collections
 * directly, so those must be loaded before the helpers are called. getMaxHeroLevel keeps its
 * result in the static heroMaxLevel field. Map cells store both axes in one int as y *
 * MAP_CELL_MULTIPLICATOR + x, and every coordinate helper here decodes that same layout.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using synelix.subscription;
using com.synelix.json;

using dalbelix.data.model;
using dalbelix.components;
using Assets.dalbelix.data.model;

namespace dalbelix.data { 
	public static class DALBELIXHelper {
		
		/// <summary>
		/// Packing factor for cell addresses, so x must stay below 10000 to decode correctly; for
		/// example x=25, y=7 packs to 70025.
		/// </summary>
		public const int MAP_CELL_MULTIPLICATOR = 10000;

		/// <summary>
		/// Subscribes the component to updates for the (table, id) pair on its own publisher, using
		/// dataKeySubscribe as the signal. A None table, a negative id, a non-Component receiver or
		/// a null publisher all return the default Subscription. An id of 0 is accepted.
		/// </summary>
		public static synelix.subscription.Subscription AddSubsciption(this SubscribeAble<Component> subscribeAble, DALBELIXDataSources table, int id = 0, string dataKeySubscribe = DALBELIXPublisher.UpdateControl) {
			if (table == DALBELIXDataSources.None || id < 0 || !(subscribeAble is Component)) {
				return default(synelix.subscription.Subscription);
			}
			Publisher<Component> publisher;

			if ((publisher = subscribeAble.getPublisher()) == null) {
				return default(synelix.subscription.Subscription);
			} else {
				return publisher.Subscribe(new synelix.subscription.Subscription((int)table, id), (Component)subscribeAble, dataKeySubscribe);
			}
		}
		/// <summary>
		/// Source values outside DALBELIXDataSources map to None instead of an undefined enum value.
		/// </summary>
		public static DALBELIXDataSources Table(this synelix.subscription.Subscription subscription) {
			return (Enum.IsDefined(typeof(DALBELIXDataSources), subscription.source) ? (DALBELIXDataSources) subscription.source : DALBELIXDataSources.None);
		}
		
		/// <summary>
		/// Works like the overload above, but takes the publisher from the label's ctrl and always
		/// uses OnControlChanged as the signal, with the label itself cast to Component as the
		/// receiver.
		/// </summary>
		public static synelix.subscription.Subscription AddSubsciption(this ManagedLabel mLabel, DALBELIXDataSources table, int id = 0) {

			if (table == DALBELIXDataSources.None || id < 0 || mLabel.ctrl == default(Control)) {
				return default(synelix.subscription.Subscription);
			}

			var publisher = mLabel.ctrl.getPublisher();

			if (publisher == null) {
				return default(synelix.subscription.Subscription);
			} else {
				return publisher.Subscribe(new synelix.subscription.Subscription ((int)table, id), (Component)mLabel, DALBELIXPublisher.OnControlChanged);
			}
        }

        /// <summary>
        /// Returns the largest Id among the hero statics. After the first computation it returns
        /// the cached heroMaxLevel and ignores the argument. An empty dictionary throws from
        /// Last().
        /// </summary>
        public static int getMaxHeroLevel(this Dictionary<int, HeroStatic> heroStaticsDict)
        {
            if(heroMaxLevel > 0)
            {
                return heroMaxLevel;
            }
            // Sorting by Id and taking the last element gives the maximum; for example, Ids {3, 1,
            // 5} give 5.
            heroMaxLevel = heroStaticsDict.Values.OrderBy(x => x.Id).ToList().Last().Id;
            return heroMaxLevel;
        }

		/// <summary>
		/// Finds the first university among the buildings of the player's capital city and reads
		/// Level from the buildingsDict entry for its BuildingId. If there is none, it returns 0.
		/// </summary>
		public static int getUniversityLevel() {
			int university_level = 0;
			if (GameState.cityBuildingsList.Any(x => GameStateStatic.buildingsDict[x.BuildingId].FType == CommonConstants.BuildingType.UNIVERSITY && x.CityId == GameState.selfCapitalCityId)) {
				int id = GameState.cityBuildingsList.First(x =>	GameStateStatic.buildingsDict[x.BuildingId].FType == CommonConstants.BuildingType.UNIVERSITY && x.CityId == GameState.selfCapitalCityId).BuildingId;
				university_level = GameStateStatic.buildingsDict[id].Level;
			}
			return university_level;
		}

		/// <summary>
		/// Chooses a digit-grouping pattern by the length of the decimal string, and a minus sign
		/// counts toward that length. For example, 1234567 has 7 characters, so it uses "### ###
		/// ###" and gives "1 234 567". Values with 3 or fewer characters are returned unchanged.
		/// </summary>
		public static string getFormattedNumber(this long num) {
			if (num.ToString().Length > 9) {
				return string.Format("{0:### ### ### ###}", num);
			} else if (num.ToString().Length > 6) {
				return string.Format("{0:### ### ###}", num);
			} else if (num.ToString().Length > 3) {
				return string.Format("{0:### ###}", num);
			}
			return num.ToString();
		}

		/// <summary>
		/// Turns a fraction into a percent with up to two decimals. For example, 0.1234 × 10000
		/// rounds to 1234, and 1234 / 100 gives 12.34, so the result is "12.34%". The decimal
		/// separator follows the current culture.
		/// </summary>
		public static string PercentsAsString(this float digit) {
			double rounded = Math.Round(digit * 10000)/100;
			return rounded.ToString() + "%";
		}

		/// <summary>
		/// Decodes a packed cell into (x, y) in the same way as intToCoords, so 70025 becomes (25,
		/// 7).
		/// </summary>
		public static Vector2 getVectorCoordinates(this int cellCoordinates) {
			return new Vector2(cellCoordinates % MAP_CELL_MULTIPLICATOR, cellCoordinates / MAP_CELL_MULTIPLICATOR);
		}

        /// <summary>
        /// Each threshold is strictly greater-than, so exactly 1000 stays "1000". Values are
        /// floored to one decimal: 1,560,000 / 100000 = 15.6, which floors to 15, and 15 / 10 gives
        /// "1.5M". Math.Abs throws OverflowException for long.MinValue.
        /// </summary>
        public static string AsQuantityString(this long count)
        {
            string sign = string.Empty;
            if (count < 0) { count = Math.Abs(count); sign = "-"; }
            if (count > 1000000000) { return sign + Math.Floor((float)count / 100000000) / 10 + "B"; }
            if (count > 1000000) { return sign + Math.Floor((float)count / 100000) / 10 + "M"; }
            if (count > 1000) { return sign + Math.Floor((float)count / 100) / 10 + "K"; }
            return sign + count.ToString();
        }

        /// <summary>
        /// Int overload with the same thresholds and flooring; Math.Abs throws OverflowException
        /// for int.MinValue.
        /// </summary>
        public static string AsQuantityString(this int count)
        {
            string sign = string.Empty;
            if (count < 0) { count = Math.Abs(count); sign = "-"; }
            if (count > 1000000000) { return sign + Math.Floor((float)count / 100000000) / 10 + "B"; }
            if (count > 1000000) { return sign + Math.Floor((float)count / 100000) / 10 + "M"; }
            if (count > 1000) { return sign + Math.Floor((float)count / 100) / 10 + "K"; }
            return sign + count.ToString();
        }

        /// <summary>
        /// Builds the numeral recursively, taking off the largest value that fits at each step:
        /// 1994 becomes M + CM + XC + IV = "MCMXCIV". Zero, negative numbers and numbers above 3999
        /// return an empty string.
        /// </summary>
        public static string ConvertToRomeNumbers(this int number)
        {
            if (number < 0 || number > 3999)
                return string.Empty;

            if (number < 1)
            {
                return string.Empty;
            }
            if (number >= 1000)
            {
                return "M" + ConvertToRomeNumbers(number - 1000);
            }
            if (number >= 900)
            {
                return "CM" + ConvertToRomeNumbers(number - 900);
            }
            if (number >= 500)
            {
                return "D" + ConvertToRomeNumbers(number - 500);
            }
            if (number >= 400)
            {
                return "CD" + ConvertToRomeNumbers(number - 400);
            }
            if (number >= 100)
            {
                return "C" + ConvertToRomeNumbers(number - 100);
            }
            if (number >= 90)
            {
                return "XC" + ConvertToRomeNumbers(number - 90);
            }
            if (number >= 50)
            {
                return "L" + ConvertToRomeNumbers(number - 50);
            }
            if (number >= 40)
            {
                return "XL" + ConvertToRomeNumbers(number - 40);
            }
            if (number >= 10)
            {
                return "X" + ConvertToRomeNumbers(number - 10);
            }
            if (number >= 9)
            {
                return "IX" + ConvertToRomeNumbers(number - 9);
            }
            if (number >= 5)
            {
                return "V" + ConvertToRomeNumbers(number - 5);
            }
            if (number >= 4)
            {
                return "IV" + ConvertToRomeNumbers(number - 4);
            }
            if (number >= 1)
            {
                return "I" + ConvertToRomeNumbers(number - 1);
            }
            return string.Empty;
        }

		/// <summary>
		/// Maps a troop count to a localized size bracket: below 1000, below 9000, below 20000,
		/// below 60000, and everything else.
		/// </summary>
		public static string getRoughlyCount(int cnt) {

			if (cnt < 1000) {
				return Localization.Get("TROOP_COUNT_PACK");
			} else if (cnt < 9000) {
				return Localization.Get("TROOP_COUNT_LOTS");
			} else if (cnt < 20000) {
				return Localization.Get("TROOP_COUNT_HORDE");
			} else if (cnt < 60000) {
				return Localization.Get("TROOP_COUNT_SWARM");
			} else {
				return Localization.Get("TROOP_COUNT_LEGION");
			}

		}

		/// <summary>
		/// Resolves "prefix:number" references to localized names from the static dictionaries. An
		/// input that matches no resolving branch is transliterated, or returned as it is for
		/// Russian. Null input returns null.
		/// </summary>
		public static string translitString(string inputString, int state = 0) {
            if (inputString == null) {
				return null;
			}
            try {
                // If the resource id is not in resourcePointsDict, execution falls through to the
                // later prefix checks and finally to transliteration of the raw text.
                if (inputString.StartsWith("id:"))
                {
                    int res_id = Int32.Parse(inputString.Split(':')[1]);   
                    if (GameStateStatic.resourcePointsDict.ContainsKey(res_id)) {
                        ResourcePoints res_info = GameStateStatic.resourcePointsDict[res_id];

                        int module_id = res_info.Name.GetValueOrDefault().Id;
                        return LocalizationExt.Get(module_id.ToString());
                    }
				}

                // monstersDict is indexed without a key check, so an unknown id throws and is
                // caught below.
                if (inputString.StartsWith("golem:")) {
                    int golem_id = Int32.Parse(inputString.Split(':')[1]);
                    return string.Format(Localization.Get("MONSTER_GOLEM"), GameStateStatic.monstersDict[golem_id].Level);
                }

				if (inputString.StartsWith("monster:"))
				{
					// When state is 12, the number after the colon is used as a position for
					// REBEL_RUINS instead of being looked up as a monster id.
					if (state > 0 && state == 12) {
						int position = Int32.Parse(inputString.Split(':')[1]);
						return  string.Format(string.Format(Localization.Get("REBEL_RUINS"), position));
					}
					int monster_id = Int32.Parse(inputString.Split(':')[1]);
					Monsters monster_info = GameStateStatic.monstersDict[monster_id];
					
					// A monster record whose Id is 0 or less gives an empty name.
					return  (monster_info.Id > 0) ? monster_info.GetName() : string.Empty;
				}

                // The leader lookup is not key-checked, so a missing leader throws and is caught.
                // An unknown city, or a null active name, falls through to transliteration.
                if (inputString.StartsWith("dlac:"))
                {
                    int dl_city_id = Int32.Parse(inputString.Split(':')[1]);   
                    if (GameStateStatic.darkLegionCityNamesDict.ContainsKey(dl_city_id)) {
                        if (GameStateStatic.darkLegionCityNamesDict[dl_city_id].DarkLegionActiveCityName != null) {
                            string alias_name = LocalizationExt.Get(GameStateStatic.darkLegionLeadersDict[GameStateStatic.darkLegionCityNamesDict[dl_city_id].DarkLegionLeaderId].DarkLegionLeaderName.Value.Id.ToString());
                            return string.Format(LocalizationExt.Get(GameStateStatic.darkLegionCityNamesDict[dl_city_id].DarkLegionActiveCityName.GetValueOrDefault().Id.ToString()), alias_name);
                        }
                    }
                }
                // Broken-city variant; unlike dlac, it checks that the leader exists before
                // formatting.
                if (inputString.StartsWith("dlbc:"))
                {
                    int dl_city_id = Int32.Parse(inputString.Split(':')[1]);   
                    if (GameStateStatic.darkLegionCityNamesDict.ContainsKey(dl_city_id)) {
                        if (GameStateStatic.darkLegionCityNamesDict[dl_city_id].DarkLegionBrokenCityName != null) {
                            DarkLegionCityNames dl_city = GameStateStatic.darkLegionCityNamesDict[dl_city_id];
                            if(GameStateStatic.darkLegionLeadersDict.ContainsKey(dl_city.DarkLegionLeaderId)){
                                DarkLegionLeaders dl_leader = GameStateStatic.darkLegionLeadersDict[dl_city.DarkLegionLeaderId];
                                return string.Format(LocalizationExt.Get(dl_city.DarkLegionBrokenCityName.Value.Id.ToString()), LocalizationExt.Get(dl_leader.DarkLegionLeaderName.Value.Id.ToString()));
                            }
                        }
                    }
                }

                if (inputString.StartsWith("dlun:"))
                {
                    int dl_user_id = Int32.Parse(inputString.Split(':')[1]);   
                    if (GameStateStatic.darkLegionLeadersDict.ContainsKey(dl_user_id)) {
                            return LocalizationExt.Get(GameStateStatic.darkLegionLeadersDict[dl_user_id].DarkLegionLeaderName.GetValueOrDefault().Id.ToString());
                    }
                }

				if (inputString.StartsWith("npc-un:")) {
					int dl_user_id = Int32.Parse(inputString.Split(':')[1]);
					if (GameStateStatic.npcUserNamesDict.ContainsKey(dl_user_id)) {
						return LocalizationExt.Get(GameStateStatic.npcUserNamesDict[dl_user_id].UserName.GetValueOrDefault().Id.ToString());
					}
				}
				if (inputString.StartsWith("npc-cn:")) {
					int dl_city_id = Int32.Parse(inputString.Split(':')[1]);
					if (GameStateStatic.npcCityNamesDict.ContainsKey(dl_city_id)) {
						return LocalizationExt.Get(GameStateStatic.npcCityNamesDict[dl_city_id].CityName.GetValueOrDefault().Id.ToString());
					}
				}

                // These two markers begin with a colon and are only reached after the numbered
                // prefixes have been tested.
                if (inputString.StartsWith(":camp")) {
                    return Localization.Get("CAMP");
                }

				if (inputString.StartsWith(":throne")) {
					return Localization.Get("THRONE");
				}
            } catch (Exception e) {
				// Parse failures, missing dictionary keys and other exceptions are logged, and the
				// input then goes on to transliteration.
				Debug.LogError("Parse Int32 " + e);
			}


			// For Russian the text is returned unchanged. Otherwise each character found in
			// CyrilicTranslit.Chars is replaced with its mapped value, and all other characters
			// are copied as they are.
			if (Localization.language == CommonConstants.LOCALIZATION_LANGUAGE_RUSSIAN) {
				return inputString;
			}
			string transformed = string.Empty;
			foreach (char symbol in inputString) {
				if (CommonConstants.CyrilicTranslit.Chars.ContainsKey(symbol)) {
					transformed += CommonConstants.CyrilicTranslit.Chars[symbol];
				} else {
					transformed += symbol;
				}
			}
			return transformed;
		}
		/// <summary>
		/// Parses the number after the colon before checking the prefix, so a name without a colon
		/// throws IndexOutOfRangeException and a non-numeric part throws FormatException. Names
		/// that are not "monster:" return Defaults.Monsters.
		/// </summary>
		public static model.Monsters getMonsterByName(string name) {
			model.Monsters monster;

			monster = Defaults.Monsters;
			int id = Int32.Parse(name.Split(':')[1]);

			if (name.StartsWith("monster:")) {
				monster = GameStateStatic.monstersDict[id];
			}

			return monster;
		}

		/// <summary>
		/// Returns the largest TimeAtMarch among the armies that belong to this clan attack, or 0
		/// if it has none.
		/// </summary>
		public static int getMaxAllianceArmyTime(ClanAttack clanAttack) {

			int maxArrivalTime = 0;

			if (GameState.clanAttackArmysList.Exists(x => x.ClanAttackId == clanAttack.Id)) {
				List<ClanAttackArmy> armies = GameState.clanAttackArmysList.Where(x => x.ClanAttackId == clanAttack.Id).ToList();
				foreach (ClanAttackArmy army in armies) {
					if (army.TimeAtMarch > maxArrivalTime) {
						maxArrivalTime = army.TimeAtMarch;
					}
				}
			}
			return maxArrivalTime;
		}

		/// <summary>
		/// Calls RemoveControl on each entry before emptying the list.
		/// </summary>
		public static void RemoveControls<T>(this List<T> list) where T : Control{
			foreach (Control ctrl in list) {
				ctrl.RemoveControl();
			}
			list.Clear();
		}

		public static Vector2 intToCoords(int cellAddress) {
			return new Vector2(cellAddress % MAP_CELL_MULTIPLICATOR, cellAddress / MAP_CELL_MULTIPLICATOR);
		}
		/// <summary>
		/// Inverse of intToCoords; the cast truncates any fractional part toward zero.
		/// </summary>
		public static int coordsToInt(Vector2 v) {
			return (int)(v.x + v.y * MAP_CELL_MULTIPLICATOR);
		}

		/// <summary>
		/// Distance on a map that wraps at both edges: each axis takes the smallest of the direct
		/// gap and the two wrapped gaps. For example, with mapWidth 100, x = 2 and x = 98 give
		/// min(96, 196, 4) = 4.
		/// </summary>
		public static float distanceBetweenCoords(int c1, int c2) {
			Vector2 a = intToCoords(c1);
			Vector2 b = intToCoords(c2);

			var dx = Math.Min(Math.Min(Math.Abs(b.x - a.x), Math.Abs(b.x + GameState.mapWidth - a.x)), Math.Abs(b.x - GameState.mapWidth - a.x));
			var dy = Math.Min(Math.Min(Math.Abs(b.y - a.y), Math.Abs(b.y + GameState.mapHeight - a.y)), Math.Abs(b.y - GameState.mapHeight - a.y));

			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
		/// <summary>
		/// speed / 3600 is units per second, so the result is seconds rounded up; for example,
		/// distance 5 at speed 3600 gives 5.
		/// </summary>
		public static int walkTimeBetweenCoords(int c1, int c2, double speed) {
			float distance = distanceBetweenCoords(c1, c2);
			return (int) Math.Ceiling(distance/(speed/3600));
		}

		/// <summary>
		/// Builds {"require":{"silver":cost},"offer":{resource:offerCount}}; any currency other
		/// than food, stone, iron or wood returns null.
		/// </summary>
		public static JSONObject makeLot(int offerItem, int offerCount, int cost) {
			string res = string.Empty;
			switch (offerItem) {
			case CommonConstants.CURRENCY_FOOD_CURRENCY:
				res = "food";
				break;
			case CommonConstants.CURRENCY_STONE_CURRENCY:
				res = "stone";
				break;
			case CommonConstants.CURRENCY_IRON_CURRENCY:
				res = "iron";
				break;
			case CommonConstants.CURRENCY_WOOD_CURRENCY:
				res = "wood";
				break;
			default:
				return null;
			}

			JSONObject raw = new JSONObject ();
			JSONObject offer = new JSONObject ();
			JSONObject require = new JSONObject ();

			offer.putInt (res, offerCount);
			require.putInt ("silver", cost);

			raw.putObject ("require", require);
			raw.putObject ("offer", offer);

			return raw;

		}

        /// <summary>
        /// Takes the highest Amount among bonuses of type 217 whose science is researched in
        /// selfCityId, truncated to int, or 0 if there are none.
        /// </summary>
        public static int getMaxMonsterLevelForAttack()
        {

            int max_monster_level = 0;

            List<ScienceBonus> scienceBonus = GameStateStatic.scienceBonusDict.Values.Where(x => x.BonusType == 217).Select(x => x).ToList();

            foreach (CityScience cityScience in GameState.citySciencesList)
            {
                if(cityScience.CityId != GameState.selfCityId) { continue; }

                foreach (ScienceBonus bonus in scienceBonus)
                {
                    if(bonus.ScienceId == cityScience.ScienceId && bonus.Amount > max_monster_level)
                    {
                        max_monster_level = (int) bonus.Amount;
                    }

                }

            }

            return max_monster_level;
        }

        /// <summary>
        /// -1 means the value has not been computed yet; because the check is &gt; 0, a stored
        /// value of 0 or less is recomputed on every call.
        /// </summary>
        private static int heroMaxLevel = -1;


    }
}
