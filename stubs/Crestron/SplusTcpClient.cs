// Stand-in for the SIMPL+ TCP client of Crestron's processor runtime (Crestron.Logos.SplusObjects): a real
// TCP client that connects in the background, reports SIMPL+ socket status codes (0 not connected,
// 2 connected, 3 connection failed, 4 broken by the peer, 5 broken locally), hands received bytes to
// SocketRxBuf one character a byte, and with retry tries again every few seconds.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Crestron.Logos.SplusObjects
{
    public class SocketEventInfo
    {
        public readonly int SocketStatus;

        internal SocketEventInfo(int socketStatus)
        {
            SocketStatus = socketStatus;
        }
    }

    public class SocketHandlerWrapper
    {
        internal readonly Func<object, object> Handler;

        public SocketHandlerWrapper(Func<object, object> handler, bool runOnNewThread)
        {
            Handler = handler;
        }
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner)
        {
        }

        public bool ResolveHostName
        {
            get { return true; }
        }
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName { get; set; }
    }

    public class SplusTcpClient
    {
        private const int RetryMilliseconds = 5000;

        public readonly CrestronString SocketRxBuf;
        public readonly List<SocketHandlerWrapper> OnSocketReceive = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketStatus = new List<SocketHandlerWrapper>();
        private readonly int bufferSize;
        private CancellationTokenSource running;
        private TcpClient connection;
        private int status;

        public SplusTcpClient(int bufferSize, SplusObject owner)
        {
            this.bufferSize = bufferSize;
            SocketRxBuf = new CrestronString(CrestronStringEncoding.eEncodingASCII, bufferSize, owner);
        }

        internal void Connect(string address, int port, bool retry)
        {
            lock (SplusObject.RuntimeLock)
            {
                if (running != null)
                {
                    return;
                }
                running = new CancellationTokenSource();
                CancellationToken token = running.Token;
                Task.Run(() => Run(address, port, retry, token));
            }
        }

        internal void Disconnect()
        {
            lock (SplusObject.RuntimeLock)
            {
                if (running == null)
                {
                    return;
                }
                running.Cancel();
                running = null;
                connection?.Close();
                connection = null;
                status = 5;
                Raise(OnSocketStatus);
            }
        }

        internal int Send(string data)
        {
            lock (SplusObject.RuntimeLock)
            {
                if (status != 2)
                {
                    return -1;
                }
                try
                {
                    connection.GetStream().Write(Encoding.Latin1.GetBytes(data));
                    return data.Length;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        private async Task Run(string address, int port, bool retry, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                using (TcpClient client = new TcpClient())
                {
                    int broken = 3;
                    try
                    {
                        await client.ConnectAsync(address, port, token);
                        if (!Report(token, 2, client))
                        {
                            return;
                        }
                        broken = 4;
                        byte[] buffer = new byte[bufferSize];
                        int count;
                        while ((count = await client.GetStream().ReadAsync(buffer, token)) > 0)
                        {
                            lock (SplusObject.RuntimeLock)
                            {
                                if (token.IsCancellationRequested)
                                {
                                    return;
                                }
                                SocketRxBuf.UpdateValue(SocketRxBuf + Encoding.Latin1.GetString(buffer, 0, count));
                                Raise(OnSocketReceive);
                            }
                        }
                    }
                    catch (Exception) when (!token.IsCancellationRequested)
                    {
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    if (!Report(token, broken, null) || !retry)
                    {
                        return;
                    }
                }
                try
                {
                    await Task.Delay(RetryMilliseconds, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }
        }

        // Sets the status of a connection that has not been given up, and tells the module of a change.
        private bool Report(CancellationToken token, int newStatus, TcpClient client)
        {
            lock (SplusObject.RuntimeLock)
            {
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                connection = client;
                if (newStatus != status)
                {
                    status = newStatus;
                    Raise(OnSocketStatus);
                }
                return true;
            }
        }

        private void Raise(List<SocketHandlerWrapper> handlers)
        {
            foreach (SocketHandlerWrapper wrapper in handlers)
            {
                wrapper.Handler(new SocketEventInfo(status));
            }
        }
    }
}
