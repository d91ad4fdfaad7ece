using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameServer;
using Xunit;

namespace Game.Tests.Host
{
    /// <summary>
    /// The start as a player meets it: the host program against the server stand-in on a free port, driven
    /// through its standard input. The host runs as a process of its own, since the game's connection and
    /// state are one per process.
    /// </summary>
    public class StartTests
    {
        const string CityName = "Stand-in Keep";

        [Fact]
        public void PlayerReachesTheCityAndOpensTheHudWindows()
        {
            int port = FreePort();
            // The server's log goes to TextWriter.Null, so only the host's screen dumps are read.
            GameServer.Server server = new GameServer.Server(port, Path.Combine(AppContext.BaseDirectory, Store.FileName), TextWriter.Null);
            server.Start();
            try
            {
                using (Process host = StartHost(string.Format("ws://127.0.0.1:{0}/", port)))
                {
                    string screen = ScreenWhen(host, s => s.Contains(CityName) && s.Contains("FuelStoreAmount"), 90);
                    Assert.Contains("/CityName: label \"" + CityName + "\"", screen);
                    Assert.Matches("/FuelStoreAmount: label \".*800.*\"", screen);
                    Assert.Contains("ViewPortRight_instance1/ModeNormal/AllianceButton: button", screen);

                    // Each entry is "button:window": the part before the colon is clicked, and the
                    // part after it names the control whose close button must appear and then
                    // disappear.
                    foreach (string window in new[] { "AllianceButton:AllianceCreateControl", "MailButton:MailDialogControl", "MoreButton:MoreControl" })
                    {
                        string[] p = window.Split(':');
                        host.StandardInput.WriteLine("click " + p[0]);
                        Assert.Contains(p[1] + "_instance1/ControlCloseButton: button", ScreenWhen(host, s => s.Contains(p[1]), 10));
                        host.StandardInput.WriteLine("click ControlCloseButton");
                        ScreenWhen(host, s => !s.Contains(p[1]), 10);
                    }

                    host.StandardInput.WriteLine("quit");
                    // WaitForExit(20000) waits at most 20 seconds and returns false if the host is
                    // still running, which fails the assertion.
                    Assert.True(host.WaitForExit(20000));
                    Assert.Equal(0, host.ExitCode);
                }
            }
            finally
            {
                server.Stop();
            }
        }

        static int FreePort()
        {
            // Port 0 lets the system pick any free port, and the listener is stopped at once so
            // the server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process StartHost(string url)
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
            psi.ArgumentList.Add("--server");
            psi.ArgumentList.Add(url);
            Process p = Process.Start(psi);
            // Standard error is drained asynchronously into an empty handler, so the child does
            // not stall on a full error pipe while the test reads only standard output.
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>The first screen (asked for once a second) that passes the test, within the seconds given.</summary>
        static string ScreenWhen(Process host, Func<string, bool> test, int seconds)
        {
            string screen = null;
            for (int i = 0; i < seconds; i++)
            {
                host.StandardInput.WriteLine("screen");
                StringBuilder sb = new StringBuilder();
                string line;
                // An empty line ends one screen; a null at the end of the stream also ends the
                // loop, leaving whatever was read.
                while (!string.IsNullOrEmpty(line = host.StandardOutput.ReadLine()))
                    sb.AppendLine(line);
                screen = sb.ToString();
                if (test(screen))
                    return screen;
                host.StandardInput.WriteLine("wait 1");
            }
            // Assert.Fail throws, so the return after it is never reached.
            Assert.Fail("screen never became as expected:\n" + screen);
            return screen;
        }
    }
}
