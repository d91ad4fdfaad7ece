/*
 * Declares enums for loader state, environment type, login method and loader language.
 */
using UnityEngine;

namespace local
{
    #region enums
    public enum LoaderState
    {
        /// <summary>
        /// Only Idle is set, so the others count up from it: NeedLogin is 1 and Logout is 5.
        /// </summary>
        Idle = 0, 
        NeedLogin, 
        TryLogin,
        Login,
        StartLogout,
        Logout
    }

    public enum EnvironmentType
    {
        dbg = 0,
        dev = 1,
        prod = 2
    }
    public enum LoginType
    {
        LoginByPassword = 0,
        LoginByGlobalId = 1
    };

    public enum LoaderLanguages
    {
        Russian = 0,
        English = 1,
        German = 2,
        French = 3,
        Portuguese = 4,
        Spanish = 5,
        Persian = 6
    }
    #endregion
}
