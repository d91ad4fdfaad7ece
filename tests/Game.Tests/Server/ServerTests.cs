/*
 * Tests that the client's connection logs in to a local `StandIn` server and then exchanges a
 * wrapper request with it. `LoginFixture` picks a free loopback port and starts the server on it
 * with a data file from the test output directory. It then gives the platform `Login` handler a
 * token naming that port and runs player-loop frames until the client has a user id and a
 * connection. `ServerTests` shares that one fixture, so both facts use the same logged-in session.
 * `Dispose` shuts the connection, clears its static instance, stops the server and resets the
 * player loop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.communication.scclient;
using dalbelix.data;
using UnityEngine;
using Xunit;
using StandIn = GameServer.Server;

namespace Game.Tests.Server
{
    /// <summary>
    /// The client's own connection logs in to the stand-in server on loopback, as the program does: the
    /// platform hands it a PlayMode token naming the server, the player loop runs its frames.
    /// </summary>
    public class LoginFixture : IDisposable
    {
        /// <summary>
        /// Collects what the server prints; the facts pass it as the assertion message, so a
        /// failure shows the server's output.
        /// </summary>
        public readonly StringWriter printed = new StringWriter();
        public readonly StandIn server;
        public readonly MyConn conn;

        public LoginFixture()
        {
            PlayerLoop.Reset();
            new GameObject("GameState").AddComponent<GameState>();
            // Binding port 0 lets the operating system choose a free loopback port; the probe is
            // stopped so the server can bind that same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StandIn(port, Path.Combine(AppContext.BaseDirectory, GameServer.Store.FileName), printed);
            server.Start();

            // The token's only server URL is a websocket address on the chosen port, so the
            // connection can reach only this server.
            string token = "{\"sub\":\"player\",\"token_type\":2,\"server_id\":1,\"wrapper_id\":1,\"lang\":\"en_US\",\"server_urls\":[\"ws://127.0.0.1:" + port + "/\"]}";
            // Only `Login` calls are answered, with status 0 and the token; other methods never
            // get a callback.
            synelix.ExternalInterface.SetHandler((method, args, cb, async) => { if (method == "Login") cb(0, token); });
            ScSocket.wsFactory = new WsClientFactory();
            // One connection per process: drop one another test class left behind.
            MyConn.Shutdown();
            // Setting the private static `_instance` to null makes `instance()` build a new
            // connection instead of returning the one just shut down.
            typeof(MyConn).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            conn = MyConn.instance();
            // The constructor ignores `RunUntil`'s result; if login times out, the first fact
            // fails on `isConnected` and shows the server output.
            RunUntil(() => GameState.selfUserId > 0 && MyConn.isConnected());
        }

        /// <summary>
        /// Checks `done` before each frame, so it returns true at once without running a frame if
        /// the condition already holds. Otherwise it runs one frame, sleeps 5 ms and checks again
        /// until `done` holds or `seconds` (20 by default) pass, then returns the last check.
        /// </summary>
        public static bool RunUntil(Func<bool> done, double seconds = 20)
        {
            Stopwatch sw = Stopwatch.StartNew();
            bool result;
            while (!(result = done()) && sw.Elapsed.TotalSeconds < seconds)
            {
                PlayerLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            return result;
        }

        /// <summary>
        /// The connection is shut down and its instance cleared before the server stops, and then
        /// the player loop is reset.
        /// </summary>
        public void Dispose()
        {
            MyConn.Shutdown();
            typeof(MyConn).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            server.Stop();
            PlayerLoop.Reset();
        }
    }

    /// <summary>
    /// Every test class in the `Network` collection runs one after another, never in parallel.
    /// </summary>
    [Collection("Network")]
    public class ServerTests : IClassFixture<LoginFixture>
    {
        readonly LoginFixture f;

        public ServerTests(LoginFixture f) { this.f = f; }

        [Fact]
        public void LoginReachesCityModeWithThePlayerOfTheDataFile()
        {
            Assert.True(MyConn.isConnected(), f.printed.ToString());
            // These ids and names must match the data file the server loads.
            Assert.Equal(1001, GameState.selfUserId);
            Assert.Equal("Player", GameState.selfUser.Login);
            Assert.Equal(2001, GameState.selfCityId);
            Assert.Equal("Stand-in Keep", GameState.selfCity.Name);
            Assert.Equal(12, GameState.cityBuildingsList.FindAll(b => b.CityId == 2001).Count);
        }

        [Fact]
        public void WrapperRequestIsPrintedAndFinishesTheAction()
        {
            // While the action for 10001 is in progress, a second `create` is refused. Retrying it
            // until it is accepted proves the first action finished once the server replied.
            Assert.True(Action_WRAPPER_ARMY_RETURN.create(10001));
            Assert.False(Action_WRAPPER_ARMY_RETURN.create(10002));
            Assert.True(LoginFixture.RunUntil(() => Action_WRAPPER_ARMY_RETURN.create(10002)), f.printed.ToString());
            Assert.Contains("wrapper 121 (session wrapper 1, rk ", f.printed.ToString());
            Assert.Contains("): 10001", f.printed.ToString());
        }
    }
}
