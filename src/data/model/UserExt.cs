/*
 * Answers questions about a user from the shared GameState and GameStateStatic collections: owned
 * sciences, VIP level and bonuses, avatars, carriage speed, protection, and mail exchanged with
 * another user. Several methods read selfUserId, selfUser or selfCapitalCityId instead of the
 * receiver. RejectAllInvitesFromUser builds on getMailListWithUser and sends one server request
 * per invite it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.communication;

namespace dalbelix.data.model
{
	public static class UserExt {

		/// <summary>
		/// Maps each science FType to the index in citySciencesList of the entry with the highest
		/// ScienceId among cities owned by selfUserId. The value is a list index, not a science id.
		/// </summary>
		public static Dictionary<int, int> UserSciences(this User self)
		{
			List<int> cities_id_list = (from x in GameState.citysList
			                            where x.UserId == GameState.selfUserId
			                            select x.Id).ToList<int>();
			Dictionary<int, int> userSciencesDict = new Dictionary<int, int>();
			for (int i = 0; i < GameState.citySciencesList.Count; i++)
			{
				if (!cities_id_list.Contains(GameState.citySciencesList[i].CityId))
				{
					continue;
				}
				Science science = GameStateStatic.sciencesDict[GameState.citySciencesList[i].ScienceId];
				if (!userSciencesDict.ContainsKey(science.FType))
				{
					userSciencesDict.Add(science.FType, i);
				}
				else if (GameState.citySciencesList[i].ScienceId > GameState.citySciencesList[userSciencesDict[science.FType]].ScienceId)
				{
					userSciencesDict[science.FType] = i;
				}
			}
			return userSciencesDict;
		}

		/// <summary>
		/// Returns the first science, in scienceBonusDict order, that grants the bonus type and
		/// appears in the capital's science list. Otherwise returns Defaults.Science.
		/// </summary>
		public static Science getScienceByBonusType(this User self, int type)
		{
			List<int> sciences_list = (from x in GameState.citySciencesList
			                           where x.CityId == GameState.selfCapitalCityId
			                           select x.ScienceId).ToList<int>();
			using (Dictionary<int, ScienceBonus>.ValueCollection.Enumerator enumerator = GameStateStatic.scienceBonusDict.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ScienceBonus bonusTemp = enumerator.Current;
					if (bonusTemp.BonusType == type && sciences_list.Contains(bonusTemp.ScienceId))
					{
						return GameStateStatic.sciencesDict[bonusTemp.ScienceId];
					}
				}
			}
			return Defaults.Science;
		}

		public static double getScienceBonusAmountByType(this User self, int type)
		{
			if (!GameState.scienceBonuses.ContainsKey(type))
			{
				return 0.0;
			}
			return GameState.scienceBonuses[type];
		}

		public static UserVipInfo getVipInfo(this User self)
		{
			if (GameState.userVipInfosList.Any((UserVipInfo x) => x.UserId == self.Id))
			{
				return GameState.userVipInfosList.Find((UserVipInfo x) => x.UserId == self.Id);
			}
			return Defaults.UserVipInfo;
		}

		public static Vip getCurrentVip(this User self)
		{
			UserVipInfo vipInfo = self.getVipInfo();
			if (vipInfo.Id <= 0)
			{
				return Defaults.Vip;
			}
			// Picks the highest-Id VIP of the user's VipType whose Points do not exceed the user's
			// points.
			return (from x in (from x in GameStateStatic.vipsDict.Values
			                   where x.FType == vipInfo.VipType && x.Points <= vipInfo.Points
			                   orderby x.Id
			                   select x).ToList<Vip>()
			        select x).Last<Vip>();
		}

		/// <summary>
		/// Starts from a base of 300 and scales it by VIP bonus 288 while the self user's VIP is
		/// active. Example: a bonus of 0.5 gives 450.
		/// </summary>
		public static int getFreeSpeedUpTime(this User self)
		{
			double bonus = 0.0;
			if (GameState.selfUser.getCurrentVip().isVipActive(GameState.selfUser.getVipInfo().ExpireDate))
			{
				bonus += ((!GameState.vipBonuses.ContainsKey(288)) ? 0.0 : GameState.vipBonuses[288]);
			}
			return (int)Math.Round(300.0 * (1.0 + bonus));
		}

		public static string getUserAvatarName(this User self)
		{
			return KHAWUIHelper.getUserAvatar(self.Avatar);
		}

		public static string getHeroAvatarName(this User self, bool inCity = false)
		{
			int gender = self.Gender;
			if (gender == 0)
			{
				// Gender 0 selects the female avatars and gender 1 the male ones; in both cases
				// the filled avatar is used only when inCity is true. Any other gender value gets
				// the empty male avatar.
				return (!inCity) ? CommonConstants.AvatarHero.AVATAR_FEMALE_EMPTY : CommonConstants.AvatarHero.AVATAR_FEMALE;
			}
			if (gender != 1)
			{
				return CommonConstants.AvatarHero.AVATAR_MALE_EMPTY;
			}
			return (!inCity) ? CommonConstants.AvatarHero.AVATAR_MALE_EMPTY : CommonConstants.AvatarHero.AVATAR_MALE;
		}

		public static float getTradeCarriagesSpeed(this User self)
		{
			// Adds bonus 21 and, for a clan found in clansList, that clan level's Speed as a
			// percentage. Example: bonus 0.1 and Speed 20 give 1.3 times CARRIAGE_SPEED.
			float speedKoeff = 1f + Bonus.getBonusAmountByType(21, true);
			if (self.ClanId > 0 && GameState.clansList.Exists((Clan x) => x.Id == self.ClanId))
			{
				Clan userClan = GameState.clansList.Find((Clan x) => x.Id == self.ClanId);
				speedKoeff += GameStateStatic.clanLevelsDict[userClan.Level].Speed / 100f;
			}
			return CommonConstants.CARRIAGE_SPEED * speedKoeff;
		}

		public static bool hadBeenAttackedByUser(this User self, int anotherUserId)
		{
			return GameState.relationsDict.ContainsKey(anotherUserId) && GameState.relationsDict[anotherUserId].State == 2;
		}

		public static int getUserProtectionType(this User self)
		{
			// The self user with a positive bonus 259 reports 1. Everyone else gets their
			// user_doms entry, or 0 if they have none.
			if (self.Id == GameState.selfUserId && Bonus.getBonusAmountByType(259, true) > 0f)
			{
				return 1;
			}
			return (GameState.user_doms.ContainsKey(self.Id)) ? GameState.user_doms[self.Id] : 0;
		}

		public static List<Mail> getMailListWithUser(this User self, int anotherUserId)
		{
			// && binds tighter than ||, so the query keeps mail sent to the other user that the
			// sender has not deleted, or mail received from them that the receiver has not
			// deleted. Results are newest first, at most 100.
			return (from x in GameState.mailsList
			        where x.SenderId == self.Id && x.ReceiverId == anotherUserId && x.SenderDelete == 0 || x.SenderId == anotherUserId && x.ReceiverId == self.Id && x.ReceiverDelete == 0
			        orderby x.Time descending
			        select x).Take(100).ToList<Mail>();
		}

		public static int getLastMailIdWithUser(this User self, int userId, bool onlyRead = false)
		{
			int lastId = 0;
			using (List<Mail>.Enumerator enumerator = GameState.mailsList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Mail mailTemp = enumerator.Current;

					// onlyRead filters incoming mail only; outgoing mail counts whenever the
					// sender has not deleted it. The method returns the highest such Id, or 0.
					bool mailAllow = (!onlyRead) ? (mailTemp.ReceiverId == self.Id && mailTemp.SenderId == userId && mailTemp.ReceiverDelete == 0) : (mailTemp.ReceiverId == self.Id && mailTemp.SenderId == userId && mailTemp.ReceiverDelete == 0 && mailTemp.ReceiverRead == 1);
					if (mailTemp.Id > lastId && (mailAllow || mailTemp.SenderId == self.Id && mailTemp.ReceiverId == userId && mailTemp.SenderDelete == 0))
					{
						lastId = mailTemp.Id;
					}
				}
			}
			return lastId;
		}

		public static void RejectAllInvitesFromUser(this User self, int anotherUserId)
		{
			List<Mail> mailList = self.getMailListWithUser(anotherUserId);
			using (List<Mail>.Enumerator enumerator = mailList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Mail mailTemp = enumerator.Current;
					// Handles only mails carrying an invite, and only among the 100 newest
					// returned by getMailListWithUser. Invite types other than 1 and 3 are
					// ignored.
					if (mailTemp.InviteId > 0)
					{
						com.synelix.json.JSONObject messageObj = com.synelix.json.JSONObject.FromString(mailTemp.Message);
						int inviteType = messageObj.getInt("type");
						if (inviteType == 1)
						{
							WrapperHelper.wrapperRequest(159, mailTemp.InviteId.ToString(), mailTemp.SenderId.ToString());
						}
						else if (inviteType == 3)
						{
							WrapperHelper.wrapperRequest(152, mailTemp.InviteId.ToString());
						}
					}
				}
			}
		}

	}
}
