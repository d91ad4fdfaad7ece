/*
 * Integer codes for clan relationships, privacy, invite kinds, ranks and battle roles, plus
 * lookups over the GameState clan lists. When nothing matches, the lookups return a Defaults value
 * instead of null. Rank values are ordered leader 10, lieutenant 9, officer 5, member 1, which the
 * >= rights checks in ClanMemberExt depend on.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model
{
	public static class ClanHelper
	{
		public const int RELATIONSHIP_NORMAL = 0;					// Мирный договор расторгнут
		public const int RELATIONSHIP_WAR = 1;						// Война
		public const int RELATIONSHIP_PEACE = 2;					// Мирный договор
		
		public const int PRIVACY_TYPE_OPENED = 0;				// Открытый тип
		public const int PRIVACY_TYPE_CLOSED = 1;				// Закрытый тип
		
		public const int CLAN_INVITE_TYPE_INVITE = 1;			// Приглашение в клан
		public const int CLAN_INVITE_TYPE_REQUEST = 2;			// Запрос на вступление
		
		public const int RANG_TYPE_LEADER = 10;					// Лидер
		public const int RANG_TYPE_LIEUTENANT = 9;				// Заместитель
		public const int RANG_TYPE_OFFICER = 5;					// Офицер
		public const int RANG_TYPE_MEMBER = 1;					// Простой участник
		
		public const int BATTLE_ROLE_ATTACKER = 1;				// Атакующая сторона
		public const int BATTLE_ROLE_DEFENDER = 2;				// Защищающаяся сторона
		
		public const int ALLIANCE_CREATE_MIN_CITY_LEVEL = 7;	// Минимальный уровень Город для создания альянса
		
		public static ClanPrizeChests getClanPrizeChestById(int chestId)
		{
			// A missing chest id yields Defaults.ClanPrizeChests instead of an exception.
			return GameStateStatic.clanPrizeChestsDict.ContainsKey(chestId) 
				? GameStateStatic.clanPrizeChestsDict[chestId] 
				: Defaults.ClanPrizeChests;
		}
		
		public static List<ClanMember> getClanMembersListByClanId(int clanId)
		{
			// Returns a new list, so adding or removing entries does not change
			// GameState.clanMembersList.
			return GameState.clanMembersList.Where(x => x.ClanId == clanId).ToList();
		}
		
		// for CLAN_INVITE_TYPE_INVITE
		public static List<ClanInvite> getInvitesToClanListByClanId(int clanId)
		{
			return GameState.clanInvitesList.Where(x => x.ClanId == clanId && x.FType == CLAN_INVITE_TYPE_INVITE).ToList();
		}
		
		// for CLAN_INVITE_TYPE_REQUEST
		public static List<ClanInvite> getRequestsToClanListByClanId(int clanId)
		{
			return GameState.clanInvitesList.Where(x => x.ClanId == clanId && x.FType == CLAN_INVITE_TYPE_REQUEST).ToList();
		}
		
		public static ClanMember getClanMemberByUserId(int userId)
		{
			// Returns the first member with this user id. No match yields Defaults.ClanMember, and
			// the ClanMemberExt rights checks additionally require Id > 0.
			var index = GameState.clanMembersList.FindIndex(x => x.UserId == userId);
			return index >= 0 ? GameState.clanMembersList[index] : Defaults.ClanMember;
		}
		
		public static ClanInvite getInviteToClanByClanIdAndUserId(int clanId, int invitedUserId)
		{
			// Matches on clan and user only, so an invite of either kind qualifies and the first
			// match is returned. No match yields Defaults.ClanInvite.
			return GameState.clanInvitesList.Exists(x => x.ClanId == clanId && x.UserId == invitedUserId) 
				? GameState.clanInvitesList.Find(x => x.ClanId == clanId && x.UserId == invitedUserId) 
				: Defaults.ClanInvite;
		}
		
		/// <summary>
		/// Indexed by the hundreds pair of Clan.Avatar in ClanExt.SetClanAvatarImages, so list
		/// order fixes which color index maps to which name. That method replaces gray with a.
		/// </summary>
		public static List<string> avatarColorsList = new List<string>
		{
			"gray", "black", "red", "orange", "yellow", "green"
		};
	}
}
