/*
 * Holds the numeric daily quest type codes, a comparer that orders user daily quests by finish
 * time, and a gated request for one category's quests.
 */
using UnityEngine;
using System.Collections.Generic;
using dalbelix;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.quest;

namespace dalbelix.data
{
	public static class UserDailyQuestHelper
	{
		/// <summary>
		/// Codes come in three blocks of five with the same rarity order: 1 to 5 plain, 6 to 10
		/// clan, 11 to 15 VIP.
		/// </summary>
		public const int	TYPE_USUAL					= 1;
		public const int	TYPE_UNUSUAL				= 2;
		public const int	TYPE_RARE					= 3;
		public const int	TYPE_LEGENDARY				= 4;
		public const int	TYPE_UNIQUE					= 5;
		
		public const int	TYPE_USUAL_CLAN				= 6;
		public const int	TYPE_UNUSUAL_CLAN			= 7;
		public const int	TYPE_RARE_CLAN				= 8;
		public const int	TYPE_LEGENDARY_CLAN			= 9;
		public const int	TYPE_UNIQUE_CLAN			= 10;
		
		public const int	TYPE_USUAL_VIP				= 11;
		public const int	TYPE_UNUSUAL_VIP			= 12;
		public const int	TYPE_RARE_VIP				= 13;
		public const int	TYPE_LEGENDARY_VIP			= 14;
		public const int	TYPE_UNIQUE_VIP				= 15;
		
		public static Dictionary<int, long> dailyQuestAutoStartTimeDict = new Dictionary<int, long>();

		/// <summary>
		/// A positive finish time sorts ahead of a zero one, and two positive times sort earliest
		/// first. Any other pair, such as both zero, is ordered by Duration, shortest first.
		/// Example: finish times 100 and 0 give -1, so the quest finishing at 100 sorts first.
		/// </summary>
		public static int CompareUserDailyQuestsByFinishTime( UserDailyQuest quest1, UserDailyQuest quest2 )
		{
			long leftFinishTime = quest1.FinishTime;
			long rightFinishTime = quest2.FinishTime;

			if( leftFinishTime > 0 && rightFinishTime > 0 )
			{
				if( leftFinishTime > rightFinishTime )
				{
					return 1;
				}
				else if( leftFinishTime < rightFinishTime )
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
			else if( leftFinishTime == 0 && rightFinishTime > 0 )
			{
				return 1;
			}
			else if( leftFinishTime > 0 && rightFinishTime == 0 )
			{
				return -1;
			}
			else
			{
				return CompareInt( quest1.Duration, quest2.Duration );
			}
		}
		
		private static int CompareInt(int x, int y)
		{
			if(x > y)
			{
				return 1;
			}
			else if(x < y)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Sends request 3050 with the category number as text, and sends nothing while the
		/// tutorial is unfinished unless ignoreTutorial is true.
		/// </summary>
		public static void getUserDailyQuests( int category, bool ignoreTutorial = false )
		{
			if( QuestHelper.isTutorialFinished() || ignoreTutorial )
			{
				WrapperHelper.wrapperRequest( 3050, category.ToString() );
			}
		}
	}
}
