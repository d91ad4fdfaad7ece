/*
 * Shows one quest as a small card in the quest line. SetQuest resolves the static quest for a user
 * quest and then calls UpdateControl, which sets the icon and toggles the completed, new and light
 * markers. Clicking the icon frame opens the quest detail control for the same user quest.
 */
using UnityEngine;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.quests;

namespace dalbelix.ui.quest_line
{
	class QuestLineCard : Control
	{
		[SerializeField]
		UISprite spriteQuestIcon;
		[SerializeField]
		GameObject goWarningNewQuest;
		[SerializeField]
		GameObject goWarningQuestCompleted;
		[SerializeField]
		GameObject goLight;
		
		private Quest _quest;
		private UserQuest _userQuest;

		public override ControlType getType ()
		{
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Загружаем данные для конкретного квеста
		/// </summary>
		/// <param name="quest">Квест</param>
		public QuestLineCard SetQuest(UserQuest quest)
		{
			this._userQuest = quest;			
			// An id that is missing from questsDict falls back to Defaults.Quest, so UpdateControl
			// always has a quest to read the icon from.
			this._quest = GameStateStatic.questsDict.ContainsKey(this._userQuest.QuestId) ? GameStateStatic.questsDict[this._userQuest.QuestId] : Defaults.Quest;

			this.UpdateControl();

			return this;
		}
		
		public override void ShowControl ()
		{
			base.ShowControl();			
		}

		/// <summary>
		/// Обновление инфо
		/// </summary>
		public override void UpdateControl ()
		{
            // A null Img1 is passed on as an empty string.
            KHAWUIHelper.setControlImage(this.spriteQuestIcon, (this._quest.Img1 != null ? this._quest.Img1 : string.Empty));
			// Quest id 1261 never shows the completed, new or light markers. The new marker and
			// the light share one condition, so they always switch together.
			this.goWarningQuestCompleted.SetActive(((UserQuestExt.isQuestFinished(this._userQuest) && this._userQuest.QuestId != 1261) ? true : false));
			this.goWarningNewQuest.SetActive(((!(UserQuestExt.isQuestWasShown(this._userQuest)) && this._userQuest.QuestId != 1261) ? true : false));
			this.goLight.SetActive(((!(UserQuestExt.isQuestWasShown(this._userQuest)) && this._userQuest.QuestId != 1261) ? true : false));

			base.UpdateControl();
		}

		protected bool iconFrameClick(GameObject go)
		{
			Controls.get<QuestsDetailControl>().SetQuest(this._userQuest).ShowControl();
			return false;
		}
	}
}
