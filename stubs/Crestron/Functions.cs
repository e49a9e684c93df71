// Stand-in for Crestron.Logos.SplusLibrary, the SIMPL+ function library of Crestron's processor runtime:
// the functions that the two modules call, with SIMPL+ semantics (1-based strings, 0 for "not found").
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static int Find(string needle, string source)
        {
            return needle.Length == 0 ? 0 : source.IndexOf(needle, System.StringComparison.Ordinal) + 1;
        }

        public static int FindNoCase(string needle, string source)
        {
            return needle.Length == 0 ? 0 : source.IndexOf(needle, System.StringComparison.OrdinalIgnoreCase) + 1;
        }

        public static string Remove(string needle, CrestronString source)
        {
            int position = Find(needle, source);
            return position == 0 ? "" : Remove(position - 1 + needle.Length, source);
        }

        public static string Remove(int count, CrestronString source)
        {
            string text = source;
            count = System.Math.Clamp(count, 0, text.Length);
            source.UpdateValue(text.Substring(count));
            return text.Substring(0, count);
        }

        public static string Mid(string source, int start, int length)
        {
            if (start < 1 || start > source.Length || length <= 0)
            {
                return "";
            }
            return source.Substring(start - 1, System.Math.Min(length, source.Length - start + 1));
        }

        public static int Length(string source)
        {
            return source.Length;
        }

        public static int Atoi(string source)
        {
            int value = 0;
            int i = 0;
            while (i < source.Length && !char.IsAsciiDigit(source[i]))
            {
                i++;
            }
            while (i < source.Length && char.IsAsciiDigit(source[i]))
            {
                value = value * 10 + (source[i++] - '0');
            }
            return value;
        }

        public static void ClearBuffer(CrestronString source)
        {
            source.UpdateValue("");
        }

        public static bool TestForTrue(int value)
        {
            return value != 0;
        }

        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        public static int GetLastModifiedArrayIndex(SignalEventArgs args)
        {
            return args.ArrayIndex;
        }

        /// <summary>
        /// This stub always returns 0, whereas the SIMPL+ call returns a negative code when the
        /// request fails.
        /// </summary>
        public static int SocketConnectClient(SplusTcpClient client, string address, ushort port, ushort retry)
        {
            client.Connect(address, port, retry == 1);
            return 0;
        }

        public static int SocketDisconnectClient(SplusTcpClient client)
        {
            client.Disconnect();
            return 0;
        }

        public static int SocketSend(SplusTcpClient client, string data)
        {
            return client.Send(data);
        }
    }
}
