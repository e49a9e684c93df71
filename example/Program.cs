// The start: Example ADDRESS PORT [USERNAME_CALL USERNAME PASSWORD_CALL PASSWORD], then typed commands.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // && binds tighter than ||, so with fewer than two arguments the count test is already
            // true and args[1] is never read. A port outside 0-65535, such as 70000, fails the
            // parse and exits with 2.
            if (args.Length != 2 && args.Length != 6 || !ushort.TryParse(args[1], out ushort port))
            {
                Console.Error.WriteLine("usage: Example ADDRESS PORT [USERNAME_CALL USERNAME PASSWORD_CALL PASSWORD]");
                return 2;
            }
            // args[2..] is empty for two arguments and holds the four credentials for six, which
            // matches Host's count check.
            Host host = new Host(Console.Out, args[0], port, args[2..]);
            string line;
            // End of input makes ReadLine return null, which ends the loop.
            while ((line = Console.ReadLine()) != null)
            {
                host.Command(line);
            }
            return 0;
        }
    }
}
