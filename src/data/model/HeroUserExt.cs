/*
 * Tests a hero's state against GameState. It finds the hero's craft queue entry for an item, and
 * compares the hero's prison and resurrection timestamps with GameState.currentServerTime.
 */
using System.Linq;
using dalbelix;

namespace dalbelix.data.model
{
    public static class HeroUserExt
    {
	    public static HeroUserCraftQueue GetCraftElementByItemId (this HeroUser self, int itemId) {
			// Returns the first entry for this hero and item, or Defaults.HeroUserCraftQueue when
			// there is none.
			if (GameState.heroUserCraftQueuesList.Any (x => x.ItemId == itemId && x.HeroId == self.Id)) {
				return GameState.heroUserCraftQueuesList.First (x => x.ItemId == itemId && x.HeroId == self.Id);
			}
			else {
				return Defaults.HeroUserCraftQueue;
			}
		}

        public static bool isCaptive(this HeroUser self)
        {
            // A hero stays captive only while PrisonBreakTime is still ahead of server time. After
            // that the hero counts as free even if PrisonCityId is still set.
            return (self.PrisonCityId > 0 && self.PrisonBreakTime > GameState.currentServerTime) ? true : false;
        }

        public static bool isKilledAndResurrection(this HeroUser self)
        {
            return (self.ResurrectionStart > 0 && self.ResurrectionFinish > GameState.currentServerTime) ? true : false;
        }

        public static bool isCaptiveOrDead(this HeroUser self)
        {
            return (isKilledAndResurrection(self) || isCaptive(self)) ? true : false;
        }

        public static bool isInCapital(this HeroUser self)
        {
            return (self.InCity == GameState.selfCapitalCityId) ? true : false;
        }
    }
}
