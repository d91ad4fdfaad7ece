/*
 * Renders a section header in the quest list. SetCard stores a category number and shows the
 * control. ShowControl switches between the header object for ordinary categories and the one for
 * the completed category, and getQuestTypeText turns the category into a localized title.
 */
using System;
using UnityEngine;
using dalbelix.data;
using dalbelix.quest;
using dalbelix.components;
using dalbelix.data.model;

namespace dalbelix.ui.quests
{
	public class QuestsCardCategory : Control
    {
        /// <summary>
        /// Объект для задания не из категории выполненных
        /// </summary>
        [SerializeField]
        private GameObject goQuestCategory;
		
        /// <summary>
        /// Объект для задания из категории выполненных
        /// </summary>
        [SerializeField]
        private GameObject goQuestCompleted;

		public override ControlType getType ()
		{
			return ControlType.SliderCard;
		}
		
        private int category;

		public QuestsCardCategory SetCard(int category)
		{
			this.category = category;
			
			this.ShowControl();
			return this;
		}

		public override void ShowControl ()
		{
			// Exactly one of the two objects is active, and the completed object is active only
			// for category 5.
			goQuestCategory.SetActive(category != 5);
			goQuestCompleted.SetActive(category == 5);
			base.ShowControl();
		}

		public override void UpdateControl ()
		{
			base.HideControl();
		}

		public override void HideControl ()
		{
			base.HideControl();
		}
		
		protected string getQuestTypeText(ManagedLabel managedLabel)
		{
			switch (category)
			{
				case QuestsControl.CATEGORY_BUILD:
				{
					return Localization.Get("CONSTRUCTION2");
				}
				case QuestsControl.CATEGORY_SCIENCES:
				{
					return Localization.Get("RESEARCH");
				}
				case QuestsControl.CATEGORY_HIRE_UNITS:
				{
					return Localization.Get("RECRUITMENT_OF_TROOPS");
				}
				case QuestsControl.CATEGORY_OTHER:
				{
					return Localization.Get("OTHER");
				}
				case QuestsControl.CATEGORY_COMPLETED:
				{
					return Localization.Get("HAD_PERFORMED");
				}
				// Any category other than the five constants gives an empty title.
				default:
				{
					return String.Empty;
				}
			}
		}
    }
}
