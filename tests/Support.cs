/*
 * These helpers serve the tests. They wait for a condition by polling, find a loopback port with
 * nothing listening, and read a host value by name. A TextWriter keeps each printed line, and a
 * loopback TCP listener accepts one client, reads lines and writes text in Latin-1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Example;
using Xunit;

namespace Tests
{
    internal static class Support
    {
        /// <summary>
        /// Tests the condition every 20 ms, once before any timing, so an already-true condition
        /// returns at once. It returns false after more than `seconds`, which lets tests assert
        /// that something never happens.
        /// </summary>
        public static bool Eventually(Func<bool> condition, int seconds = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    return false;
                }
                Thread.Sleep(20);
            }
            return true;
        }

        // A port on 127.0.0.1 where nothing listens.
        public static ushort ClosedPort()
        {
            using Peer closed = new Peer();
            // The port is read while bound. Leaving the using block stops the listener, so nothing
            // listens there afterwards.
            return closed.Port;
        }

        public static string Value(this Host host, string name)
        {
            // A name never set gives null rather than throwing, and tests compare against null.
            return host.Values.TryGetValue(name, out string value) ? value : null;
        }
    }

    // What the example prints, a line at a time.
    internal sealed class Recorder : TextWriter
    {
        private readonly List<string> lines = new List<string>();

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public List<string> Lines
        {
            // Returns a copy made under the lock, so callers can enumerate it while WriteLine adds
            // from other threads.
            get { lock (lines) return new List<string>(lines); }
        }

        public override void WriteLine(string value)
        {
            lock (lines) lines.Add(value);
        }
    }

    // The far end of the TCP client: a listener of the test's own on 127.0.0.1.
    internal sealed class Peer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and the Port property reads the chosen one
        /// back.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient client;
        private StreamReader reader;

        public Peer()
        {
            listener.Start();
        }

        public ushort Port
        {
            get { return (ushort)((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Accept()
        {
            Task<TcpClient> accepted = listener.AcceptTcpClientAsync();
            Assert.True(accepted.Wait(10000), "the client did not connect");
            client = accepted.Result;
            // ReadLine then fails after 10 s instead of blocking forever.
            client.ReceiveTimeout = 10000;
            // Latin-1 maps each byte to one char, so bytes pass through unchanged in both
            // directions.
            reader = new StreamReader(client.GetStream(), Encoding.Latin1);
        }

        public string ReadLine()
        {
            return reader.ReadLine();
        }

        public void Write(string text)
        {
            client.GetStream().Write(Encoding.Latin1.GetBytes(text));
        }

        public void Dispose()
        {
            // The client is null when Accept never ran.
            client?.Dispose();
            listener.Stop();
        }
    }
}
