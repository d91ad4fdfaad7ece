/*
 * Keeps one quest's parsed data. That covers display texts and images, per-clause arrays (text,
 * required count, finished count, find target, cost), award texts and icons, named integer
 * variables and the quest's condition blocks. A hidden condition block named "-:_:_:-" tracks
 * whether the quest is accomplished. setName creates that block and finishCreating swaps it for
 * the block registered in QuestEventHandler.questConditionBlocks. setAccomplishmented and
 * setAccomplishmentWithoutAction mark the block and unregister the other blocks. The server quest
 * id is derived from the name.
 */
namespace dalbelix.quest
{

	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using data;
	using data.model;

	public class QCQuestBlock
	{
		/// <summary>
		/// Matches names such as "SQ_12" in any letter case, with group 1 holding the digits.
		/// </summary>
		private static Regex namePattern = new Regex("^(?i)\\s*SQ_(\\d+)\\s*$");

		public QCQuestBlock ()
		{
			questState = 0;

			hiddenConditionblock = null;
			conditions = new List<QCConditionBlock> ();
			maxTime = 0;
			name = System.String.Empty;

			questgiverImage = "none.png";
			questIconImage = "none.png";
			title = null;
			description = null;
			finalDescription = null;

			// Per-clause arrays are indexed from 0 to maxClausesNum-1. Each clause starts needing
			// a count of 1, with 0 finished and a cost of 10.
			clauses = new string [maxClausesNum];
			for (int i = 0; i < maxClausesNum; i++) {
				clauses [i] = null;
			}
			clausesNeed = new int [maxClausesNum];
			for (int i = 0; i < maxClausesNum; i++) {
				clausesNeed [i] = 1;
			}
			clausesFinished = new int [maxClausesNum];
			for (int i = 0; i < maxClausesNum; i++) {
				clausesFinished [i] = 0;
			}
			clausesFind = new QCFind[maxClausesNum];
			for (int i = 0; i < maxClausesNum; i++) {
				clausesFind [i] = null;
			}
			clausesCost = new float [maxClausesNum];
			for (int i = 0; i < maxClausesNum; i++) {
				clausesCost [i] = 10;
			}
			awardsText = new string [maxAwardsNum];
			for (int i = 0; i < maxAwardsNum; i++) {
				awardsText [i] = null;
			}
			awardsIcons = new string [maxAwardsNum];
			for (int i = 0; i < maxAwardsNum; i++) {
				awardsIcons [i] = null;
			}
			variables = new Dictionary<string, IntegerExtended> ();
			serverQuestId = 0;
		}

		private int serverQuestId;

		public virtual int getServerQuestId ()
		{
			return serverQuestId;
		}

		/// <summary>
		/// Looks in GameState.userQuestsList for an entry whose Id equals serverQuestId, and
		/// returns Defaults.UserQuest when there is none.
		/// </summary>
		public UserQuest getUserQuest ()
		{
			return GameState.userQuestsList.Exists (
				(UserQuest x) => {
					return x.Id == serverQuestId;
				}) ? GameState.userQuestsList.Find (
				(UserQuest x) => {
					return x.Id == serverQuestId;
				}) : Defaults.UserQuest;
		}

		private Dictionary<string, IntegerExtended> variables;

		public virtual void setVariables (Dictionary<string, IntegerExtended> variables)
		{
			this.variables = variables;
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException if the name already exists, so this only creates
		/// new variables; use getVariable to reach an existing one.
		/// </summary>
		public virtual void setVariable (string variableName, int value)
		{
			variables.Add (variableName, new IntegerExtended (value));
		}

		public virtual void addVariable (string variableName)
		{
			variables.Add (variableName, new IntegerExtended (0));
		}

		/// <summary>
		/// A missing variable reads as 0 and is not created.
		/// </summary>
		public virtual int getVariableValue (string variableName)
		{
			if (variables.ContainsKey (variableName)) {
				IntegerExtended val = variables [variableName];
				return val.getValue ();
			}
			return 0;
		}

		public virtual IntegerExtended getVariable (string variableName)
		{
			if (variables.ContainsKey (variableName)) {
				return variables [variableName];
			}
			return null;
		}

		public virtual Dictionary<string, IntegerExtended> getVariables ()
		{
			return variables;
		}

		/// <summary>
		/// Either name is created with value 0 when missing, so both exist afterwards; then the
		/// second variable's current value is passed to addAndGet on the first.
		/// </summary>
		public virtual void variableAdd (string variableName, string secondVariableName)
		{
			IntegerExtended first;
			if (variables.ContainsKey (variableName)) {
				first = variables [variableName];
			} else {
				first = new IntegerExtended (0);
				variables.Add (variableName, first);
			}
			IntegerExtended second;
			if (variables.ContainsKey (secondVariableName)) {
				second = variables [secondVariableName];
			} else {
				second = new IntegerExtended (0);
				variables.Add (secondVariableName, second);
			}
			first.addAndGet (second.getValue ());
		}

		public int questState;
		//quest states:
		//		0 - created or started
		//		2 - result was achieved
		public static int maxClausesNum = 3;
		public static int maxAwardsNum = 3;

		private string name;

		public virtual string getName ()
		{
			return name;
		}

        public virtual void setName(string value)
		{
			name = value;
            // For "SQ_7" the id becomes 7, and any other name gives 0. A digit run beyond int
            // range makes Convert.ToInt32 throw OverflowException.
            Match matcher = namePattern.Match(value);
			if(matcher.Success)
			{
                serverQuestId = System.Convert.ToInt32(matcher.Groups[1].Value);
			}else
			{
				serverQuestId = 0;
			}
            // Each call replaces the hidden block with a new one. setName must therefore run
            // before finishCreating or isAccomplishment, which both use that block.
            hiddenConditionblock = new QCConditionBlock(this);
            hiddenConditionblock.setName("-:_:_:-");
		}

		private int maxTime;


		private List<QCConditionBlock> conditions;

		public virtual void addConditionBlock(QCConditionBlock condBlock)
		{
			// The list is set to null once the quest is accomplished, so it is recreated here.
			if(conditions == null)
			{
				conditions = new List<QCConditionBlock>();
			}
			conditions.Add(condBlock);
		}

		public virtual int getMaxTime()
		{
			return maxTime;
		}


		public virtual void setMaxTime(int value)
		{
			// Negative values are ignored and the previous maxTime is kept; the string overload
			// has no such check.
			if(value >= 0)
			{
				maxTime = value;
			}
		}

		public virtual void setMaxTime(string value)
		{
			maxTime = System.Convert.ToInt32(value);
		}


		//hidden block, for accomplishment-conditions
		private QCConditionBlock hiddenConditionblock;

		//quest fields--------------------------------------------------------
		private string questgiverImage;

		public virtual string getTitle()
		{
			return title;
		}

		public virtual void setTitle(string value)
		{
			title = value;
		}

		public virtual string getQuestgiverImage()
		{
			return questgiverImage;
		}


		public virtual void setQuestgiverImage(string value)
		{
			questgiverImage = value;
		}


		private string questIconImage;

		public virtual string getQuestIconImage()
		{
			return questIconImage;
		}


		public virtual void setQuestIconImage(string value)
		{
			questIconImage = value;
		}


		private string title;

		private string description;

		public virtual string getDescription()
		{
			return description;
		}


		public virtual void setDescription(string value)
		{
			description = value;
		}

		private string finalDescription;

		public virtual string getFinalDescription()
		{
			return finalDescription;
		}


		public virtual void setFinalDescription(string value)
		{
			finalDescription = value;
		}


		private string[] clauses;

		/// <summary>
		/// The array getters return the stored arrays themselves, so callers such as the quest
		/// parser edit them in place.
		/// </summary>
		public virtual string[] getClauses()
		{
			return clauses;
		}


		public virtual void setClauses(string[] value)
		{
			clauses = value;
		}

		public virtual List<QCConditionBlock> getConditions()
		{
			return conditions;
		}

		private string[] awardsText;

		public virtual string[] getAwardsText()
		{
			return awardsText;
		}


		public virtual void setAwardsText(string[] value)
		{
			awardsText = value;
		}


		private string[] awardsIcons;

		public virtual string[] getAwardsIcons()
		{
			return awardsIcons;
		}


		public virtual void setAwardsIcons(string[] value)
		{
			awardsIcons = value;
		}


		private int[] clausesNeed;

		public virtual int[] getClausesNeed()
		{
			return clausesNeed;
		}


		public virtual void setClausesNeed(int[] value)
		{
			clausesNeed = value;
		}


		public virtual int getClauseNeed(int numClause)
		{
			if(numClause >= 0 && numClause < maxClausesNum)
			{
				return clausesNeed[numClause];
			}else
			{
				return 0;
			}
		}

		private int[] clausesFinished;

		public virtual int[] getClausesFinished()
		{
			return clausesFinished;
		}


		public virtual void setClausesFinished(int[] value)
		{
			clausesFinished = value;
		}

		public virtual int getClausesFinished(int clauseNum)
		{
			// Unlike getClauseNeed, this has no range check, so an index outside the array throws
			// IndexOutOfRangeException.
			return clausesFinished[clauseNum];
		}


		public virtual void setClauseFinished(int numClause, int clauseFinished)
		{
			if(numClause >= 0 && numClause < maxClausesNum)
			{
				clausesFinished[numClause] = clauseFinished;
			}
		}


		public virtual void setAllClausesFinished()
		{
			// Stores a reference to QuestEventHandler.clausesFinishedPr rather than a copy, so
			// later setClauseFinished calls on this quest write into that shared array.
			clausesFinished = QuestEventHandler.clausesFinishedPr;
		}


		private float[] clausesCost;

		public virtual float[] getClausesCost()
		{
			return clausesCost;
		}


		public virtual void setClausesCost(float[] value)
		{
			clausesCost = value;
		}


		public virtual void setClauseCost(int numClause, float clauseCost)
		{
			if(numClause >= 0 && numClause < maxClausesNum)
			{
				clausesCost[numClause] = clauseCost;
			}
		}


		public virtual float getClauseCost(int numClause)
		{
			if(numClause >= 0 && numClause < maxClausesNum)
			{
				return clausesCost[numClause];
			}else
			{
				return 0;
			}
		}


		private QCFind[] clausesFind;

		public virtual QCFind[] getClausesFind()
		{
			return clausesFind;
		}


		public virtual void setClausesFind(QCFind[] value)
		{
			clausesFind = value;
		}

		public virtual void setAccomplishmented()
		{
			// Marks the quest done and flags the hidden block. It then removes the hash of each
			// listed block not named "-:_:_:-" from QuestEventHandler.questConditionBlocks and
			// drops the list.
			questState = 2;
			hiddenConditionblock.setAccomplishmented();
			if(conditions != null)
			{
				foreach(QCConditionBlock block in conditions) {
						if(block.getName() != "-:_:_:-")
						{
							QuestEventHandler.questConditionBlocks.Remove(block.getQchash());
						}
					}
					conditions = null;
			}
		}

		public virtual void setAccomplishmentWithoutAction()
		{
			// Same steps as setAccomplishmented, except that the hidden block is flagged through
			// setAccomplishmentWithouthActions(true).
			questState = 2;
			hiddenConditionblock.setAccomplishmentWithouthActions(true);
			if(conditions != null)
			{
				foreach(QCConditionBlock block in conditions) {
						if(block.getName() != "-:_:_:-")
						{
							QuestEventHandler.questConditionBlocks.Remove(block.getQchash());
						}
					}
					conditions = null;
			}
		}

		public virtual bool isAccomplishment()
		{
			return hiddenConditionblock.isAccomplishment();		
		}


		public virtual QCConditionBlock getHiddenConditionblock()
		{
			return hiddenConditionblock;
		}


		public virtual void deleteConditionLink()
		{
			// Only blocks not yet accomplished have their links deleted, and the same test applies
			// to the hidden block.
			if(conditions != null)
			{
				foreach(QCConditionBlock cond in conditions) {
						if(!cond.isAccomplishment())
						{
							cond.deleteConditionLink();
						}
					}
			}
			if(!hiddenConditionblock.isAccomplishment())
			{
				hiddenConditionblock.deleteConditionLink();
			}
		}


		public virtual void deleteConditionLink(QCConditionBlock cond)
		{
			if(conditions != null)
			{
				conditions.Remove(cond);
			}

		}

		public virtual void finishCreating(int questId)
		{
			// The hidden block made by setName is finished first. finishCreatingWithoutHCB then
			// replaces it with the entry stored under the hash of the quest name and "-:_:_:-". A
			// questId of 0 is not registered in QuestEventHandler.questById.
			hiddenConditionblock.finishCreating();
			finishCreatingWithoutHCB();
			if(questId != 0)
			{
				QuestEventHandler.questById.Add(questId, this);
			}
		}


		public virtual void finishCreatingWithHCB()
		{
            // Builds a fresh hidden block instead of relying on the one made by setName.
            hiddenConditionblock = new QCConditionBlock(this);
            hiddenConditionblock.setName("-:_:_:-");
			hiddenConditionblock.finishCreating();
			finishCreatingWithoutHCB();
		}

		public virtual void finishCreatingWithoutHCB()
		{
            // The lookup key combines the current name with the hidden-block name, so the name
            // must already be set. questState goes back to 0.
            hiddenConditionblock = QuestEventHandler.questConditionBlocks[QuestEventHandler.getQuestConditionHash(name, "-:_:_:-")];
			questState = 0;
		}
	}

}
