/*
 * Holds one deferred condition firing together with its captured event and a flag choosing the
 * main or sub path.
 */
namespace dalbelix.quest
{
	public class QCConditionQueueElement
	{
		private QCConditionBlock condition;
		private QuestEvent qe;
        private bool subdoBlock;

		public QCConditionQueueElement(QCConditionBlock condition, QuestEvent qe = null, bool subdoBlock = false)
		{
			this.condition = condition;
			this.qe = qe;
            this.subdoBlock = subdoBlock;
		}

		/// <summary>
		/// Runs the firing only when no quest is current or the condition's own quest is current,
		/// and returns whether it ran.
		/// </summary>
		public bool executeElement()
		{
			if (QuestEventHandler.currentQuest == null || QuestEventHandler.currentQuest == condition.questBlock)
			{
                condition.setAccomplishmentFromQueue(qe, subdoBlock);
                return true;
            }

            return false;
		}
	}

}
