/*
 * Shows the player's quest list as a scrolling table of cards. ShowControl subscribes
 * UpdateControl to the UserQuest and UserQuestCondition sources, and every update throws away all
 * cards and rebuilds them through FillControl. FillControl sorts the actual user quests into
 * completed ones and per-category lists. For each non-empty group it then adds a header card
 * followed by quest cards, completed first and the rest in the order of categories. The cards list
 * holds every created card so that RemoveCards can remove them on the next update or on hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.components;
using dalbelix.quest;
using dalbelix.data.model;
using dalbelix.data;
using synelix.subscription;
using dalbelix.controllers;

namespace dalbelix.ui.quests
{
	public class QuestsControl : Control
	{
		
		public const int CATEGORY_BUILD = 1;
		public const int CATEGORY_SCIENCES = 2;
		public const int CATEGORY_HIRE_UNITS = 3;
		public const int CATEGORY_OTHER = 4;
		public const int CATEGORY_COMPLETED = 5;
		
		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goTable;
		
		private List<Control> cards = new List<Control>();
		
		/// <summary>
		/// Fixes the display order of the groups; a category number that is not in this list is
		/// never shown.
		/// </summary>
		private List<int> categories = new List<int>()
		{
			CATEGORY_COMPLETED, CATEGORY_BUILD, CATEGORY_SCIENCES, CATEGORY_HIRE_UNITS, CATEGORY_OTHER
		};

		public override ControlType getType ()
		{
			return ControlType.Interface;
		}

		public override void ShowControl ()
		{
			this._userId = GameState.selfUserId;
			// Both sources are registered with "UpdateControl" as the handler name before the
			// first fill.
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserQuest, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserQuestCondition, 0, "UpdateControl");
			base.ShowControl();
			this.UpdateControl();
			
			// The scroll view panel takes this control's panel depth before it is handed to
			// ControlManager.
			this.goScrollView.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(this.goScrollView.GetComponent<UIPanel>(), false);
		}

		public override void UpdateControl ()
		{
			this.RemoveCards();
			this.FillControl();
		}

		public override void HideControl ()
		{
			base.HideControl();
            this.RemoveCards();
		}
		
		private void RemoveCards()
		{
			foreach (Control card in this.cards)
			{
				card.RemoveControl();
			}
			this.cards.Clear();
		}
		
		private void FillControl()
		{
			List<UserQuest> completedQuests = new List<UserQuest>();
			Dictionary<int,List<UserQuest>> categoryQuests = new Dictionary<int,List<UserQuest>>();
			foreach (UserQuest uq in QuestHelper.GetActualUserQuests())
			{
				// Each user quest uses the first condition whose UserQuestId matches it.
				Int32 tUserQuestConditionsListIndex = GameState.userQuestConditionsList.FindIndex(x => x.UserQuestId == uq.Id);
    			UserQuestCondition uqc = GameState.userQuestConditionsList[tUserQuestConditionsListIndex];
                QuestCondition qc = GameStateStatic.questConditionsDict[uqc.QuestConditionId];
				
				// In map mode, conditions whose needShowOnMap is false are dropped from every
				// group, completed ones included.
				if (GameController.CurrentMode == GameMode.Map
                		&& !qc.needShowOnMap())
				{
					continue;
				}
                if (uq.isQuestFinished())
				{
					completedQuests.Add(uq);
				}
				else
				{
                	// Unfinished quests are grouped under questTypes[FType], the same category
                	// number that QuestsCardCategory turns into a title.
                	if (!categoryQuests.ContainsKey(QuestConstants.questTypes[qc.FType]))
					{
                    	categoryQuests.Add(QuestConstants.questTypes[qc.FType], new List<UserQuest>());
					}
                	categoryQuests[QuestConstants.questTypes[qc.FType]].Add(uq);
				}
			}
			
			// The completed header is added only when there is at least one completed quest;
			// category headers likewise appear only for categories that have quests.
			if (completedQuests.Count > 0)
			{
				this.cards.Add(Controls.get<QuestsCardCategory>(this.goTable).SetCard(CATEGORY_COMPLETED));
			}
			foreach (UserQuest uq in completedQuests)
			{
				Int32 tUserQuestConditionsListIndex = GameState.userQuestConditionsList.FindIndex(x => x.UserQuestId == uq.Id);
    			UserQuestCondition uqc = GameState.userQuestConditionsList[tUserQuestConditionsListIndex];
                QuestCondition qc = GameStateStatic.questConditionsDict[uqc.QuestConditionId];
				
				this.cards.Add(Controls.get<QuestsCard>(this.goTable).SetCard(uq, qc, uqc));
			}
			
			foreach (int cat in this.categories)
			{
				if (categoryQuests.ContainsKey(cat))
				{
					this.cards.Add(Controls.get<QuestsCardCategory>(this.goTable).SetCard(cat));
					foreach (UserQuest quest in categoryQuests[cat])
					{
						Int32 tUserQuestConditionsListIndex = GameState.userQuestConditionsList.FindIndex(x => x.UserQuestId == quest.Id);
    					UserQuestCondition uqc = GameState.userQuestConditionsList[tUserQuestConditionsListIndex];
    					QuestCondition qc = GameStateStatic.questConditionsDict[uqc.QuestConditionId];
						
						this.cards.Add(Controls.get<QuestsCard>(this.goTable).SetCard(quest, qc, uqc));
					}
				}
			}
			// Once all cards exist, the table is laid out again and the scroll view is returned to
			// its start.
			this.goTable.GetComponent<UITable>().Reposition();
			this.goScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
    }
}
