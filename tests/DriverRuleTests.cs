/*
 * These facts test driver rules that each need their own setup rather than the shared fixture.
 * Each one builds its own PolledDevice or Host. It then either changes what the device replies,
 * driving a "sync" so the driver polls again, or writes directly into the driver's RX buffer.
 * Support.Eventually polls the host's values until they match or time runs out.
 */
using System.IO;
using System.Linq;
using Crestron.Logos.SplusObjects;
using Example;
using GaldeLioDevice;
using Xunit;

namespace Tests
{
    public class DriverRuleTests
    {
        [Fact]
        public void SwitchedNdiNoneAndMultiviewGiveVidout()
        {
            PolledDevice polled = new PolledDevice();
            Host host = polled.Host;
            // Each pair is a source switched to OUT1 and the VIDOUT value it must produce, e.g.
            // NONE gives 9.
            foreach ((string source, string vidout) in new[] { ("NDI3", "7"), ("NONE", "9"), ("MV", "10") })
            {
                polled.Device.Set("SW", source + " OUT1");
                // The changed switch reply is only read on the next poll, which sync starts.
                host.Command("sync");
                Assert.True(Support.Eventually(() => host.Value("VIDOUT") == vidout), source + " did not give " + vidout);
            }
        }

        [Fact]
        public void AReplySplitAcrossTwoReceivesGivesVidout()
        {
            // Nothing listens on this port, so the only input the driver gets is what the test
            // drives into RX.
            Host host = new Host(TextWriter.Null, "127.0.0.1", Support.ClosedPort());
            BufferInput rx = Host.Signal<BufferInput>(host.Driver, "RX");
            // The reply arrives in two pieces that join into "SW IN4 OUT1". The VIDOUT of 4 must
            // come from the joined line once "\r\n" completes it. The assert runs straight after
            // without waiting, so the drives are expected to be handled at once.
            rx.Drive("SW IN");
            rx.Drive("4 OUT1\r\n");
            Assert.Equal("4", host.Value("VIDOUT"));
        }

        [Fact]
        public void NewLayoutTurnsThePreviousModeOff()
        {
            PolledDevice polled = new PolledDevice();
            Host host = polled.Host;
            polled.Device.Set("MV_LAYOUT", "QUAD");
            host.Command("sync");
            Assert.True(Support.Eventually(() => host.Value("MULTIVIEW_MODE[6]") == "1"));
            // By the time mode 6 reads 1, mode 1 must already have been cleared, so no wait is
            // needed here.
            Assert.Equal("0", host.Value("MULTIVIEW_MODE[1]"));
            Assert.Equal("10", host.Value("VIDOUT"));
        }

        [Fact]
        public void ChannelListStopsAt50()
        {
            Device device = new Device(0);
            // A fresh device already holds four channels, as the fixture's ITEMLISTSIZE of 4
            // shows. Adding CH 5 to CH 60 makes 60 channels. Keeping 50 gives the 4 originals plus
            // CH 5 to CH 50, so item 50 is CH 50.
            device.Channels.AddRange(Enumerable.Range(5, 56).Select(i => "CH " + i));
            Host host = new Host(TextWriter.Null, "127.0.0.1", (ushort)device.Port);
            // RX holding the CH 60 line shows the whole list has been received before the size is
            // checked.
            Assert.True(Support.Eventually(() => host.Value("RX") == "NDI_SCAN_CHN_LIST TX CH 60\r\n"));
            Assert.Equal("50", host.Value("ITEMLISTSIZE"));
            Assert.Equal("CH 50", host.Value("LISTITEM__DOLLAR__[50]"));
        }

        [Fact]
        public void NoPollWhileNotConnected()
        {
            Host host = new Host(TextWriter.Null, "127.0.0.1", Support.ClosedPort());
            Assert.True(Support.Eventually(() => host.Value("STATUS") == "3"));
            host.Command("sync");
            // Over two seconds TX must stay unset: a sync while not connected sends nothing.
            Assert.False(Support.Eventually(() => host.Value("TX") != null, 2));
        }

        [Fact]
        public void SyncPollsAgain()
        {
            PolledDevice polled = new PolledDevice();
            polled.Host.Command("sync");
            // Two channel-list gets means the first poll plus the one sync started. This allows up
            // to five seconds.
            Assert.True(Support.Eventually(() => polled.Device.Received.Count(line => line == "GET NDI_SCAN_CHN_LIST TX") == 2, 5));
        }
    }
}
