/*
 * Clan extension helpers: a prize level derived from prize points, filters over the shared invite
 * and relationship lists, the privacy flag, and splitting the packed Avatar number into frame,
 * color and icon sprite names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;

namespace dalbelix.data.model
{
	public static class ClanExt
	{
		public static int GetClanPrizeLevel(this Clan self)
		{
			// Picks the lowest level Id whose Points threshold is at or above the clan's points;
			// if the points exceed every threshold, the highest Id is used. Example: levels 1 to 3
			// at 100, 200 and 300 points give level 2 for 150 points and level 3 for 350 points.
			// An empty dictionary returns -1.
			int points = self.PrizePoints;
			int neededPoints = -1;
			int neededLevel = -1;
			int maxPoints = -1;
			int maxLevel = -1;
			
			foreach (var it in GameStateStatic.clanPrizeLevelPointsDict.Values)
			{
				int currentPoints = it.Points;
				
				if (points <= currentPoints)
				{
					if (neededLevel == -1 || neededLevel > it.Id)
					{
						neededPoints = currentPoints;
						neededLevel = it.Id;
					}
				}
				
				maxPoints = Math.Max(maxPoints, currentPoints);
				maxLevel = Math.Max(maxLevel, it.Id);
			}
			
			if (neededLevel == -1)
			{
				neededLevel = maxLevel;
				neededPoints = maxPoints;
			}
			
			return neededLevel;
		}
		
		public static List<ClanRelationshipInvite> GetInvitesToUnionSendedByClan(this Clan self)
		{
			// Only invites this clan sent with the peace relationship. GetInvites below matches
			// the clan on either side with any relationship.
			return GameState.clanRelationshipInvitesList.FindAll(x => 
				x.ClanId == self.Id && x.Relationship == ClanHelper.RELATIONSHIP_PEACE);
		}
		
		public static List<ClanRelationshipInvite> GetInvites(this Clan self)
		{
			return GameState.clanRelationshipInvitesList.FindAll(x => 
				x.ClanId == self.Id || x.OpponentClanId == self.Id);
		}
		
		public static List<ClanRelationship> GetClanRelationShips(this Clan self)
		{
			return GameState.clanRelationshipsList.FindAll(x => 
				x.ClanId == self.Id || x.OpponentClanId == self.Id);
		}
		
		public static bool IsClanPrivacyClosed(this Clan self)
		{
			return self.FPrivate == 1 ? true : false;
		}
		
		public static void SetClanAvatarImages(this Clan self, UISprite spriteBg, UISprite spriteIcon)
		{
			// Avatar packs three decimal fields: frame from the ten-thousands upward, color from
			// the hundreds pair, icon from the last two digits. Example: 20305 gives frame 2,
			// color 3, icon 5. The color index must be 0 to 5 to fit ClanHelper.avatarColorsList,
			// or the indexer throws.
			int frameColor = self.Avatar / 10000;
			int avatarColor = self.Avatar / 100 % 100;
			int avatarIcon = self.Avatar % 100;
			
			string clanAvatarFrame = ClanHelper.avatarColorsList[avatarColor];
			// Gray becomes the letter a and then the frame digit is prefixed, so color 0 with
			// frame 2 gives the suffix 2a.
			if (clanAvatarFrame == "gray") clanAvatarFrame = "a";
			clanAvatarFrame = frameColor + clanAvatarFrame;
			
			KHAWUIHelper.setControlImage(spriteBg, string.Format("alliance_icon_bg_{0}", clanAvatarFrame));
			KHAWUIHelper.setControlImage(spriteIcon, string.Format("alliance_icon_{0}a", avatarIcon));
		}
	}
}
