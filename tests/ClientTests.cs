using System.IO;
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
            Assert.True(Support.Eventually(() => host.Value("STATUS") == "2" && host.Value("CONNECTED_FB") == "1"));
            Assert.Equal(2, Host.Signal<AnalogInput>(host.Driver, "TCP_STATUS").UshortValue);

            host.Command("disconnect");
            Assert.Equal("0", host.Value("CONNECTED_FB"));
            Assert.Equal("5", host.Value("STATUS"));
        }
    }
}
