/*
 * Checks two settings behaviours outside the shared game session: a settings change surviving a
 * quit and a fresh start, and social sign-in leaving the account unmapped when no network signs
 * in. The prefs test points PlayerPrefs at a throwaway temp file and starts two GameFixture
 * sessions in turn. The sign-in test swaps the external-interface handler and the error console,
 * and restores both in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dalbelix.data;
using dalbelix.integration;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>Settings kept in the player's prefs across a quit and a new start; account binding with no network signed in.</summary>
    [Collection("Engine")]
    public class SettingsTests
    {
        [Fact]
        public void ChangedSettingIsReadBackByTheNextSession()
        {
            // Kept so the finally block can put the real prefs path back.
            string prefs = PlayerPrefs.path;
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                using (GameFixture game = new GameFixture())
                {
                    // A fresh prefs file is expected to start with music on, so the later false
                    // can only come from this session's click.
                    Assert.True(GameState.settings.Music);
                    game.Click("MoreButton");
                    game.Click("SettingsButton");
                    game.Click("MusicOffButton");
                    game.Click("SettingsControl_instance1/ControlCloseButton");
                    // The second session can only read what this quit left in the temp file.
                    Player.Quit(game.scene);
                }
                // A new start: what was not written to the file is gone.
                PlayerPrefs.path = PlayerPrefs.path;
                // Sound was never touched, so it must come back as true alongside the music
                // switched off.
                using (GameFixture game = new GameFixture())
                    Assert.Equal((false, true), (GameState.settings.Music, GameState.settings.Sound));
            }
            finally
            {
                File.Delete(PlayerPrefs.path);
                PlayerPrefs.path = prefs;
            }
        }

        [Fact]
        public void SignInWithNoNetworkAccountLeavesTheGameAccountUnbound()
        {
            PlayerLoop.Reset();
            var calls = new List<string>();
            // Records every method name the game calls out to, and answers any callback with 1 and
            // no data.
            synelix.ExternalInterface.SetHandler((method, args, cb, async) => { calls.Add(method); if (cb != null) cb(1, null); });
            var log = new StringWriter();
            TextWriter console = Console.Error;
            try
            {
                SocialLogin.Initialize();
                PlayerLoop.RunFrame();
                // Redirected only after the first frame, so the log holds just what the logins
                // print.
                Console.SetError(log);
                foreach (string network in new[] { "facebook", "googleplus", "odnoklassniki", "vkontakte" })
                    SocialLogin.Login(network);
                PlayerLoop.RunFrame();
                Assert.False(SocialLogin.isMapped());
                Assert.DoesNotContain("MapAccount", calls);
                // the VK button's network has its sign-in, which answers not signed in
                Assert.Contains("[SocialLogin] not signed in with vkontakte", log.ToString());
            }
            finally
            {
                // Both are restored even on a failed assertion, so later tests in the Engine
                // collection keep the real console and no handler.
                Console.SetError(console);
                synelix.ExternalInterface.SetHandler(null);
            }
        }
    }
}
