/*
 * Runs one quest condition: a main need with its do functions and a secondary sub-need with its
 * sub-do functions, both checked against QuestEventHandler's shared state. finishCreating must be
 * called once the name and needs are set, because it derives the block's hash from the quest and
 * block names and records that hash in the handler's event and condition index dictionaries and in
 * questConditionBlocks. checkAccomplishment tests the need first and the sub-need only if the need
 * is not met. When another quest is current, the firing is queued as a QCConditionQueueElement and
 * the block is gated until the queue replays it. The main path may wait for a timeout coroutine,
 * then runs the do functions, unlinks the block, counts its clause, advances the quest state and,
 * with the end flag set, finishes the quest.
 */
using System;
using System.Collections.Generic;
using dalbelix.controllers;
using UnityEngine;

namespace dalbelix.quest
{
	public class QCConditionBlock
	{
		private string nameBlock;
		private QCNeed needBlock;
		private QCNeed subNeedBlock;
		private List<QCFunction> doBlock;
		private List<QCFunction> subDoBlock;
		private bool endFlagBlock;
		/// <summary>
		/// Delay handed to the QuestHelper coroutine before the do path runs; zero runs it at once,
		/// and setTimeOut ignores negative values.
		/// </summary>
		private double timeoutBlock;
		public QCQuestBlock questBlock;
        /// <summary>
        /// 1-based index into the quest's clausesFinished array, and 0 means no clause is counted;
        /// for example, 2 increments clausesFinished[1].
        /// </summary>
        private int addClauseNum;
		/// <summary>
		/// Set when the do path runs, or directly by setAccomplishmentFlag and
		/// setAccomplishmentWithouthActions.
		/// </summary>
		private bool accomplishment = false;
        /// <summary>
        /// While true, checkAccomplishment returns without testing anything. It is set when a
        /// firing is queued or a timeout is pending.
        /// </summary>
        private bool delayedAccomplishment = false;
        /// <summary>
        /// Key from QuestEventHandler.getQuestConditionHash(quest name, block name), assigned in
        /// finishCreating; it is the value stored in the handler's index lists and passed to
        /// handleCondition.
        /// </summary>
        private int qchash;

		/// <summary>
		/// Starts with an empty name, no needs and empty function lists; the hash stays unset until
		/// finishCreating.
		/// </summary>
		public QCConditionBlock(QCQuestBlock questBlock)
		{
			this.nameBlock = "";
			needBlock = null;
			subNeedBlock = null;
			doBlock = new List<QCFunction>();
			subDoBlock = new List<QCFunction>();
			endFlagBlock = false;
			timeoutBlock = 0;

            accomplishment = false;
            delayedAccomplishment = false;

			addClauseNum = 0;

			this.questBlock = questBlock;
		}

		public virtual QCQuestBlock getQCQuestBlock()
		{
			return questBlock;
		}

		public virtual void setName(string value)
		{
			nameBlock = value;
		}

		public virtual string getName()
		{
			return nameBlock;
		}

		public virtual QCNeed getNeedBlock()
		{
			return needBlock;
		}

		public virtual void setNeedBlock(QCNeed value)
		{
			this.needBlock = value;
		}

		/// <summary>
		/// The string is parsed by QCNeed.parseNeed with this block as its owner.
		/// </summary>
		public virtual void setNeedBlock(string value)
		{
			setNeedBlock(QCNeed.parseNeed(this, value));
		}

		public virtual QCNeed getSubNeedBlock()
		{
			return subNeedBlock;
		}

		public virtual void setSubNeedBlock(QCNeed value)
		{
			this.subNeedBlock = value;
		}

		public virtual void setSubNeedBlock(string value)
		{
			setSubNeedBlock(QCNeed.parseNeed(this, value));
		}

		public virtual void addFunction(QCFunction func)
		{
			doBlock.Add(func);
		}

		/// <summary>
		/// Each '&amp;'-separated piece becomes one function; "a(1)&amp;b" yields two, and an empty
		/// piece still goes through parseString.
		/// </summary>
		public virtual void addFunctions(string funcsStr)
		{
			string[] funcs = funcsStr.Split(new char[]{'&'});
			foreach (string func in funcs)
			{
				addFunction(QCFunction.parseString(func, questBlock, this));
			}
		}

		public virtual void addSubFunction(QCFunction func)
		{
			subDoBlock.Add(func);
		}

		/// <summary>
		/// The same as addFunctions, except that the parsed functions are marked inSubDo, which
		/// changes how StopSustainedBlock reads the end flag.
		/// </summary>
		public virtual void addSubFunctions(string funcsStr)
		{
			string[] funcs = funcsStr.Split(new char[]{'&'});
			foreach (string func in funcs)
			{
				addSubFunction(QCFunction.parseString(func, questBlock, this, true));
			}
		}

		public virtual void setEndFlag(bool value)
		{
			endFlagBlock = value;
		}

		public virtual bool getEndFlag()
		{
			return endFlagBlock;
		}

		public virtual void setEndFlag(string value)
		{
			// Case-insensitive match on "true"; any other text, including empty, sets false.
			setEndFlag(value.ToLower() == "true");
		}

		public virtual void setTimeOut(double value)
		{
			// A negative value leaves the previous timeout unchanged.
			if (value >= 0) {
				timeoutBlock = value;
			}
		}

		public virtual void setTimeOut(string value)
		{
			setTimeOut(System.Convert.ToDouble(value));
		}

		public virtual bool isAccomplishment()
		{
			return accomplishment;
		}

        public virtual void setAccomplishmentFlag(bool value)
        {
			accomplishment = value;
		}

		public virtual void checkAccomplishment()
		{
			checkAccomplishment(false);
		}

		/// <summary>
		/// Replays a firing that checkAccomplishment queued. The main path goes through
		/// setAccomplishment, so a timeout still applies, while the sub path repeats the inline
		/// sub-do steps using the event captured at queue time.
		/// </summary>
		public virtual void setAccomplishmentFromQueue(QuestEvent qe, bool subDoFlag)
		{
			if (!subDoFlag)
			{
				setAccomplishment();
			}
			else
			{
				if (qe != null) {
					foreach (QCFunction func in subDoBlock) {
						func.setQuestEvent(qe);
					}
				}

				if (subDoBlock != null) {
					foreach (QCFunction func in subDoBlock) {
						func.useFunction();
					}
				}

				// The finished count of the clause is incremented only when the index fits the
				// array; out-of-range indexes are ignored.
				if (addClauseNum > 0) {
					int[] clausesFinished = questBlock.getClausesFinished();
					if (addClauseNum <= clausesFinished.Length) {
						clausesFinished [addClauseNum - 1]++;
						questBlock.setClausesFinished (clausesFinished);
					}
				}

				// Reopens the gate, so the sub-need can fire this block again later.
				delayedAccomplishment = false;

				QuestEventHandler.handleCondition(this.qchash);
			}
		}

		/// <summary>
		/// A need counts as met when isTrueOrFalse() returns 1. When the met need depends on
		/// events, the first queued event is bound to the matching functions, and
		/// removeLastQuestEvent is then called to consume it.
		/// </summary>
		public virtual void checkAccomplishment(bool ignoreAdventureNum)
		{
			if (delayedAccomplishment == false)
			{
				if (needBlock != null && needBlock.isTrueOrFalse() == 1)
				{
					QuestEvent qe = null;
					if (needBlock.getNeededEvents().Count > 0)
					{
						qe = QuestEventHandler.getFirstQuestEvent();
						if (qe != null) {
							foreach (QCFunction func in doBlock) {
								func.setQuestEvent(qe);
							}
							QuestEventHandler.removeLastQuestEvent();
						}
					}

					// Another quest holds control, so this firing is deferred with its captured
					// event instead of running now.
					if (QuestEventHandler.currentQuest != null && QuestEventHandler.currentQuest != questBlock)
					{
						delayedAccomplishment = true;
						QuestEventHandler.conditionQueue.Add(new QCConditionQueueElement(this, qe, false));
					}
					else
					{
						QLog.q("CONDITION NEED=TRUE", questBlock.getName() + " - " + nameBlock);


						setAccomplishment();
					}
				}
				else if (subNeedBlock != null && subNeedBlock.isTrueOrFalse() == 1)
				{
					// In the sub path the event is captured before queueing, because the queue
					// element carries it into setAccomplishmentFromQueue.
					if (QuestEventHandler.currentQuest != null && QuestEventHandler.currentQuest != questBlock)
					{
						delayedAccomplishment = true;

						QuestEvent qe = null;
						if (subNeedBlock.getNeededEvents().Count > 0)
						{

							qe = QuestEventHandler.getFirstQuestEvent();


							QuestEventHandler.removeLastQuestEvent();
						}

						QuestEventHandler.conditionQueue.Add(new QCConditionQueueElement(this, qe, true));
					}
					else
					{
						QLog.q("CONDITION SUBNEED=TRUE", questBlock.getName() + " - " + nameBlock);

						QLog.q("CONDITION start SUBDO", questBlock.getName() + " - " + nameBlock);

						// When running immediately, the event is bound to the sub-do functions
						// before they execute, so their event parameters can read it.
						if (subNeedBlock.getNeededEvents().Count > 0)
						{

							QuestEvent qe = QuestEventHandler.getFirstQuestEvent();
							if (qe != null) {
								foreach (QCFunction func in subDoBlock) {
									func.setQuestEvent(qe);
								}
								QuestEventHandler.removeLastQuestEvent();
							}
						}


						if (subDoBlock != null) {
							foreach (QCFunction func in subDoBlock) {
								func.useFunction();
							}
						}

						if (addClauseNum > 0) {
							int[] clausesFinished = questBlock.getClausesFinished();
							if (addClauseNum <= clausesFinished.Length) {
								clausesFinished [addClauseNum - 1]++;
								questBlock.setClausesFinished (clausesFinished);
							}
						}

						QLog.q("CONDITION end SUBDO", questBlock.getName() + " - " + nameBlock);

						// The sub path never sets accomplishment, so the block stays registered
						// and can keep reacting.
						QuestEventHandler.handleCondition(this.qchash);
					}
				}
			}
		}

        /// <summary>
        /// The order is: run the do functions, unlink through QuestHelper, count the clause, move
        /// quest state 0 to 1, notify the handler by hash, and only then apply the end flag.
        /// </summary>
        public virtual void setAccomplishmented()
        {
			accomplishment = true;

			QLog.q("CONDITION start DO", questBlock.getName() + " - " + nameBlock);

			if (doBlock != null) {
				foreach (QCFunction func in doBlock) {
					func.useFunction();
				}
			}

			QLog.q("CONDITION end DO", questBlock.getName() + " - " + nameBlock);

			deleteConditionLink();

			if (addClauseNum > 0) {
				int[] clausesFinished = questBlock.getClausesFinished();
				if (addClauseNum <= clausesFinished.Length) {
					clausesFinished[addClauseNum - 1]++;
					questBlock.setClausesFinished(clausesFinished);
				}
			}

			// Only state 0 is advanced; any other state is left as it is.
			if (questBlock.questState == 0)
			{
				questBlock.questState = 1;
			}

			QuestEventHandler.handleCondition(this.qchash);

			// The end flag finishes the whole quest, and the sustained block is stopped only if
			// this quest is the current one.
			if (endFlagBlock) {
				questBlock.setAccomplishmented();
				if (questBlock == QuestEventHandler.currentQuest) {
					QuestEventHandler.stopSustainedBlock(true);
				}
			}
		}

		public virtual void setAccomplishment()
		{
			// With a positive timeout the gate is closed and a coroutine on the QuestHelper
			// singleton receives this block; otherwise the do path runs synchronously.
			if (timeoutBlock > 0)
			{

				delayedAccomplishment = true;
				QuestHelper.getInstance().StartCoroutine(QuestHelper.getInstance().accomplishConditionEventDelayed((float)timeoutBlock, this));
			}
			else
			{
				setAccomplishmented();
			}
		}

		/// <summary>
		/// Marks the block done without running any functions: state 0 moves to 1 and the index
		/// links are removed at once. A block named exactly "-:_:_:-" also sets quest state 2,
		/// finishes all clauses and flags every condition of the quest.
		/// </summary>
		public virtual void setAccomplishmentWithouthActions(bool value)
		{
			if (value == true)
			{

				QLog.q("CONDITION setAccomplishmentWithoutActions ", questBlock.getName() + " - " + nameBlock);
				if (questBlock.questState == 0)
				{
					questBlock.questState = 1;
				}

				deleteConditionLinkImmediately();

				if (getName() == "-:_:_:-")
				{
					questBlock.questState = 2;
					questBlock.setAllClausesFinished();

					if (questBlock.getConditions() != null) {
						foreach (QCConditionBlock conditionBlock in questBlock.getConditions()) {
							conditionBlock.setAccomplishmentFlag(true);
						}
					}
				}
			}

			// Passing false only clears the flag; no links or quest state are touched.
			accomplishment = value;
		}

		public virtual void deleteConditionLink()
		{
			// Nothing is unlinked when the block has neither a need nor a sub-need.
			if (needBlock != null || subNeedBlock != null)
			{
				QuestHelper.getInstance().deleteConditionLinkDelayed(qchash, needBlock, subNeedBlock);
			}
		}

		/// <summary>
		/// Removes this block's hash from every index list keyed by the events and conditions its
		/// needs depend on. The dictionary keys remain even if a list becomes empty.
		/// </summary>
		public virtual void deleteConditionLinkImmediately()
		{
			if (needBlock != null)
			{
				if (needBlock.getNeededEvents() != null)
				{
					foreach (int hash in needBlock.getNeededEvents())
					{
						if (QuestEventHandler.eventsToQuestCondition.ContainsKey(hash) && (QuestEventHandler.eventsToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.eventsToQuestCondition[hash].Remove(this.qchash);
						}
					}

				}

				if (needBlock.getNeededConditions() != null)
				{
					foreach (int hash in needBlock.getNeededConditions())
					{
						if (QuestEventHandler.conditionToQuestCondition.ContainsKey(hash) && (QuestEventHandler.conditionToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.conditionToQuestCondition[hash].Remove(this.qchash);
						}
					}
				}
			}

			if (subNeedBlock != null)
			{
				if (subNeedBlock.getNeededEvents() != null)
				{
					foreach (int hash in subNeedBlock.getNeededEvents())
					{
						if (QuestEventHandler.eventsToQuestCondition.ContainsKey(hash) && (QuestEventHandler.eventsToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.eventsToQuestCondition[hash].Remove(this.qchash);
						}
					}

				}

				if (subNeedBlock.getNeededConditions() != null)
				{
					foreach (int hash in subNeedBlock.getNeededConditions())
					{
						if (QuestEventHandler.conditionToQuestCondition.ContainsKey(hash) && (QuestEventHandler.conditionToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.conditionToQuestCondition[hash].Remove(this.qchash);
						}
					}
				}
			}
		}

		public virtual void finishCreating()
		{
			// The hash comes from the quest and block names, so setName must have been called
			// before this.
			qchash = QuestEventHandler.getQuestConditionHash(questBlock.getName(), nameBlock);

			if (needBlock != null)
			{
				// Each event hash gets a list of dependent condition hashes; a missing list is
				// created, and the same condition is never added twice.
				foreach (int hash in needBlock.getNeededEvents())
				{
					if (QuestEventHandler.eventsToQuestCondition.ContainsKey(hash))
					{
						if (!(QuestEventHandler.eventsToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.eventsToQuestCondition[hash].Add(this.qchash);
						}
					}
					else
					{
						QuestEventHandler.eventsToQuestCondition.Add(hash, new List<int>());
						QuestEventHandler.eventsToQuestCondition[hash].Add(this.qchash);
					}
				}

				// The same indexing, keyed by the conditions this need waits on rather than by
				// events.
				foreach (int hash in needBlock.getNeededConditions())
				{
					if (QuestEventHandler.conditionToQuestCondition.ContainsKey(hash))
					{
						if (!(QuestEventHandler.conditionToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.conditionToQuestCondition[hash].Add(this.qchash);
						}
					}
					else
					{
						QuestEventHandler.conditionToQuestCondition.Add(hash, new List<int>());
						QuestEventHandler.conditionToQuestCondition[hash].Add(this.qchash);
					}
				}
			}

			if (subNeedBlock != null)
			{
				foreach (int hash in subNeedBlock.getNeededEvents())
				{
					if (QuestEventHandler.eventsToQuestCondition.ContainsKey(hash))
					{
						if (!(QuestEventHandler.eventsToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.eventsToQuestCondition[hash].Add(this.qchash);
						}
					}
					else
					{
						QuestEventHandler.eventsToQuestCondition.Add(hash, new List<int>());
						QuestEventHandler.eventsToQuestCondition[hash].Add(this.qchash);
					}
				}

				foreach (int hash in subNeedBlock.getNeededConditions())
				{
					if (QuestEventHandler.conditionToQuestCondition.ContainsKey(hash))
					{
						if (!(QuestEventHandler.conditionToQuestCondition[hash]).Contains(this.qchash))
						{
							QuestEventHandler.conditionToQuestCondition[hash].Add(this.qchash);
						}
					}
					else
					{
						QuestEventHandler.conditionToQuestCondition.Add(hash, new List<int>());
						QuestEventHandler.conditionToQuestCondition[hash].Add(this.qchash);
					}
				}
			}

			// A clash is logged first; the Dictionary.Add that follows then throws
			// ArgumentException for the existing key.
			if (QuestEventHandler.questConditionBlocks.ContainsKey(qchash))
			{
				Debug.LogError("[QUEST ENGINE] condition block hash is already added. BLock: " + questBlock.getName());
			}

			QuestEventHandler.questConditionBlocks.Add(qchash, this);
		}

		public virtual int getAddClauseNum()
		{
			return addClauseNum;
		}

		public virtual void setAddClauseNum(int value)
		{
			addClauseNum = value;
		}

		public virtual List<QCFunction> getDoBlock()
		{
			return doBlock;
		}

		public virtual void setDoBlock(List<QCFunction> value)
		{
			doBlock = value;
		}

		public virtual List<QCFunction> getSubDoBlock()
		{
			return subDoBlock;
		}

		public virtual void SubDoBlock(List<QCFunction> value)
		{
			subDoBlock = value;
		}

		public virtual int getQchash()
		{
			return qchash;
		}
	}

}
