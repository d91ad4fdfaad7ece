/*
 * Stands in for both the socket factory and the socket. It hands itself out as every named
 * connection and keeps the callbacks the client registers. The test drives the server side through
 * Open and Receive, and every send is recorded in sent.
 */
using System;
using System.Collections.Generic;
using dalbelix.communication;

namespace Game.Tests.Network
{
    /// <summary>A connection that records what is sent and lets the test play the server's side.</summary>
    public class FakeWs : WsConnectionInterface, WsFactory
    {
        public readonly List<byte[]> sent = new List<byte[]>();
        public string url;
        public bool open;
        Action<bool> startStop;
        Action<byte[]> binary;

        public bool debug { get; set; }
        public WsConnectionInterface getNamedConnection(string name) { return this; }
        public void OnStartStop(Action<bool> cb) { startStop = cb; }
        public void OnError(Action<object> cb) { }
        public void OnBinary(Action<byte[]> cb) { binary = cb; }
        public void OnText(Action<string> cb) { }
        /// <summary>
        /// The URL callback fires synchronously here, so url is set as soon as StartConnection
        /// returns.
        /// </summary>
        public void StartConnection(GetUrl getUrl) { getUrl(u => url = u); }
        /// <summary>
        /// The stop callback fires only on a transition from open, so a second stop does nothing.
        /// </summary>
        public void StopConnection() { if (open) { open = false; startStop(false); } }
        /// <summary>
        /// Bytes are recorded even while the socket is closed, but the return value reports whether
        /// it was open.
        /// </summary>
        public bool SendBytes(byte[] data, Action<bool> cb) { sent.Add(data); return open; }
        public bool SendText(string data, Action<bool> cb) { return false; }
        public void SetDebug(bool value) { }
        public void SetStrategy(ReconnectStrategy strategy) { }
        public bool isOpen() { return open; }

        public void Open() { open = true; startStop(true); }
        /// <summary>
        /// OnBinary has to have been called first, or binary is still null.
        /// </summary>
        public void Receive(byte[] frame) { binary(frame); }
    }
}
