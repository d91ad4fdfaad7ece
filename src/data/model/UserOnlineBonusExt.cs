/*
 * Gives an online bonus's start time, finish time and premium item. The finish time is Time plus
 * the Period of the onlineBonusTimesDict entry for the bonus Level, so that Level must exist
 * there.
 */
using com.synelix.json;

using dalbelix;
using dalbelix.communication;
using dalbelix.data.model;
using dalbelix.components;

namespace dalbelix.data.model
{
	public static class UserOnlineBonusExt
	{
		public static int getStartTime (this UserOnlineBonus self)
		{
			return self.Time;
		}

		public static int getFinishTime (this UserOnlineBonus self)
		{
			OnlineBonusTime bonusTimeTemp = GameStateStatic.onlineBonusTimesDict [self.Level];
			int finish_time = self.Time + bonusTimeTemp.Period;
			return finish_time;
		}

		public static PremiumItems getPremiumItem (this UserOnlineBonus self)
		{
			return GameStateStatic.premiumItemsDict [self.PremiumItemId];
		}
	}
}
