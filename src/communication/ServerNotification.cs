/*
 * Parses JSON notifications and localized messages pushed by the server and turns them into client
 * reactions. raiseNotificationMessage reads an integer type, an optional params array and an
 * optional data string, and raiseNotificationMessageWithParams switches on the type to show
 * popups, play sounds, emit quest events, send tracking events or request fresh clan data.
 * Depending on the case, values come from positional params or from a JSON string carried in data.
 * raiseEMessage picks the text for the current locale from a message object and substitutes its
 * variables before showing it. Both entry points catch exceptions, so a malformed message stops
 * partway instead of propagating.
 */
using System;
using synelix;
using com.synelix.json;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui.daily_quests;
using dalbelix.ui.popups;
using dalbelix.ui.premium_pack_opening;
using dalbelix.ui.online_award_opening;
using dalbelix.ui.vip;
using dalbelix.integration;

namespace dalbelix.communication
{
    public class ServerNotification
    {
        /// <summary>
        /// A message without a "type" key is ignored; params and data stay null when absent, so
        /// cases that read them depend on the sender supplying them.
        /// </summary>
        public static void raiseNotificationMessage(string notificationJson)
        {
            try
            {
                JSONObject jNotify = JSONObject.FromString(notificationJson);
                if (jNotify.has("type"))
                {
                    int type = jNotify.getInt("type");
                    JSONArray jPars = null;
                    if (jNotify.has("params"))
                    {
                        jPars = jNotify.getJSONArray("params");
                    }
                    string data = null;
                    if (jNotify.has("data"))
                    {
                        data = jNotify.getString("data");
                    }
                    // The integer is cast to NotificationType unchecked; a value that matches no
                    // case falls through the switch and nothing happens.
                    raiseNotificationMessageWithParams((NotificationType)type, jPars, data);
                }
            }
            catch
            {
                // something wrong -> partially skip message
            }
        }

        /// <summary>
        /// An exception here, for example from a missing parameter or unparsable data, ends up in
        /// the caller's catch, and any effects already performed before it remain.
        /// </summary>
        private static void raiseNotificationMessageWithParams(NotificationType type, JSONArray pars, string data)
        {
            switch (type)
            {
                case NotificationType.USER_GOT_PREMIUM_ITEM:
                    break;
                    case NotificationType.USER_USE_PREMIUM_PACK:
                        // Expects data to hold the pack JSON; the opening popup appears only when
                        // premId, type and mass are all present.
                        JSONObject jsonPremiumPack = JSONObject.FromString(data);
                        if (jsonPremiumPack.has("premId") && jsonPremiumPack.has("type") && jsonPremiumPack.has("mass"))
                        {
                            var hpack = new HeroPremiumPack(jsonPremiumPack.getInt("premId"));
                            hpack.loadFromJSON(jsonPremiumPack);
                            Controls.get<PremiumPackOpeningControl>().setHeroPremiumPack(hpack).ShowControl();
                        }
                        break;
                    case NotificationType.UPGRADE_FINISHED:
                        if (pars != null)
                        {
                            // Params index 1 holds the level and index 2 the building type.
                            int lvl = pars.getInt(1);
                            Building build = BuildingHelper.getBuildingByLevelAndType(lvl, pars.getInt(2));
                        }
                        break;
                    case NotificationType.BUILDING_BUILT:
                        if (pars != null)
                        {
                            // A newly built building is level 1; params index 2 gives its type,
                            // and the quest event carries the type, level 1 and building name for
                            // the player's own city.
                            int lvl = 1;
                            Building building = BuildingHelper.getBuildingByLevelAndType(lvl, pars.getInt(2));
                            QuestHelper.generateQuestEvent((int)QuestType.IMPROVE, (int)QuestAction.BUILD, building.FType.ToString(), lvl.ToString(), building.BinName, GameState.selfCityId.ToString(), null);
                        }
                        break;
                    case NotificationType.SELF_BUILDING_START:
                        if (pars != null)
                        {
                            // Here params index 2 holds a building id, not a building type as in
                            // the two cases above.
                            int buildingId = pars.getInt(2);
                            Building building = BuildingHelper.getBuildingById(buildingId);
                            QuestHelper.generateQuestEvent((int)QuestType.IMPROVE, (int)QuestAction.START, building.FType.ToString(), building.Level.ToString(), null, GameState.selfCityId.ToString(), null);
                        // Starting an Academy upgrade at levels 6 through 10 sends one tracking
                        // event per level, with ids 9, 13, 14, 15 and 10 in that order; other
                        // levels send none.
                        if (building.FType == (int)BuildingType.Academy && building.Level == 6)
                        {
                            TrackingHelper.trackEvent(9);
                        }
                        if (building.FType == (int)BuildingType.Academy && building.Level == 7)
                        {
                            TrackingHelper.trackEvent(13);
                        }
                        if (building.FType == (int)BuildingType.Academy && building.Level == 8)
                        {
                            TrackingHelper.trackEvent(14);
                        }
                        if (building.FType == (int)BuildingType.Academy && building.Level == 9)
                        {
                            TrackingHelper.trackEvent(15);
                        }
                        if (building.FType == (int)BuildingType.Academy && building.Level == 10)
                        {
                            TrackingHelper.trackEvent(10);
                        }
                    }
                        break;
                    case NotificationType.SELF_SCIENCE_START:
                        if (pars != null)
                        {
                            // Params index 0 is the science id, reported as a research-start quest
                            // event.
                            int scienceId = pars.getInt(0);
                            QuestHelper.generateQuestEvent((int)QuestType.RESEARCH, (int)QuestAction.START, "0", null, null, scienceId.ToString(), null);
                        }
                        break;
                    case NotificationType.SCIENCE_FINISHED:
                        if (pars != null)
                        {
                            // Params are city id, science id and reached level; the science id
                            // selects the display name.
                            int cityId = pars.getInt(0);
                            int sId = pars.getInt(1);
                            int sLevel = pars.getInt(2);
                            string sName = GameStateStatic.sciencesDict[sId].GetName();
                            // The popup is shown only for the player's own city, but the quest
                            // event below is raised for any city.
                            if (cityId == GameState.selfCityId)
                            {
                                string msg = String.Format(Localization.Get("SCIENCE_FINISHED"), GameState.selfCity.Name, sName);
                                Controls.get<NotificationControl>().SetMessage(msg, string.Empty).ShowControl();
                            }
                            QuestHelper.generateQuestEvent((int)QuestType.RESEARCH, (int)QuestAction.DONE, sId.ToString(), null, null, cityId.ToString(), null);
                        }
                        break;
                    case NotificationType.SELF_UNIT_BUILT:
                        SoundPlayerFunctions.PlaySound(5);
                        QuestHelper.generateQuestEvent((int)QuestType.ARMY, (int)QuestAction.RECRUIT, "0", "0", null, GameState.selfCityId.ToString(), null);
                        break;
                    case NotificationType.SELF_WAGGON_RETURN:
                        SoundPlayerFunctions.PlaySound(10);
                        break;
                    case NotificationType.SELF_TROOP_ARRIVAL:
                        if (pars != null)
                        {
                            int sourceId = pars.getInt(0);
                            int destId = pars.getInt(1);
                            int missionType = pars.getInt(2);
                            // The arrival sound plays only when the destination is the player's
                            // own city.
                            if (destId == GameState.selfCityId)
                            {
                                SoundPlayerFunctions.PlaySound(10);
                            }
                        }
                        break;
                    case NotificationType.SELF_TROOP_RETURN:
                        if (pars != null)
                        {
                            SoundPlayerFunctions.PlaySound(10);
                            int sourceId = pars.getInt(0);
                            int destId = pars.getInt(1);
                            int missionType = pars.getInt(2);
                            // For troops back from a dungeon, an attack quest event is raised only
                            // while the tutorial is unfinished.
                            if (missionType == (int)MissionType.BACK_FROM_DUNGEON)
                            {
                                bool isTutorialFinished = QuestHelper.isTutorialFinished();
                                if (!isTutorialFinished)
                                {
                                    QuestHelper.generateQuestEvent((int)QuestType.ARMY, (int)QuestAction.ATTACK, missionType.ToString(), sourceId.ToString(), destId.ToString(), null, null);
                                }
                            }
                        }
                        break;
                    case NotificationType.HERO_CRAFT_FINISH:
                        SoundPlayerFunctions.PlaySound(5);
                        break;
                    case NotificationType.HERO_GET_LEVEL:
                        if (pars != null)
                        {
                            int heroId = pars.getInt(0);
                            int oldHeroLvl = pars.getInt(1);
                            QuestHelper.generateQuestEvent((int)QuestType.CREW, (int)QuestAction.LEVEL_UP, heroId.ToString(), null, null, null, null);
                            // The level-up popup is held back during the tutorial, while the quest
                            // event above is raised regardless.
                            if (QuestHelper.isTutorialFinished())
                            {
                                Controls.get<HeroLevelUpControl>().SetOldLevel(oldHeroLvl).ShowControl();
                            }
                        }
                        break;
                    case NotificationType.USER_OPEN_CLAN_PRIZE:
                        // data holds a prize object whose "items" value is itself a JSON array
                        // string; only its first element is used, and crystals, chest id and item
                        // level default to 0 when missing.
                        JSONObject jsonPrize = JSONObject.FromString(data);
                        int crystalsCount = 0;
                        int chestId = 0;
                        int itemId = 0;
                        int chestCount = 0;
                        int itemLevel = 0;
                        if (jsonPrize.has("crystals"))
                        {
                            crystalsCount = jsonPrize.getInt("crystals");
                        }
                        if (jsonPrize.has("items"))
                        {
                            string itemList = jsonPrize.getString("items");
                            if (itemList != null)
                            {
                                JSONArray jsonArray = JSONArray.FromString(itemList);
                                if (jsonArray != null)
                                {
                                    JSONObject jsonObject = jsonArray.getObject(0);
                                    if (jsonObject.has("premium_item_id") && jsonObject.has("count"))
                                    {
                                        chestCount = jsonObject.getInt("count");
                                        itemId = jsonObject.getInt("premium_item_id");
                                        if (jsonObject.has("chest_id"))
                                        {
                                            chestId = jsonObject.getInt("chest_id");
                                        }
                                        if (jsonObject.has("level"))
                                        {
                                            itemLevel = jsonObject.getInt("level");
                                        }
                                        var OAOControl = Controls.get<OnlineAwardOpening>();
                                        // The award window is hidden before being set up for the
                                        // clan prize and shown again.
                                        OAOControl.HideControl();
                                        OAOControl.SetWindowForClanPrize(chestId, itemId, chestCount, crystalsCount, itemLevel).ShowControl();
                                    }
                                }
                            }
                        }
                        break;
                    case NotificationType.CLANMATE_BUILDING_FINISH:
                        // Only a player in a clan (positive clan id) asks for refreshed clan info.
                        if (GameState.selfClanId > 0)
                        {
                            WrapperHelper.wrapperRequest((int)RequestType.GET_CLAN_INFO, GameState.selfClanId.ToString());
                        }
                        break;
                    case NotificationType.CLANMATE_SCIENCE_FINISH:
                        //One or more of your clanmates have successfully researched
                        if (GameState.selfClanId > 0)
                        {
                            WrapperHelper.wrapperRequest((int)RequestType.GET_CLAN_INFO, GameState.selfClanId.ToString());
                        }
                        break;
                    case NotificationType.CLAN_UPDATE_CLAN_ATTACKS:
                        JSONObject jsonUpdateClanAttacks = JSONObject.FromString(data);
                        // Without "mass" nothing is shown; a missing initiator name or destination
                        // leaves that placeholder filled with an empty string.
                        if (jsonUpdateClanAttacks.has("mass"))
                        {
                            JSONObject jsonData = jsonUpdateClanAttacks.getJSONObject("mass");
                            string clanmateName = string.Empty;
                            string destination = string.Empty;
                            if (jsonData.has("initiator_user_name"))
                            {
                                clanmateName = jsonData.getString("initiator_user_name");
                            }
                            if (jsonData.has("dest_city_name"))
                            {
                                destination = DALBELIXHelper.translitString(jsonData.getString("dest_city_name"));
                            }
                            string clanMessage = string.Format(Localization.Get("PLAYER_REQUESTS_ASSISTANCE_IN_CLAN_ATTACK"), clanmateName, destination);
                            Controls.get<NotificationControl>().SetMessage(clanMessage, string.Empty).ShowControl();
                        }
                        break;
                    case NotificationType.CLAN_SEND_NEED_HELP:
                        JSONObject jAssistance = JSONObject.FromString(data);
                        int coord = jAssistance.getInt("coord");
                        int userId = jAssistance.getInt("userId");
                        int assistCityId = jAssistance.getInt("cityId");
                        // The location comes packed in one integer: x is coord / 10000 and y is
                        // coord % 1000, so 1230456 gives x 123 and y 456.
                        int x = coord / 10000;
                        int y = coord % 1000;
                        string login = jAssistance.getString("login");
                        string cityName = jAssistance.getString("name");
                        string location = cityName + " [" + x + "," + y + "]";
                        // The player who asked for help gets no prompt; every other player gets an
                        // assistance popup whose action targets the requesting city.
                        if (GameState.selfUserId != userId)
                        {
                            var asscast = Controls.get<AssistantSmallControl>();
                            asscast.Set(2
                                      , String.Format(Localization.Get("REINFORCEMENT_NEED"), login, location)
                                      , Localization.Get("SEND_REINFORCE"), null);
                            asscast.SetAction(6, assistCityId).ShowControl();
                        }
                        break;
                    case NotificationType.USER_VIP_LEVEL_UPGRADED:
                        // Params index 0 is the new VIP level; the popup appears only when it
                        // exceeds the level stored on the client.
                        int newUserVip = pars.getInt(0);
                        if (newUserVip > VipExt.currentUserVipLevel)
                        {
                            Controls.get<VipLevelUpControl>().ShowControl();
                        }
                        break;
                    case NotificationType.PRISON_CHANGED:
                        MyConn.GetHeroUserListByPrisonCityId(GameState.selfCityId);
                        break;
                    case NotificationType.DAILY_QUEST_WILL_START:
                        int questId = pars.getInt(0);
                        // Params are the quest id and its start time, with -1 used as a special
                        // time value.
                        long time = pars.getInt(1);
                        // The first notice for a quest stores its time; later notices overwrite
                        // only when the stored value or the new time is -1, so stored 500 and new
                        // 700 stays 500, new -1 becomes -1, and a later 800 then replaces the -1.
                        if (! UserDailyQuestHelper.dailyQuestAutoStartTimeDict.ContainsKey(questId))
                        {
                            UserDailyQuestHelper.dailyQuestAutoStartTimeDict.Add(questId, time);
                        }
                        else
                        {
                            if (UserDailyQuestHelper.dailyQuestAutoStartTimeDict[questId] == -1)
                            {
                                UserDailyQuestHelper.dailyQuestAutoStartTimeDict[questId] = time;
                            }
                            if (time == -1)
                            {
                                UserDailyQuestHelper.dailyQuestAutoStartTimeDict[questId] = time;
                            }
                        }
                        var DQC = Controls.get<DailyQuestsControl>();
                        // The daily quest window is refreshed only while it is active and enabled.
                        if (DQC.isActiveAndEnabled)
                        {
                            DQC.UpdateControl();
                        }
                        break;
                    case NotificationType.CLAN_INVITE_ACCEPT:
                        JSONObject jMessage = JSONObject.FromString(data);
                        string message = Localization.Get("YOU_JOINED_TO_CLAN");
                        // The clan name is appended only when data carries a non-null "clanName".
                        if (! jMessage.isNull("clanName"))
                        {
                            message = message + " " + jMessage.getString("clanName");
                        }
                        Controls.get<NotificationControl>().SetMessage(message).ShowControl();
                        break;
                    case NotificationType.ALIEN_SEND_MESSAGE:
                        break;
                    case NotificationType.USER_GOT_CLAN_UPDATES:
                        // Clan updates refresh both the member list and the clan info, and only
                        // for a player in a clan.
                        if (GameState.selfClanId > 0)
                        {
                            MyConn.GetClanMembersByClanId(GameState.selfClanId);
                            WrapperHelper.wrapperRequest((int)RequestType.GET_CLAN_INFO, GameState.selfClanId.ToString());
                        }
                        break;
            }
        }

        /// <summary>
        /// Expects an object with "mcode" and "marr", where "marr" is a JSON string holding one
        /// text per locale code and an optional "variables" object.
        /// </summary>
        public static void raiseEMessage(string emessageJson)
        {
            try
            {
                string locale = Localization.GetLocale();
                string text = string.Empty;

                JSONObject jent = JSONObject.FromString(emessageJson);
                if (jent.has("mcode") && jent.has("marr"))
                {
                    string key = jent.getString("mcode");
                    string emsg = jent.getString("marr");

                    JSONObject jvar = JSONObject.FromString(emsg);

                    // Without an entry for the current locale, text stays empty and an empty
                    // notification is still shown.
                    if (jvar.has(locale))
                    {
                        text = jvar.getString(locale);

                        if (jvar.has("variables"))
                        {
                            JSONObject variables = jvar.getJSONObject("variables");
                            // Each variable name is replaced literally in the text, by the value
                            // itself for strings and numbers or by its current-locale entry for
                            // objects; other value kinds leave the name in place. For example
                            // "Reach %city%" with {"%city%":"Harbor"} becomes "Reach Harbor".
                            foreach (string variableName in variables.getKeys())
                            {
                                if (variables.isString(variableName) || variables.isNumber(variableName))
                                {
                                    text = text.Replace(variableName, variables.getString(variableName));
                                }
                                else
                                {
                                    if (variables.isObject(variableName))
                                    {
                                        text = text.Replace(variableName, variables.getJSONObject(variableName).getString(locale));
                                    }
                                }
                            }
                        }
                    }
                    Controls.get<NotificationControl>().SetMessage(text).ShowControl();
                }
            }
            catch (Exception e)
            {
                // Unlike raiseNotificationMessage, a failure here is logged before the message is
                // dropped.
                Log.e("ServerNotification", "Error in notification parse", e);
                // something wrong -> partially skip message
            }
        }
    }
}
