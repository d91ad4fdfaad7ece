namespace dalbelix.quest
{

	using System.Text.RegularExpressions;


	public class QCVarCompare
	{
		/// <summary>
		/// Not anchored, so the first match anywhere in the text is used. Group 3 takes an optional
		/// minus sign and at least one digit, so a condition with no value does not match.
		/// </summary>
		private static Regex comparePattern = new Regex("\\s*([a-zA-Z\\d_]+)\\s*([<>=!]+)\\s*(-?\\d+)\\s*");

		public QCVarCompare(QCQuestBlock quest, string varName, int logicOperation, int value)
		{
			baseQuest = quest;
			this.varName = varName;
			this.logicOperation = logicOperation;
			this.value = value;
		}

		public static QCVarCompare parseCompare(QCQuestBlock quest, string str)
		{
			Match matcher = comparePattern.Match(str);
			if(matcher.Success)
			{
				string varName = matcher.Groups[1].Value;
				int logicOperation = 0;
                // Any operator not listed, such as "=" or "==", maps to 0 (equality). Example:
                // "gold >= 100" gives code 1 and value 100.
                if(matcher.Groups[2].Value == "<")
                {
                    logicOperation = -2;
                }else if(matcher.Groups[2].Value == "<=")
                {
                    logicOperation = -1;
				}else if(matcher.Groups[2].Value == ">=")
				{
					logicOperation = 1;
				}else if(matcher.Groups[2].Value == ">")
				{
					logicOperation = 2;
				}else if(matcher.Groups[2].Value == "!=")
				{
					logicOperation = 3;
				}
				return new QCVarCompare(quest, varName, logicOperation, int.Parse(matcher.Groups[3].Value));
			}
			return null;
		}

		public virtual int isTrueOrFalse()
		{
			// Returns only 1 or 0, and an unset variable counts as 0.
			int varValue = baseQuest.getVariableValue(varName);
			switch(logicOperation)
			{
				case -2: // less
					if(varValue < value)
					{
						return 1;
					}
				break;
				case -1: // less or equal
					if(varValue <= value)
					{
						return 1;
					}
				break;
				case 0: // equal
					if(varValue == value)
					{
						return 1;
					}
				break;
				case 1: // more or equal
					if(varValue >= value)
					{
						return 1;
					}
				break;
				case 2: // more
					if(varValue > value)
					{
						return 1;
					}
				break;
				case 3: // not equal
					if(varValue != value)
					{
						return 1;
					}
				break;
			}
			return 0;
		}

		private QCQuestBlock baseQuest;

		private string varName;

		private int logicOperation;

		private int value;
	}

}
