// Stand-in for a GaldeLio video switcher: a plain TCP server on 127.0.0.1 that answers the driver's text
// commands, one a line ending in CR LF, from a state kept in memory, and prints each line that it gets.
// Start: GaldeLioDevice PORT
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GaldeLioDevice
{
    public class Device
    {
        // Each entry answers as one line, "KEY VALUE"; GET KEY asks for one, GET KEY ALL for all under KEY.
        private readonly Dictionary<string, string> state = new Dictionary<string, string>
        {
            ["VIDIN_SIG IN1"] = "YES",
            ["VIDIN_SIG IN2"] = "YES",
            ["VIDIN_SIG IN3"] = "NO",
            ["VIDIN_SIG IN4"] = "NO",
            ["VIDIN_SIG NDI1"] = "YES",
            ["VIDIN_SIG NDI2"] = "NO",
            ["VIDIN_SIG NDI3"] = "NO",
            ["VIDIN_SIG NDI4"] = "NO",
            ["SW"] = "IN2 OUT1",
            ["MV_ENABLE"] = "ON",
            ["UART_MODE"] = "COM",
            ["STANDBY"] = "OFF",
            ["MV_LAYOUT"] = "FULLSCREEN",
            ["MV_WIN_SRC"] = "WIN1 IN1 WIN2 NDI2 WIN3 NONE WIN4 IN4",
            ["VIDOUT_CONNECT OUT1"] = "CONN",
            ["VIDOUT_CONNECT USB"] = "DISCONN",
            ["HDCP OUT1"] = "ON",
            ["NDI_IN_SRC 1"] = "CAM 2",
            ["NDI_IN_SRC 2"] = "",
            ["NDI_IN_SRC 3"] = "",
            ["NDI_IN_SRC 4"] = "",
        };
        public readonly List<string> Channels = new List<string> { "CAM 1", "CAM 2", "STUDIO PC", "CAM 3" };
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
        private readonly TcpListener listener;

        public Device(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(Accept);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Set(string key, string value)
        {
            lock (state)
            {
                state[key] = value;
            }
        }

        public static void Main(string[] args)
        {
            Device device = new Device(int.Parse(args[0]));
            Console.WriteLine("GaldeLio device stand-in listening on 127.0.0.1:" + device.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.Latin1);
                try
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        Console.WriteLine(line);
                        Received.Enqueue(line);
                        await stream.WriteAsync(Encoding.Latin1.GetBytes(Answer(line)));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private string Answer(string line)
        {
            StringBuilder reply = new StringBuilder();
            lock (state)
            {
                string[] words = line.Split(' ');
                if (line == "GET NDI_SCAN_CHN_LIST TX")
                {
                    Channels.ForEach(channel => reply.Append("NDI_SCAN_CHN_LIST TX " + channel + "\r\n"));
                }
                else if (words[0] == "GET" && words.Length > 1)
                {
                    bool all = words[^1] == "ALL";
                    string key = string.Join(' ', words[1..(all ? ^1 : ^0)]);
                    foreach (KeyValuePair<string, string> entry in state)
                    {
                        if (entry.Key == key || all && entry.Key.StartsWith(key + " "))
                        {
                            reply.Append((entry.Key + " " + entry.Value).TrimEnd() + "\r\n");
                        }
                    }
                }
                else if (words.Length > 3 && words[0] == "SET" && words[1] == "NDI_IN_SRC" && state.ContainsKey("NDI_IN_SRC " + words[2]))
                {
                    string key = "NDI_IN_SRC " + words[2];
                    state[key] = string.Join(' ', words[3..]);
                    reply.Append((key + " " + state[key]).TrimEnd() + "\r\n");
                }
            }
            return reply.ToString();
        }
    }
}
