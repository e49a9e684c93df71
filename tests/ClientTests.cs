/*
 * Checks the client against a local peer socket: the connection status and feedback it shows, the
 * first line it sends on connecting, commands dropped while disconnected, received lines split and
 * passed on one at a time, login prompts answered, and a refused connect. The STATUS values
 * checked match the TCP client's codes: 2 once connected, 5 after a local disconnect and 3 when a
 * connect fails.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Crestron.Logos.SplusObjects;
using Example;
using Xunit;

namespace Tests
{
    public class ClientTests
    {
        [Fact]
        public void ConnectFollowsTheSocketAndDisconnectDropsIt()
        {
            using Peer peer = new Peer();
            Host host = new Host(TextWriter.Null, "127.0.0.1", peer.Port);
            peer.Accept();
            // The connect runs on a background task, so this check is polled through
            // Support.Eventually instead of being made once.
            Assert.True(Support.Eventually(() => host.Value("STATUS") == "2" && host.Value("CONNECTED_FB") == "1"));
            // The same status must also reach the driver's TCP_STATUS analog input, not only the
            // host's STATUS value.
            Assert.Equal(2, Host.Signal<AnalogInput>(host.Driver, "TCP_STATUS").UshortValue);

            host.Command("disconnect");
            // No polling here: the disconnect must have updated the feedback and status by the
            // time Command returns.
            Assert.Equal("0", host.Value("CONNECTED_FB"));
            Assert.Equal("5", host.Value("STATUS"));
        }

        [Fact]
        public void TxIsSentWhileConnected()
        {
            using Peer peer = new Peer();
            new Host(TextWriter.Null, "127.0.0.1", peer.Port);
            peer.Accept();
            // The client must send this poll on its own as soon as it connects, with nothing sent
            // by the peer first.
            Assert.Equal("GET VIDIN_SIG ALL", peer.ReadLine());
        }

        [Fact]
        public void TxIsDroppedWhileDisconnected()
        {
            using Peer peer = new Peer();
            Host host = new Host(TextWriter.Null, "127.0.0.1", peer.Port);
            peer.Accept();
            host.Command("disconnect");
            host.Command("ndi 1");
            host.Command("item 1");
            // The command is still built on TX while disconnected.
            Assert.Equal("SET NDI_IN_SRC 1 \r\n", host.Value("TX"));

            host.Command("connect");
            peer.Accept();
            // The first line after reconnecting is the poll again, so the SET built while
            // disconnected was never queued and sent later.
            Assert.Equal("GET VIDIN_SIG ALL", peer.ReadLine());
        }

        [Fact]
        public void LinesInOnePacketLeaveOnRxOneAtATimeInOrder()
        {
            using Peer peer = new Peer();
            Recorder output = new Recorder();
            new Host(output, "127.0.0.1", peer.Port);
            peer.Accept();
            // The third line is split across two writes with a pause between them, so its first
            // half waits in the buffer while the first two lines are already whole.
            peer.Write("LINE 1\r\nLINE 2\r\nLI");
            Thread.Sleep(300);
            peer.Write("NE 3\r\n");
            Assert.True(Support.Eventually(() => output.Lines.Count(line => line.StartsWith("RX")) == 3));
            // Each line keeps its CR LF, which the recorded output shows as the escaped text \r\n.
            Assert.Equal(new[] { "RX = LINE 1\\r\\n", "RX = LINE 2\\r\\n", "RX = LINE 3\\r\\n" }, output.Lines.Where(line => line.StartsWith("RX")));
        }

        [Fact]
        public void PromptsAreAnsweredWithTheCredentials()
        {
            using Peer peer = new Peer();
            // The prompts come in pairs with their answers: "login:" is answered with NAME and
            // "password:" with SECRET.
            Host host = new Host(TextWriter.Null, "127.0.0.1", peer.Port, "login:", "NAME", "password:", "SECRET");
            peer.Accept();
            // The driver's poll may start between the prompts: its GETs are passed over.
            string Answer()
            {
                string line = peer.ReadLine();
                // The recursion skips any number of GET lines until the first line that isn't one.
                return line.StartsWith("GET ") ? Answer() : line;
            }
            // The prompt is written without a line ending, so the client must answer it without
            // waiting for CR LF.
            peer.Write("login:");
            Assert.Equal("NAME", Answer());
            peer.Write("password:");
            Assert.Equal("SECRET", Answer());
            peer.Write("WELCOME\r\n");
            Assert.True(Support.Eventually(() => host.Value("RX") == "WELCOME\r\n"));
        }

        [Fact]
        public void ConnectWhereNothingListensFails()
        {
            // No Peer is created here, so nothing accepts the connection: STATUS should turn to 3
            // while CONNECTED_FB stays 0.
            Host host = new Host(TextWriter.Null, "127.0.0.1", Support.ClosedPort());
            Assert.True(Support.Eventually(() => host.Value("STATUS") == "3"));
            Assert.Equal("0", host.Value("CONNECTED_FB"));
        }
    }
}
