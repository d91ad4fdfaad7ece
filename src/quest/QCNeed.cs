/*
 * Holds quest conditions joined by AND/OR operator codes (0 is AND, 1 is OR) and evaluates them
 * from left to right into a result code. parseNeed splits a text expression into conditions and
 * operators. The constructor and addCondition keep two lists of distinct hashes up to date:
 * nonzero event hashes from every condition, and name hashes from conditions of type 2 or 3.
 * isTrueOrFalse and isNoSuchWaitingWindow share one combination loop.
 */
namespace dalbelix.quest
{

	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	using Logger = dalbelix.quest.QLog;

	public class QCNeed
	{
		/// <summary>
		/// Group 1 is greedy, so each match splits off the last &amp;&amp; or || in the text: for
		/// "A &amp;&amp; B || C" group 1 is "A &amp;&amp; B ", group 2 "||" and group 3 "C", with
		/// the whitespace around group 3 left out.
		/// </summary>
		private static Regex stringLogicalOperatorsPattern = new Regex("([\\S\\s]+)(&&|\\|\\|)\\s*([\\S\\s]*\\S)\\s*");

		// conditions joined by logical operators
		private List<QCCondition> needConditions;
		// operators between conditions
		private List<int> needLogicOperators;
		// required a lot of sub-events
		private List<int> neededEvents;
		// required a list of conditions
		private List<int> neededConditions;
		// base quest blocks
		private QCQuestBlock baseQuest;

		public QCNeed (QCQuestBlock baseQuest, List<QCCondition> needConditions, List<int> needLogicOperators)
		{
			this.baseQuest = baseQuest;
			this.needConditions = needConditions;
			this.needLogicOperators = needLogicOperators;

			neededEvents = new List<int> ();
			foreach (QCCondition cond in needConditions) {
				int hash = cond.getEventSubEventHash ();
				if (hash != 0 && !neededEvents.Contains (hash)) {
					neededEvents.Add (hash);
				}
			}

			neededConditions = new List<int> ();
			foreach (QCCondition cond in needConditions) {
				if (cond.getCondType () == 2 || 
					cond.getCondType () == 3) {
					int hash = cond.getConditionNameHash ();
					if (!neededConditions.Contains (hash)) {
						neededConditions.Add (hash);
					}
				}
			}
		}

		public virtual void addCondition (QCCondition cond)
		{
			needConditions.Add (cond);
			int hash = cond.getEventSubEventHash ();
			if (hash != 0 && !neededEvents.Contains (hash)) {
				neededEvents.Add (hash);
			}
			if (cond.getCondType () == 3 || 
				cond.getCondType () == 2) {

				int conCondHash = cond.getConditionNameHash ();
				if (!neededConditions.Contains (conCondHash)) {
					neededConditions.Add (conCondHash);
				}
			}
		}

		public virtual void addLogicOperator (int logOper)
		{
			// An operator is stored only once at least one condition exists, so an operator that
			// comes before any condition is dropped.
			if (needConditions != null && needConditions.Count > 0) {
				needLogicOperators.Add (logOper);
			}
		}

		public virtual List<int> getNeededEvents ()
		{
			return neededEvents;
		}

		public virtual List<int> getNeededConditions ()
		{
			return neededConditions;
		}

		public static QCNeed parseNeed (QCConditionBlock condBlock, string str)
		{
			Match matcher;
			String sstr = str;
			int log = 0;
			List<QCCondition> conds = new List<QCCondition> ();
			List<int> logs = new List<int> ();

			matcher = stringLogicalOperatorsPattern.Match (sstr);
			// Works from right to left, inserting each split-off condition and its operator at the
			// front so both lists end up in text order. For "A && B || C" the loop leaves conds
			// [B, C] and logs [0, 1], and the remaining "A" is added after the loop.
			while (sstr != null && sstr != string.Empty && matcher.Success) {
				String scond = matcher.Groups [3].Value;
				conds.Insert (0, QCCondition.parseCondition (condBlock, scond));

				if (matcher.Groups [2].Value == "||") {
					// logical operation OR
					log = 1;
				} else {
					// logical operation AND
					log = 0;
				}
				logs.Insert (0, log);
				sstr = matcher.Groups [1].Value;
				matcher = stringLogicalOperatorsPattern.Match (sstr);
			}
			sstr = sstr.Trim ();
			if (sstr != null && sstr != string.Empty) {
                conds.Insert(0, QCCondition.parseCondition(condBlock, sstr));
			}
			return new QCNeed (condBlock.questBlock, conds, logs);
		}


		public virtual int isTrueOrFalse ()
		{
			// indicate if this condition is fulfilled
			// OR <- -1: isn't fulfilled
			// OR <- 0 : is fulfilled
			// OR <- 1 : is fulfilled and event shouldn't consumed
			// use logic operation ( AND OR )
			int i = 0;
			// Needs at least one condition, and condition i+1 must exist for every operator read.
			// The loop stops when a condition returns a negative code, which becomes the result.
			// It also stops when the operator equals the running result, because 0 under AND or 1
			// under OR settles it; the remaining conditions are then not evaluated.
			int currend = needConditions [i].isTrueOrFalse ();
			while (currend >= 0 && i < needLogicOperators.Count &&
				needLogicOperators [i] != currend) {
				int nextcondi = needConditions [i + 1].isTrueOrFalse ();
				if (nextcondi < 0) {
					currend = nextcondi;
                }
                else if (needLogicOperators[i] == 0)//logical operation AND
                {
                    currend = (currend == 1 && nextcondi == 1) ? 1 : 0;
                }
                else//logical operation OR 
				{
					currend = (currend == 1 ||
						nextcondi == 1) ? 
						1 : 
						0;
				}
				i++;
			}
			// On a result of 1, and only while a quest event is pending, the first condition of
			// type 1 found causes one removeLastQuestEvent call; the break keeps it to a single
			// removal.
			if (currend == 1 && 
				QuestEventHandler.getFirstQuestEvent() != null) {
				i = 0;
				while (i < needConditions.Count) {
					if (needConditions [i].getCondType () == 1) {
						QuestEventHandler.removeLastQuestEvent ();
						break;
					}
					i++;
				}
			}
			return currend;
		}


        public virtual int isNoSuchWaitingWindow()
        {
            //indicate if this condition is fulfilled
            //use logic operation    AND   OR
            int i = 0;
            // Same left-to-right combination and early stop as isTrueOrFalse, but it uses each
            // condition's isTrueOrFalseANDWindowCloseWait and leaves quest events untouched.
            int currend = needConditions[i].isTrueOrFalseANDWindowCloseWait();
            while (currend >= 0 && i < needLogicOperators.Count &&
                needLogicOperators[i] != currend)
            {
                int nextcondi = needConditions[i + 1].isTrueOrFalseANDWindowCloseWait();
                if (nextcondi < 0)
                {
                    currend = nextcondi;
                }
                else if (needLogicOperators[i] == 0)//logical operation AND
                {
                    currend = (currend == 1 && nextcondi == 1) ? 1 : 0;

                }
                else//logical operation OR 
                {
                    currend = (currend == 1 ||
                        nextcondi == 1) ?
                        1 :
                        0;
                }
                i++;
            }
            return currend;
        }


	}

}
