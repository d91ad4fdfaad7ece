/*
 * Holds the local player's identity (user, hero, current city, capital, clan, clan member) and
 * server id as ids on a MonoBehaviour singleton, and resolves them on demand against static entity
 * lists. Login runs as a fixed sequence: StartLoadLoginData clears all state,
 * SetLoginStructuresCount records how many structures to expect, ParseLoginDynamicData is called
 * once per structure to note which sources arrived and parse them, and FinishLoadLoginData checks
 * that every self entity can be found before committing the user and server ids. After login,
 * DynamicData either parses updates right away or queues them, and UpdateSelfs keeps the clan ids
 * in step with the user record. Generic helpers delete entries from lists or dictionaries whose
 * int properties, found by reflection from snake_case field names, match given values, and publish
 * the deleted ids.
 */
using dalbelix.communication;
using dalbelix.data.model;
using dalbelix.uiControllers.leaderboard;
using dalbelix.uiGameObjects.cityPanel;
using KHAppAndGame.Scripts.Helpers.Account;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DALBELIX;
using dalbelix.controllers;
using dalbelix.devhelper.console;
using dalbelix.uiGameObjects.market;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace dalbelix.data
{
public partial class GameState: MonoBehaviour
{

/// <summary>
/// Started in OnEnable; its milliseconds times 0.001 give the seconds shown in every timing line
/// written to _sb.
/// </summary>
private Stopwatch _sw;

    #region global modification fields
    public static int marketType = 0;
    public static int partnerType = 0;
    public static int globalId = 0;
    #endregion
    
    /// <summary>
    /// A value of 0 or below means "not known yet"; every accessor below treats it that way and
    /// falls back to a default or 0. It is set only at the very end of a successful
    /// FinishLoadLoginData.
    /// </summary>
    private int _selfUserId;
    /// <summary>
    /// -1 means no server has been chosen; it is committed together with _selfUserId when login
    /// finishes.
    /// </summary>
    private int _serverId = -1;
    private int _selfHeroId;
    private int _selfCityId;
    private int _selfCapitalCityId;
    private int _selfClanId;
    private int _selfClanMemberId;
    
    private ServerTime _serverTime;

    /// <summary>
    /// Static login bookkeeping, reset by StartLoadLoginData. The _hasLogin flags record that a
    /// data source arrived; the Valid flags record that the matching id was found in the parsed
    /// lists.
    /// </summary>
    private static bool _hasLoginUser, _hasLoginCity, _hasLoginHeroUser, _hasLoginClan, _hasLoginClanMember;
    private static int _loginDataStructuresCount, _loginDataStructuresParsed,
        _loginUserId, _loginClanId, _loginCapitalCityId, _loginCurrentCityId;
    private static bool _loginCapitalCityValid, _loginCurrentCityValid, _loginHeroUserValid, _loginClanValid, _loginClanMemberValid;

    private const int MAP_INEXISTENT_KEY = -999;
    private const int SECTOR_SIZE = 101;
    public const int change_type_user_logins = 0;
    public const int change_type_user_titles = 1;
    public const int change_type_user_doms = 2;
    public const int change_type_clan_names = 3;
    public const int change_type_clan_leaders = 4;
    public const int change_type_city_names = 5;
    public const int change_type_city_attacks = 6;
    public const int change_type_city_captures = 7;
    public const int change_type_city_owners = 8;
    public const int change_type_city_clans = 9;
    public const int change_type_city_imgs = 10;
    public const int change_type_map_can_build = 11;
    public const int change_type_map_object_type = 12;
    public const int change_type_map_object_id = 13;
    public const int change_type_tap_center = 14;
    public const int change_type_npc_cities = 15;

    private static string _sval;
    private static int _ival, _int1, _int2;



    /// <summary>
    /// Receives DynamicData passed with queue = true instead of parsing it; emptied when a new
    /// login starts.
    /// </summary>
    private List<DynamicData> _queue = new List<DynamicData>();

    /// <summary>
    /// Null before OnEnable and after OnDisable, so static members check it before use.
    /// </summary>
    public static GameState instance
    {
        get
        {
            return _instance;
        }
    }


    /// <summary>
    /// Registers this component as the singleton and creates fresh time, settings and timing-log
    /// objects; a second enabled GameState would replace the first as the instance.
    /// </summary>
    private void OnEnable()
    {
        _instance = this;
        _sw = Stopwatch.StartNew();

        _serverTime = new ServerTime();
        settings = new Settings();
        _sb = new StringBuilder();
        _sb?.AppendFormat("{0} OnEnable\n", 0.001d * _sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Clears the singleton first, so static accessors fall back to defaults, then saves the
    /// settings.
    /// </summary>
    private void OnDisable()
    {
        _instance = null;
        _sb?.AppendFormat("{0} OnDisable\n", 0.001d * _sw.ElapsedMilliseconds);
        if (settings != null) settings.Save();
    }

    /// <summary>
    /// Defaults.User is returned only when no id is set. With an id set, List.Find returns the
    /// default value of User when no entry matches, and that need not equal Defaults.User.
    /// </summary>
    public static User selfUser
    {
        get
        {
            if (_instance == null || _instance._selfUserId <= 0) return Defaults.User;
            return usersList.Find(user => user.Id == _instance._selfUserId);
        }
    }

    public static int selfUserId
    {
        get
        {
            // Returns 0 both when no instance exists and when the id is unset, so callers can test
            // for 0 alone.
            return _instance != null && _instance._selfUserId > 0 ? _instance._selfUserId : 0;
        }
    }

    public static HeroUser selfHero
    {
        get
        {
            if (_instance == null || _instance._selfHeroId <= 0) return Defaults.HeroUser;
            return heroUsersList.Find(hero => hero.Id == _instance._selfHeroId);
        }
    }

    public static int selfHeroId
    {
        get
        {
            return _instance != null && _instance._selfHeroId > 0 ? _instance._selfHeroId : 0;
        }
    }

    public static City selfCity
    {
        get
        {
            if (_instance == null || _instance._selfCityId <= 0) return Defaults.City;
            return citysList.Find(city => city.Id == _instance._selfCityId);
        }
    }

    public static int selfCityId
    {
        get
        {
            return _instance != null && _instance._selfCityId > 0 ? _instance._selfCityId : 0;
        }
    }

    public static City selfCapitalCity
    {
        get
        {
            if (_instance == null || _instance._selfCapitalCityId <= 0) return Defaults.City;
            return citysList.Find(city => city.Id == _instance._selfCapitalCityId);
        }

    }

    public static int selfCapitalCityId
    {
        get
        {
            return _instance != null && _instance._selfCapitalCityId > 0 ? _instance._selfCapitalCityId : 0;
        }
    }

    public static Clan selfClan
    {
        get
        {
            if (_instance == null || _instance._selfClanId <= 0) return Defaults.Clan;
            return clansList.Find(clan => clan.Id == _instance._selfClanId);
        }
    }

    public static ClanMember selfClanMember
    {
        get
        {
            if (_instance == null || _instance._selfClanMemberId <= 0) return Defaults.ClanMember;
            return clanMembersList.Find(clanMember => clanMember.Id == _instance._selfClanMemberId);
        }
    }

    public static int selfClanMemberId
    {
        get
        {
            return _instance != null && _instance._selfClanMemberId > 0 ? _instance._selfClanMemberId : 0;
        }
    }

    public static int selfClanId
    {
        get
        {
            return _instance != null && _instance._selfClanId > 0 ? _instance._selfClanId : 0;
        }
    }

    public static double currentServerTime
    {
        get
        {
            // Passes the stored server id to ServerTime; before login finishes that id is still
            // -1. With no instance it falls back to the static ServerTime.UtcNow.
            return _instance != null && _instance._serverTime != null ? _instance._serverTime.getUtcNow(_instance._serverId) : ServerTime.UtcNow;
        }
    }

    public static int serverId
    {
        get
        {
            return _instance != null ? _instance._serverId : -1;
        }
    }


    /// <summary>
    /// Called with incoming update data. When user records are present, a change of the player's
    /// clan id triggers a map refresh in map mode. The new clan id is then adopted; if the player
    /// has no clan, the clan, the member id and the whole clan member list are cleared. Example:
    /// stored clan 5, user now has ClanId 0, so both ids become 0 and the list is emptied. If the
    /// same data also holds clan members, FindIndex then searches an empty list, gets -1 and keeps
    /// the member id at 0.
    /// </summary>
    public static void UpdateSelfs(DynamicData data)
    {
        if (data.UserLength > 0)
        {
            if (selfUser.ClanId != _instance._selfClanId)
            {
                if (GameController.CurrentMode == GameMode.Map) GlobalMapController.getInstance().updateMap();
            }
            if (selfUser.ClanId > 0)
            {
                _instance._selfClanId = selfUser.ClanId;
            }
            else
            {
                _instance._selfClanId = 0;
                _instance._selfClanMemberId = 0;
                clanMembersList.Clear();
            }
        }

        if (data.ClanMemberLength > 0)
        {
            int index = clanMembersList.FindIndex(x => x.UserId == selfUserId);
            if (index >= 0)
            {
                _instance._selfClanMemberId = clanMembersList[index].Id;
            }
            else
            {
                _instance._selfClanMemberId = 0;
            }
        }
    }

    //login data

    public static bool StartLoadLoginData()
    {
        // Begins a login pass and returns false only when no instance exists.
        if (_instance == null) return false;
        _sb?.AppendFormat("{0} StartLoadLoginData\n", 0.001d * _instance._sw.ElapsedMilliseconds);

        _hasLoginUser = _hasLoginCity = _hasLoginHeroUser = _hasLoginClan = _hasLoginClanMember = false;
        _loginCapitalCityValid = _loginCurrentCityValid = _loginHeroUserValid = _loginClanValid = _loginClanMemberValid = false;
        // -1 can never equal the parsed counter, which starts at 0 and only grows, so
        // FinishLoadLoginData fails unless SetLoginStructuresCount was called.
        _loginDataStructuresCount = -1;
        _loginDataStructuresParsed = 0;

        // Self ids are cleared so accessors return defaults while login data is loading.
        _instance._serverId = -1;
        _instance._selfUserId = 0;
        _instance._selfCityId = 0;
        _instance._selfCapitalCityId = 0;
        _instance._selfHeroId = 0;
        _instance._selfClanId = 0;
        _instance._selfClanMemberId = 0;

        _instance._queue.Clear();

        return true;
    }

    public static bool SetLoginStructuresCount(int count)
    {
        if (_instance == null) return false;
        // FinishLoadLoginData compares this value with the number of ParseLoginDynamicData calls
        // that passed the index check.
        _loginDataStructuresCount = count;
        _sb?.AppendFormat("{0} SetLoginStructuresCount = {1}\n", 0.001d * _instance._sw.ElapsedMilliseconds, count);
        return true;
    }

    public static bool ParseLoginDynamicData(DynamicData data)
    {
        if (_instance == null) return false;
        // Data without an index entry is rejected before counting, so it leaves the structure
        // count short.
        if (data.IndexLength <= 0) return false;
        var timeStart = _instance._sw.ElapsedMilliseconds;
        var i = data.Index(0);
        // The first index selects the data source; values the enum does not define are mapped to
        // 0.
        switch ((DALBELIXDataSources)(Enum.IsDefined(typeof(DALBELIXDataSources), i) ? i: 0))
        {
            case DALBELIXDataSources.User:
            {
                // The login ids are copied from the first User record only.
                if (data.UserLength > 0)
                {
                    User user = data.User(0).GetValueOrDefault();
                    _loginUserId = user.Id;
                    _loginClanId = user.ClanId;
                    _loginCapitalCityId = user.Capital;
                    _loginCurrentCityId = user.MainCity;
                    _hasLoginUser = true;
                }
                break;
            }
            case DALBELIXDataSources.City:
            {
                if (data.CityLength > 0)
                {
                    _hasLoginCity = true;
                }
                break;
            }
            case DALBELIXDataSources.HeroUser:
            {
                if (data.HeroUserLength > 0)
                {
                    _hasLoginHeroUser = true;
                }
                break;
            }
            case DALBELIXDataSources.Clan:
            {
                // Clan and clan member sources count as present even with zero records, so a
                // player without a clan can still finish login.
                _hasLoginClan = true;
                break;
            }
            case DALBELIXDataSources.ClanMember:
            {
                _hasLoginClanMember = true;
                break;
            }
        }

        // Counted for every source that got past the index check, including unknown sources, empty
        // records and failed parses.
        _loginDataStructuresParsed++;

        var result = _instance.Parse(data, false);
        // Log line format: start second, duration in seconds, parse result, data source.
        _sb?.AppendFormat("{0} +{1} [{2}] {3} \n", 0.001d * timeStart,
            0.001d * (_instance._sw.ElapsedMilliseconds - timeStart),
            result, (DALBELIXDataSources)(Enum.IsDefined(typeof(DALBELIXDataSources), i) ? i : 0));
        return result;
    }

    /// <summary>
    /// Checks run in order and return false at the first gap. Ids set before a failure stay set,
    /// but user and server ids are committed only when every check passes, so selfUser stays at its
    /// default after a failure.
    /// </summary>
    public static bool FinishLoadLoginData(int serverId)
    {
        if (_instance == null) return false;
        if (!_hasLoginUser) return false;
        if (!_hasLoginCity) return false;
        for (int i = 0; i < citysList.Count; i++)
        {
            City city = citysList[i];
            // The else-if means a city that is both capital and main city only sets the capital.
            // For example, with capital 10 and main city 10, the current-city flag stays false and
            // the fallback below sets _selfCityId to 10.
            if (city.Id == _loginCapitalCityId)
            {
                _instance._selfCapitalCityId = _loginCapitalCityId;
                _loginCapitalCityValid = true;
            }
            else if (city.Id == _loginCurrentCityId)
            {
                _instance._selfCityId = _loginCurrentCityId;
                _loginCurrentCityValid = true;
            }
        }

        if (!_loginCapitalCityValid)
        {
            // After one successful finish _sb is null, so later messages go to the Unity error log
            // instead.
            if (_sb != null)
                _sb.AppendFormat("{0} FinishLoadLoginData. cant select capital for user!!!\n", 0.001d * _instance._sw.ElapsedMilliseconds);
            else
                Debug.LogError("cant select capital for user");
            return false;
        }

        if (!_loginCurrentCityValid)
        {
            _instance._selfCityId = _instance._selfCapitalCityId; //select capital in case main city not found
            if (_sb != null)
                _sb.AppendFormat("{0} FinishLoadLoginData. current city not found. selecting the capital\n", 0.001d * _instance._sw.ElapsedMilliseconds);
            else
                Debug.LogError("current city not found. selecting the capital");
        }

        if (!_hasLoginHeroUser) return false;
        // Takes the first hero whose UserId is the login user.
        for (int i = 0; i < heroUsersList.Count; i++)
        {
            HeroUser heroUser = heroUsersList[i];
            if (heroUser.UserId == _loginUserId)
            {
                _instance._selfHeroId = heroUser.Id;
                _loginHeroUserValid = true;
                break;
            }
        }
        if (!_loginHeroUserValid) return false;

        if (!_hasLoginClan) return false;
        // A clan id of 0 or below means no clan and is accepted without a lookup; otherwise that
        // clan must be among the parsed clans.
        if (_loginClanId > 0)
        {
            for (int i = 0; i < clansList.Count; i++)
            {
                if (clansList[i].Id == _loginClanId)
                {
                    _instance._selfClanId = _loginClanId;
                    _loginClanValid = true;
                    break;
                }
            }
        }
        else
        {
            _loginClanValid = true;
        }
        if (!_loginClanValid) return false;

        if (!_hasLoginClanMember) return false;
        // Same rule for the member record: it is looked up by user id only when the player belongs
        // to a clan.
        if (_loginClanId > 0)
        {
            for (int i = 0; i < clanMembersList.Count; i++)
            {
                ClanMember clanMember = clanMembersList[i];
                if (clanMember.UserId == _loginUserId)
                {
                    _instance._selfClanMemberId = clanMember.Id;
                    _loginClanMemberValid = true;
                    break;
                }
            }
        }
        else
        {
            _loginClanMemberValid = true;
        }
        if (!_loginClanMemberValid) return false;

        // Even with every entity found, login fails unless exactly the announced number of
        // structures was parsed.
        if (_loginDataStructuresCount != _loginDataStructuresParsed) return false;



        // Committed last so that the self accessors start resolving only after a complete login.
        _instance._serverId = serverId;
        _instance._selfUserId = _loginUserId;

        // Writes the whole timing log once and then drops the builder, which makes every later
        // _sb?. call do nothing until the next OnEnable.
        if (_sb != null)
        {
            _sb.AppendFormat("{0} FinishLoadLoginData\n", 0.001d * _instance._sw.ElapsedMilliseconds);
            Debug.Log(_sb.ToString());
            _sb = null;
        }

        return true;
    }

    /// <summary>
    /// With queue set, the data is only stored and true is returned without parsing; otherwise it
    /// is parsed at once and the parse result is returned.
    /// </summary>
    public static bool DynamicData(DynamicData data, bool queue = false)
    {
        if (_instance == null) return false;
        if (queue)
        {
            _instance._queue.Add(data);
            return true;
        }
        return _instance.Parse(data, true);
    }
    
    /// <summary>
    /// Turns snake_case into PascalCase: "CLAN_ID" becomes "clan_id", then "clan id", then "Clan
    /// Id", then "ClanId".
    /// </summary>
    private static string convertToPascalCase(string text)
    {
        TextInfo myTI = CultureInfo.InvariantCulture.TextInfo;
        return myTI.ToTitleCase(text.ToLower().Replace("_", " ")).Replace(" ", string.Empty);
    }
    
    /// <summary>
    /// AND filter: an item is removed only if, for every key naming an existing property of T, the
    /// property's value is in that key's list. Keys with no matching property are ignored, so an
    /// empty filter removes everything. Example: {"clan_id":[3], "rank":[1,2]} removes an item with
    /// ClanId 3 and Rank 2 but keeps ClanId 3 and Rank 4. Properties are unboxed with (int), so
    /// they must be int.
    /// </summary>
    private void deleteListDataWithAnd<T>(Dictionary<string, List<int>> fieldsToDelete, ref List<T> list, string fkName, DALBELIXDataSources dataSource, bool publish)
    {
        List<T> newList = new List<T>();
        List<int> idsToDelete = new List<int>();
        foreach (T cObj in list)
        {
            var validForDeletion = true;
            foreach (var key in fieldsToDelete.Keys)
            {
                if (key != null)
                {
                    var casedKey = convertToPascalCase(key);
                    if (typeof(T).GetProperty(casedKey) != null && !fieldsToDelete[key].Contains((int)typeof(T).GetProperty(casedKey).GetValue(cObj, null)))
                    {
                        validForDeletion = false;
                        break;
                    }
                }
            }
            // Removed items are left out of newList; the id to publish is read from the fkName
            // property only when publishing.
            if (!validForDeletion)
                newList.Add(cObj);
            else if (publish)
                idsToDelete.Add((int)typeof(T).GetProperty(fkName).GetValue(cObj, null));
        }
        // Replaces the caller's list through ref; any other reference to the old list still sees
        // the old contents.
        list = newList;
        
        if (publish)
        {
            foreach (var id in idsToDelete)
            {
                DALBELIXPublisher.instance.Publish(dataSource, id);
            }
        }
    }
    
    /// <summary>
    /// Same AND rule as the list version, but the dictionary key is the published id. Keys are
    /// gathered first and removed afterwards because removing entries while enumerating Keys
    /// throws.
    /// </summary>
    private void deleteDictDataWithAnd<T>(Dictionary<string, List<int>> fieldsToDelete, ref Dictionary<int, T> dict, DALBELIXDataSources dataSource, bool publish)
    {
        List<int> idsToDelete = new List<int>();
        foreach (int dictKey in dict.Keys)
        {
            var validForDeletion = true;
            T cObj = dict[dictKey];
            foreach (var key in fieldsToDelete.Keys)
            {
                if (key != null)
                {
                    var casedKey = convertToPascalCase(key);
                    if (typeof(T).GetProperty(casedKey) != null && !fieldsToDelete[key].Contains((int)typeof(T).GetProperty(casedKey).GetValue(cObj, null)))
                    {
                        validForDeletion = false;
                        break;
                    }
                }
            }
            if (validForDeletion)
                idsToDelete.Add(dictKey);
        }

        foreach (var id in idsToDelete)
        {
            dict.Remove(id);
            if (publish)
            {
                DALBELIXPublisher.instance.Publish(dataSource, id);
            }
        }
    }
    
    /// <summary>
    /// OR filter: an item is removed if any key's property value is in its list. Here a match sets
    /// validForDeletion to false, and false means remove. Example: {"clan_id":[3], "rank":[1]}
    /// removes items with ClanId 3 or Rank 1; an empty filter removes nothing.
    /// </summary>
    private void deleteListDataWithOr<T>(Dictionary<string, List<int>> fieldsToDelete, ref List<T> list, string fkName, DALBELIXDataSources dataSource, bool publish)
    {
        List<T> newList = new List<T>();
        List<int> idsToDelete = new List<int>();
        foreach (T cObj in list)
        {
            var validForDeletion = true;
            foreach (var key in fieldsToDelete.Keys)
            {
                if (key != null)
                {
                    var casedKey = convertToPascalCase(key);
                    if (typeof(T).GetProperty(casedKey) != null && fieldsToDelete[key].Contains((int)typeof(T).GetProperty(casedKey).GetValue(cObj, null)))
                    {
                        validForDeletion = false;
                    }
                }
            }
            if (validForDeletion)
                newList.Add(cObj);
            else if (publish)
                idsToDelete.Add((int)typeof(T).GetProperty(fkName).GetValue(cObj, null));
        }
        list = newList;
        
        if (publish)
        {
            foreach (var id in idsToDelete)
            {
                DALBELIXPublisher.instance.Publish(dataSource, id);
            }
        }
    }
    
    /// <summary>
    /// Dictionary form of the OR rule: keys whose entry matches any filter are collected, then
    /// removed, and each one is published if requested.
    /// </summary>
    private void deleteDictDataWithOr<T>(Dictionary<string, List<int>> fieldsToDelete, ref Dictionary<int, T> dict, DALBELIXDataSources dataSource, bool publish)
    {
        List<int> idsToDelete = new List<int>();
        foreach (int dictKey in dict.Keys)
        {
            var validForDeletion = true;
            T cObj = dict[dictKey];
            foreach (var key in fieldsToDelete.Keys)
            {
                if (key != null)
                {
                    var casedKey = convertToPascalCase(key);
                    if (typeof(T).GetProperty(casedKey) != null && fieldsToDelete[key].Contains((int)typeof(T).GetProperty(casedKey).GetValue(cObj, null)))
                    {
                        validForDeletion = false;
                    }   
                }
            }
            if (!validForDeletion)
                idsToDelete.Add(dictKey);
        }

        foreach (var id in idsToDelete)
        {
            dict.Remove(id);
            if (publish)
            {
                DALBELIXPublisher.instance.Publish(dataSource, id);
            }
        }
    }
}
}
