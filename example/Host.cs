// The host's part, which a SIMPL program and a touch panel do on a control processor: it creates the GaldeLio
// driver and the TCP client, sets their parameters, joins them, holds CONNECT high, prints every output when
// its value changes, and takes the panel's commands.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_GALDELIO;
using UserModule_MISAZA;

namespace Example
{
    public class Host
    {
        public readonly UserModuleClass_GALDELIO Driver;
        public readonly UserModuleClass_MISAZA Client;
        /// <summary>
        /// Last value printed per output, keyed by field name or by name[index] for array elements;
        /// Print checks it to skip repeats.
        /// </summary>
        public readonly ConcurrentDictionary<string, string> Values = new ConcurrentDictionary<string, string>();
        private readonly TextWriter output;

        // credentials: USERNAME_CALL USERNAME PASSWORD_CALL PASSWORD, or none.
        public Host(TextWriter output, string address, ushort port, params string[] credentials)
        {
            this.output = output;
            Driver = new UserModuleClass_GALDELIO("GALDELIO", "1", CrestronStringEncoding.eEncodingASCII);
            Client = new UserModuleClass_MISAZA("TCP_CLIENT", "2", CrestronStringEncoding.eEncodingASCII);
            Driver.LogosSplusInitialize();
            Client.LogosSplusInitialize();

            Signal<UShortParameter>(Driver, "POLL").Value = 1;
            Signal<UShortParameter>(Driver, "POLLINTERVAL").Value = 1000;
            Signal<StringParameter>(Client, "ADDRESS").Value = address;
            Signal<UShortParameter>(Client, "PORT").Value = port;
            Signal<StringParameter>(Client, "DELIMITER").Value = "\r\n";
            // Credentials are applied only when exactly four are given; any other count leaves
            // USE_CREDENTIALS at the value the module starts with. USERNAME and PASSWORD get the
            // same "\r\n" as DELIMITER, but the two call strings do not.
            if (credentials.Length == 4)
            {
                Signal<UShortParameter>(Client, "USE_CREDENTIALS").Value = 1;
                Signal<StringParameter>(Client, "USERNAME_CALL").Value = credentials[0];
                Signal<StringParameter>(Client, "USERNAME").Value = credentials[1] + "\r\n";
                Signal<StringParameter>(Client, "PASSWORD_CALL").Value = credentials[2];
                Signal<StringParameter>(Client, "PASSWORD").Value = credentials[3] + "\r\n";
            }

            // Every output of both modules gets a print handler first; then three joins forward
            // driver TX to client TX, client RX into the driver's RX buffer, and client STATUS to
            // driver TCP_STATUS.
            Hear(Driver);
            Hear(Client);
            StringInput clientTx = Signal<StringInput>(Client, "TX");
            Signal<StringOutput>(Driver, "TX").Changed += value => clientTx.Drive(value);
            BufferInput driverRx = Signal<BufferInput>(Driver, "RX");
            Signal<StringOutput>(Client, "RX").Changed += value => driverRx.Drive(value);
            AnalogInput tcpStatus = Signal<AnalogInput>(Driver, "TCP_STATUS");
            Signal<AnalogOutput>(Client, "STATUS").Changed += value => tcpStatus.Drive(value);

            // Parameters and handlers are all in place before FunctionMain runs, so any output a
            // module raises on start is already printed and forwarded.
            Driver.FunctionMain(null);
            Client.FunctionMain(null);
            Command("connect");
        }

        /// <summary>
        /// Reads the non-public instance field of exactly this name and casts it to T. An unknown
        /// name makes GetField return null, so GetValue throws; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        public static T Signal<T>(SplusObject module, string name)
        {
            return (T)module.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
        }

        // sync, ndi N, item N, connect, disconnect
        public void Command(string line)
        {
            // Splitting with RemoveEmptyEntries ignores extra spaces. A blank line gives no words,
            // so it is invalid and falls to the usage text.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int number = 0;
            bool valid = words.Length == 1 || (words.Length == 2 && int.TryParse(words[1], out number));
            DigitalInput connect = Signal<DigitalInput>(Client, "CONNECT");
            // The switch key joins the first word with the word count. For example, "item 7" gives
            // key "item 2" with number 7, which is in 1-50, so LISTITEM[7] is pulsed. "sync now"
            // gives "sync 2" and falls to default, and so does "SYNC", because matching is
            // case-sensitive.
            switch (valid ? words[0] + " " + words.Length : "")
            {
                case "sync 1":
                    Pulse(Signal<DigitalInput>(Driver, "SYNC"));
                    break;
                case "ndi 2" when number >= 1 && number <= 4:
                    Pulse(Signal<InOutArray<DigitalInput>>(Driver, "NDILINKFB")[number]);
                    break;
                case "item 2" when number >= 1 && number <= 50:
                    Pulse(Signal<InOutArray<DigitalInput>>(Driver, "LISTITEM")[number]);
                    break;
                case "connect 1":
                    connect.Drive(1);
                    break;
                case "disconnect 1":
                    connect.Drive(0);
                    break;
                default:
                    output.WriteLine("commands: sync, ndi N (1-4), item N (1-50), connect, disconnect");
                    break;
            }
        }

        /// <summary>
        /// Driving 1 then 0 gives a rising and a falling edge and leaves the input low.
        /// </summary>
        private static void Pulse(DigitalInput input)
        {
            input.Drive(1);
            input.Drive(0);
        }

        /// <summary>
        /// Each enumerable field has its elements named field[1], field[2] and so on, and the field
        /// itself is also passed on. Values that are not outputs, including null, match no case and
        /// are ignored.
        /// </summary>
        private void Hear(SplusObject module)
        {
            foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                object signal = field.GetValue(module);
                if (signal is IEnumerable array)
                {
                    int index = 1;
                    foreach (object item in array)
                    {
                        Hear(field.Name + "[" + index++ + "]", item);
                    }
                }
                Hear(field.Name, signal);
            }
        }

        /// <summary>
        /// Only numeric and string outputs are printed; each handler captures its own name.
        /// </summary>
        private void Hear(string name, object signal)
        {
            switch (signal)
            {
                case NumericOutput numeric:
                    numeric.Changed += value => Print(name, value.ToString());
                    break;
                case StringOutput serial:
                    serial.Changed += value => Print(name, value);
                    break;
            }
        }

        private void Print(string name, string value)
        {
            // The first value for a name is always printed, and an unchanged value is dropped.
            // Values is updated before writing. CR and LF are escaped, so a value of "OK\r\n"
            // prints as OK\r\n on a single line.
            if (Values.TryGetValue(name, out string previous) && previous == value)
            {
                return;
            }
            Values[name] = value;
            output.WriteLine(name + " = " + value.Replace("\r", "\\r").Replace("\n", "\\n"));
        }
    }
}
