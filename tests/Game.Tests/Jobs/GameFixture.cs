using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.map;
using dalbelix.quest;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>
    /// The whole game in this process, as the host runs it: the stand-in server on a free loopback port,
    /// the host's scene and platform, frames run until the city is shown with its HUD. Tests act through
    /// the host's player lines.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public GameServer.Server server;
        readonly StringWriter printed = new StringWriter();
        readonly StringWriter said = new StringWriter();
        readonly int port;
        public readonly Scene scene;
        public readonly Player player;

        public GameFixture() : this("en_US", null)
        {
        }

        /// <summary>
        /// The game logged in with the language (a locale such as "de_DE") as the user, the login name of one
        /// of the stand-in's players (null: its first player).
        /// </summary>
        internal GameFixture(string language, string user)
        {
            ResetGame();
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ScSocket.wsFactory = new WsClientFactory();
            Platform.Register(string.Format("ws://127.0.0.1:{0}/", port), language, user);
            scene = new Scene();
            player = new Player(scene, said);
            scene.Load();
            StartServer();
            Assert.True(RunUntil(() => GameController.CurrentMode == GameMode.City && GameState.selfCityId > 0
                && Screen().Contains(GameState.selfCity.Name), 60), Printed() + Screen());
            if (user != null && GameState.selfUser.Login != user)
            {
                string login = GameState.selfUser.Login;
                Dispose();
                Assert.Fail("logged in as " + login + ", not " + user);
            }
        }

        /// <summary>Starts a stand-in server (again) on the fixture's port.</summary>
        public void StartServer()
        {
            server = new GameServer.Server(port, Path.Combine(AppContext.BaseDirectory, GameServer.Store.FileName), printed);
            server.Start();
        }

        public void Click(string nameOrPath)
        {
            Do("click " + nameOrPath);
        }

        public void Type(string nameOrPath, string text)
        {
            Do("type " + nameOrPath + " " + text);
        }

        /// <summary>A player line and a frame after it; fails when its target is not on the screen.</summary>
        public void Do(string line)
        {
            said.GetStringBuilder().Clear();
            player.Execute(line);
            Assert.True(said.ToString().Length == 0, said.ToString() + Screen());
            Run(0);
        }

        /// <summary>
        /// The player's tap, through the engine's pointer, on the place of a map that shows the given point
        /// of the world.
        /// </summary>
        public void Tap(TouchController touch, Vector3 world)
        {
            Player.Tap(touch, world);
            Run(0);
        }

        public string Screen()
        {
            return player.Describe();
        }

        /// <summary>The HUD is on the screen, with no fade over it.</summary>
        public bool HudShown()
        {
            string screen = Screen();
            return screen.Contains("ViewPortRight") && !screen.Contains("SwitchStateControl");
        }

        public void Run(float seconds)
        {
            Player.Run(seconds);
        }

        /// <summary>What the server printed so far.</summary>
        public string Printed()
        {
            lock (server.output)
                return printed.ToString();
        }

        public bool ServerSaid(string text, double seconds = 10)
        {
            return RunUntil(() => Printed().Contains(text), seconds);
        }

        public static bool RunUntil(Func<bool> done, double seconds = 10)
        {
            Stopwatch sw = Stopwatch.StartNew();
            bool result;
            while (!(result = done()) && sw.Elapsed.TotalSeconds < seconds)
                Player.Run(0.05f);
            return result;
        }

        public void Dispose()
        {
            ResetGame();
            server.Stop();
        }

        /// <summary>
        /// Drops the connection and the scene another test left, and the game's static state of them.
        /// </summary>
        static void ResetGame()
        {
            MyConn.Shutdown();
            SetStatic(typeof(MyConn), "_instance", null);
            PlayerLoop.Reset();
            foreach (string field in new[] { "currentMode", "targetMode" })
                SetStatic(typeof(GameController), field, GameMode.NoMode);
            GameController.CurrentCityMode = CityMode.None;
            SetStatic(typeof(GameController), "targetCityMode", CityMode.Normal);
            GameController.CurrentCityId = -1;
            SetStatic(typeof(GameController), "targetCityId", -1);
            ControlManager.ClickTransparency = null;
            // The quest engine loads its file once per session, into the tables reloadQuestsFromFile empties.
            QuestHelper.isTutorialFileLoaded = false;
            QuestEventHandler.eventsToQuestCondition.Clear();
            QuestEventHandler.conditionToQuestCondition.Clear();
            QuestEventHandler.questConditionBlocks.Clear();
            QuestEventHandler.allFunctions.Clear();
            QuestEventHandler.questById.Clear();
            // A login adds its player's rows to those of the login before (in the game, a process has one login).
            foreach (FieldInfo f in typeof(GameState).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                if (f.GetValue(null) is System.Collections.IList rows && f.FieldType.IsGenericType
                    && f.FieldType.GetGenericArguments()[0].Namespace == typeof(dalbelix.data.model.User).Namespace)
                    rows.Clear();
            // The bank's positions are those of the session's static data.
            GameStateStatic.purchasePositionsDict.Clear();
            dalbelix.data.payment.PriceListNew.allKnownSKUs.Clear();
            // The store opens once, with the SKUs of the market of that time.
            SetStatic(typeof(synelix.MyIAPManager), "_instance", null);
            // The map's art catalogue is made once.
            foreach (FieldInfo f in typeof(MapImage).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                if (f.GetValue(null) is System.Collections.IDictionary table)
                    table.Clear();
            SetStatic(typeof(MapImage), "initDone", false);
            ((System.Collections.IList)typeof(ControlManager).GetField("VisibleStack", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
