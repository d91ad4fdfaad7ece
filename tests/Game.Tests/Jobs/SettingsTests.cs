using System.Collections.Generic;
using System.IO;
using dalbelix.data;
using dalbelix.integration;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>J38: settings kept in the player's prefs; account binding with no network signed in.</summary>
    [Collection("Engine")]
    public class SettingsTests
    {
        [Fact]
        public void ChangedSettingIsReadBackByTheNextSession()
        {
            string prefs = PlayerPrefs.path;
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var settings = new Settings();
                Assert.True(settings.Music && settings.Sound);
                settings.Music = false;
                var next = new Settings();
                Assert.Equal((false, true), (next.Music, next.Sound));
            }
            finally
            {
                PlayerPrefs.path = prefs;
            }
        }

        [Fact]
        public void SignInWithNoNetworkAccountLeavesTheGameAccountUnbound()
        {
            PlayerLoop.Reset();
            var calls = new List<string>();
            synelix.ExternalInterface.SetHandler((method, args, cb, async) => { calls.Add(method); if (cb != null) cb(1, null); });
            try
            {
                SocialLogin.Initialize();
                PlayerLoop.RunFrame();
                foreach (string network in new[] { "facebook", "googleplus", "odnoklassniki" })
                    SocialLogin.Login(network);
                PlayerLoop.RunFrame();
                Assert.False(SocialLogin.isMapped());
                Assert.DoesNotContain("MapAccount", calls);
            }
            finally
            {
                synelix.ExternalInterface.SetHandler(null);
            }
        }
    }
}
