/*
 * These facts share one PolledDevice through an xUnit class fixture, built once for the whole
 * class. They check that the first poll sends its gets in order and that the device's starting
 * replies become the expected host values. Most facts read values directly without waiting,
 * because the fixture already waited for the channel-list reply. The last fact also changes
 * NDI_LINK[2] and the device's source, and facts running after it see that change.
 */
using System.IO;
using System.Linq;
using Example;
using GaldeLioDevice;
using Xunit;

namespace Tests
{
    // The example joined to the device stand-in in its starting state, once the first poll has been answered.
    public sealed class PolledDevice
    {
        /// <summary>
        /// The host connects to whatever port this device reports.
        /// </summary>
        public readonly Device Device = new Device(0);
        public readonly Host Host;

        public PolledDevice()
        {
            Host = new Host(TextWriter.Null, "127.0.0.1", (ushort)Device.Port);
            // The channel-list get comes last in the poll, so a list size of 4 means the first
            // poll has been handled.
            Assert.True(Support.Eventually(() => Host.Value("ITEMLISTSIZE") == "4"), "the first poll was not answered");
        }
    }

    public class DriverTests : IClassFixture<PolledDevice>
    {
        private readonly Device device;
        private readonly Host host;

        public DriverTests(PolledDevice polled)
        {
            device = polled.Device;
            host = polled.Host;
        }

        /// <summary>
        /// Builds name[1] to name[count], e.g. VIDEO_SIGNAL[1] to VIDEO_SIGNAL[8]. Unset entries
        /// come back as null.
        /// </summary>
        private string[] Values(string name, int count)
        {
            return Enumerable.Range(1, count).Select(i => host.Value(name + "[" + i + "]")).ToArray();
        }

        [Fact]
        public void PollSendsTheElevenGetsInOrder()
        {
            string[] poll =
            {
                "GET VIDIN_SIG ALL", "GET SW ALL", "GET MV_ENABLE", "GET UART_MODE", "GET STANDBY", "GET MV_LAYOUT",
                "GET MV_WIN_SRC", "GET VIDOUT_CONNECT ALL", "GET HDCP OUT1", "GET NDI_IN_SRC ALL", "GET NDI_SCAN_CHN_LIST TX",
            };
            // This is an in-order subsequence check. Received may hold other lines, and later
            // polls, between or after the expected gets. Each expected line is matched only after
            // the one before it.
            int next = 0;
            foreach (string line in device.Received)
            {
                if (next < poll.Length && line == poll[next])
                {
                    next++;
                }
            }
            Assert.True(poll.Length == next, string.Join("|", device.Received));
        }

        [Fact]
        public void SwitchedInputGivesVidout()
        {
            Assert.Equal("2", host.Value("VIDOUT"));
        }

        [Fact]
        public void InputSignalsGiveVideoSignal()
        {
            Assert.Equal(new[] { "1", "1", "0", "0", "1", "0", "0", "0" }, Values("VIDEO_SIGNAL", 8));
        }

        [Fact]
        public void MultiviewLayoutWindowsAndEnableGiveFeedback()
        {
            // Only mode 1 has been written, so modes 2 to 6 are null.
            Assert.Equal(new[] { "1", null, null, null, null, null }, Values("MULTIVIEW_MODE", 6));
            // Skip(1) drops the first poll's opening GET VIDIN_SIG ALL, and TakeWhile stops at the
            // next poll's start. Two MV_WIN_SRC gets within the first poll means one came from the
            // poll and one extra was sent after the layout reply.
            Assert.True(Support.Eventually(() => device.Received.Skip(1).TakeWhile(line => line != "GET VIDIN_SIG ALL")
                .Count(line => line == "GET MV_WIN_SRC") == 2), "no GET MV_WIN_SRC after the layout");
            // The extra get's reply may arrive after the fixture was ready, so this waits for
            // window 4.
            Assert.True(Support.Eventually(() => host.Value("MULTIVIEW_WINSRC[4]") != null));
            Assert.Equal(new[] { "1", "6", "0", "4" }, Values("MULTIVIEW_WINSRC", 4));
            Assert.Equal("1", host.Value("MULTIVIEW_FB"));
        }

        [Fact]
        public void UartHdcpAndOutputConnectionsGiveFeedback()
        {
            Assert.Equal("1", host.Value("UART_MODE_COM"));
            Assert.Equal("1", host.Value("HDCP_OUT"));
            Assert.Equal("1", host.Value("HDMIOUTFB"));
            Assert.Equal("0", host.Value("USBOUTFB"));
        }

        [Fact]
        public void ChannelListGivesListItems()
        {
            Assert.Equal("4", host.Value("ITEMLISTSIZE"));
            Assert.Equal(new[] { "CAM 1", "CAM 2", "STUDIO PC", "CAM 3" }, Values("LISTITEM__DOLLAR__", 4));
        }

        [Fact]
        public void DecodersGiveNdiLinkAndAPickedChannelIsSet()
        {
            Assert.Equal(new[] { "CAM 2", "NONE", "NONE", "NONE" }, Values("NDI_LINK", 4));

            // Picking decoder 2 and then item 3 (STUDIO PC) sets NDI_LINK[2] at once. The matching
            // SET reaches the device over TCP later, so that check waits.
            host.Command("ndi 2");
            host.Command("item 3");
            Assert.Equal("STUDIO PC", host.Value("NDI_LINK[2]"));
            Assert.True(Support.Eventually(() => device.Received.Contains("SET NDI_IN_SRC 2 STUDIO PC")));
        }
    }
}
