// Stand-in for Crestron.SimplSharp, the control processor's threading library: only the types and members
// that the two SIMPL+ modules call, on .NET's own synchronisation primitives.
using System.Threading;

namespace Crestron.SimplSharp
{
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly AutoResetEvent handle = new AutoResetEvent(false);

        public void Close()
        {
            handle.Close();
        }

        public bool Reset()
        {
            return handle.Reset();
        }

        public bool Set()
        {
            return handle.Set();
        }

        public bool Wait(int timeOutInMs)
        {
            return handle.WaitOne(timeOutInMs);
        }
    }

    public class CMutex
    {
        private readonly Mutex handle = new Mutex();

        public void Close()
        {
            handle.Close();
        }

        public void ReleaseMutex()
        {
            handle.ReleaseMutex();
        }

        public bool WaitForMutex()
        {
            return handle.WaitOne();
        }
    }
}
