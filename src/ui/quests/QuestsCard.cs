/*
 * Builds the list card for one user quest and one of its conditions. SetCard stores the user
 * quest, its static quest and both condition objects, fills in the title, description and title
 * background colour, and picks which of the help and award buttons to show before showing the
 * control. getStepsLabelText reads the same stored fields to build a "done/total" progress string,
 * and the condition's FType decides how progress is measured. The click handlers open the detail
 * control, start help for the condition after hiding the parent and the More control, or send a
 * reward request for the user quest's Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP.JSON;
using dalbelix.data;
using dalbelix.quest;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.communication.action;

namespace dalbelix.ui.quests
{
	public class QuestsCard : Control
    {
        /// <summary>
        /// Лэйбл с описанием
        /// </summary>
        [SerializeField]
        private ManagedLabel lblDescriptionLabel;
		
        /// <summary>
        /// Лэйбл с сообщением о количестве пройденных шагов
        /// </summary>
        [SerializeField]
        private ManagedLabel lblStepsLabel;
		
        /// <summary>
        /// Лейбл с названием квеста
        /// </summary>
        [SerializeField]
        private ManagedLabel lblQuestNameLabel;
		
        /// <summary>
        /// Иконка с изображением квеста
        /// </summary>
        [SerializeField]
        private UISprite spriteQuestIcon;
		
        /// <summary>
        /// Иконка с плашкой для надписи
        /// </summary>
        [SerializeField]
        private UISprite spriteQuestNameBg;
		
        /// <summary>
        /// Кнопка помощи
        /// </summary>
        [SerializeField]
        private GameObject goHelpButton;
		
        /// <summary>
        /// Кнопка получения награды
        /// </summary>
        [SerializeField]
        private GameObject goGetAwardButton;
		
        /// <summary>
        /// Условия задания
        /// </summary>
        private QuestCondition questCondition;
		
        /// <summary>
        /// Задание
        /// </summary>
        private Quest quest;
		
        /// <summary>
        /// Пользовательское задание
        /// </summary>
        private UserQuest userQuest;
		
        /// <summary>
        /// Пользовательские условия задания
        /// </summary>
        private UserQuestCondition userQuestCondition;

		public override ControlType getType ()
		{
			return ControlType.SliderCard;
		}
		
        /// <summary>
        /// Создание карточки задания
        /// </summary>
        /// <param name="userQuest">Пользовательское задание</param>
        /// <param name="questCondition">Условия задания</param>
        /// <param name="userQuestCondition">Пользовательские условия задания</param>
        /// <returns>Карточки задания</returns>
        public QuestsCard SetCard(UserQuest userQuest, QuestCondition questCondition, UserQuestCondition userQuestCondition)
		{
			this.userQuest = userQuest;
			// Unlike QuestLineCard, there is no fallback here: a QuestId that is missing from
			// questsDict throws KeyNotFoundException.
			this.quest = GameStateStatic.questsDict[userQuest.QuestId];
            this.questCondition = questCondition;
            this.userQuestCondition = userQuestCondition;
			// The colour is found in two steps: questTypes maps FType to a quest type, and that
			// type indexes questTitleColors.
			this.spriteQuestNameBg.color = QuestConstants.questTitleColors[QuestConstants.questTypes[questCondition.FType]];
			this.lblQuestNameLabel.setServerString(quest.Name);
			this.lblDescriptionLabel.setServerString(questCondition.Name);
			
			// A finished quest (IsFinished == 1) always shows the award button and never the help
			// button, whatever its FType.
			if (userQuest.IsFinished == 1)
			{
				this.goHelpButton.SetActive(false);
				this.goGetAwardButton.SetActive(true);
			}
			else
			{
				this.goGetAwardButton.SetActive(false);

				// Unfinished quests never show the award button. FTypes 19, 25, 26, 46, 47 and 36
				// hide help, and every other FType, including 21 and 15, shows it.
				switch (questCondition.FType)
				{
					case 19:
					case 25:
					case 26:
					case 46:
					case 47:
					case 36:
						{
							this.goHelpButton.SetActive(false);
						}
						break;
					case 21:
					case 15:
						{
							this.goHelpButton.SetActive(true);
						}
						break;
					default:
						{
							this.goHelpButton.SetActive(true);
						}
						break;
				}
			}
			this.ShowControl();
			return this;
		}

		public override void ShowControl ()
		{
			base.ShowControl();
		}

		public override void UpdateControl ()
		{
			base.UpdateControl();
		}

		public override void HideControl ()
		{
			base.HideControl();
		}
				
		private string getStepsLabelText(ManagedLabel managedLabel)
		{
            // Both parts start empty and every branch sets them, so the result is always
            // "completed/all".
            string sCompleted = string.Empty;
			string sAll = string.Empty;
			// The label is subscribed to UserQuest and UserQuestCondition for every FType. Types
			// 19 and 47 also subscribe it to City and CityProductivity because they read city
			// values.
			DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.UserQuest);
            DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.UserQuestCondition);
			switch (questCondition.FType)
			{
				// These FTypes count as a single step: "1/1" when finished and "0/1" otherwise.
				case 37:
				case 39:
				case 41:
                case 24:
                case 27:
                case 45:
                case 8:
                case 32:
					{
						if (userQuest.IsFinished == 1)
						{
							sCompleted = "1";
						}
						else
						{
							sCompleted = "0";
						}
						sAll = "1";
					}
					break;
				case 19:
					{
						Double tPoints = 0;
						Double tCompleted = 0;
						DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City);
						DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityProductivity);
						// Data1 chooses which resource of the capital city to compare, as the
						// stored amount against the maximum. A Data1 outside 1 to 5 leaves both
						// values at zero. Both values are truncated to long before formatting.
						switch (questCondition.Data1)
						{
							case 3:
								{
									tCompleted = GameState.selfCapitalCity.getStoreEnergy();
									tPoints = GameState.selfCapitalCity.getMaxEnergy();
								}
								break;
							case 5:
								{
									tCompleted = GameState.selfCapitalCity.getStorePlastic();
									tPoints = GameState.selfCapitalCity.getMaxPlastic();
								}
								break;
							case 4:
								{
									tCompleted = GameState.selfCapitalCity.getStoreMetal();
									tPoints = GameState.selfCapitalCity.getMaxMetal();
								}
								break;
							case 2:
								{
									tCompleted = GameState.selfCapitalCity.getStoreFuel();
									tPoints = GameState.selfCapitalCity.getMaxFuel();
								}
								break;
							case 1:
								{
									tCompleted = GameState.selfCapitalCity.getStoreMoney();
									tPoints = GameState.selfCapitalCity.getMaxMoney();
								}
								break;
						}
						sAll = DALBELIXHelper.AsQuantityString((long)tPoints);
						// Once the quest is finished, the completed part copies the total, so it
						// reads as full even if the stock has since dropped.
						if (userQuest.IsFinished == 1)
						{
							sCompleted = sAll;
						}
						else
						{
							sCompleted = DALBELIXHelper.AsQuantityString((long)tCompleted);
						}
					}
					break;
				case 47:
					{
						DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.City);
						DALBELIXHelper.AddSubsciption(managedLabel, DALBELIXDataSources.CityProductivity);
                        
                        Double lastRes = 0;
						Double resultRes = 0;
						Double lastProd = 0;
						Double tResult = 0;
						Int64 lastTime = 0;
                        
                        // Progress is rebuilt from the JSON in Data: the stored result rslt_res
                        // plus production since last_time at the rate last_prod. Missing keys stay
                        // zero. Any decode or cast failure is swallowed, which keeps whatever
                        // values were read before it.
                        if (this.userQuestCondition.Data != null)
						{
							try
							{
                                object json = Json.Decode(userQuestCondition.Data);
								Dictionary<String, System.Object> jsonDictionary = json as Dictionary<String, System.Object>;
								if (jsonDictionary.ContainsKey("last_res"))
								{
                                    // The direct casts need the JSON numbers to be decoded as
                                    // Double; any other type throws and is caught below.
                                    lastRes = (Double)jsonDictionary["last_res"];
								}
								if (jsonDictionary.ContainsKey("last_time"))
								{
                                    lastTime = Convert.ToInt64(jsonDictionary["last_time"]);
								}
								if (jsonDictionary.ContainsKey("rslt_res"))
								{
								    resultRes = (Double)jsonDictionary["rslt_res"];
								}
								if (jsonDictionary.ContainsKey("last_prod"))
								{
                                    lastProd = (Double)jsonDictionary["last_prod"];
								}
							}
                            catch
							{
							}
						}
						
						// Extra output is added only when the rate is positive and the server
						// clock is past last_time. Example: with last_prod 120 and 1800 time units
						// elapsed, 120 * 1800 / 3600 = 60 is added to rslt_res.
						if (lastProd > 0 && GameState.currentServerTime > lastTime)
						{
							tResult = lastProd * (GameState.currentServerTime - lastTime) / 3600d;
						}
						
						// The target comes from Data1, not from the JSON.
						sAll = DALBELIXHelper.AsQuantityString(questCondition.Data1);
						if (userQuest.IsFinished == 1)
						{
							sCompleted = sAll;
						}
						else
						{
							sCompleted = DALBELIXHelper.AsQuantityString((long)(resultRes + tResult));
						}
					}
					break;
				default:
					{
						// Other FTypes compare the condition's Points with the target Data1.
						sAll = DALBELIXHelper.AsQuantityString(questCondition.Data1);
						if (userQuest.IsFinished == 1)
						{
							sCompleted = sAll;
						}
						else
						{
							sCompleted = DALBELIXHelper.AsQuantityString(userQuestCondition.Points);
						}
					}
					break;
			}
			return String.Format("{0}/{1}", sCompleted, sAll);
		}

		protected bool mainBackgroundClick(GameObject go)
		{
			Controls.get<QuestsDetailControl>().SetQuest(this.userQuest).ShowControl();
			return true;
		}

		protected bool helpButtonClick(GameObject go)
		{
			// The parent list and the More control are hidden before help starts.
			this._parent.HideControl();
            Controls.get<dalbelix.ui.more.MoreControl>().HideControl();
			QuestHelper.helpUserWithQuestCondition(this.userQuestCondition, 1, 1);
			return true;
		}

		protected bool getAwardButtonClick(GameObject go)
		{
			// Uses the user quest's own Id, not its QuestId.
			Action_WRAPPER_QUEST_GET_REWARD.create(userQuest.Id);			
			return true;
		}
		
		protected bool openQuestDetailButtonClick(GameObject go)
		{
			Controls.get<QuestsDetailControl>().SetQuest(this.userQuest).ShowControl();
			return true;
		}
    }
}
