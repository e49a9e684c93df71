// Stand-in for the module base of Crestron's processor runtime (Crestron.Logos.SplusObjects): one re-entrant
// lock around all module code, waits that fall due after hundredths of a second, and the helpers that the
// compiled SIMPL+ code calls on its base class.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Crestron.Logos.SplusObjects
{
    public delegate void WaitFunction(object stateInfo);

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class Wait
    {
        private readonly SplusObject owner;
        private readonly string name;
        private readonly WaitFunction callback;

        internal Wait(SplusObject owner, string name, WaitFunction callback)
        {
            this.owner = owner;
            this.name = name;
            this.callback = callback;
        }

        public void RemoveFromList()
        {
            lock (SplusObject.RuntimeLock)
            {
                if (owner.Waits.TryGetValue(name, out Wait pending) && pending == this)
                {
                    owner.Waits.Remove(name);
                }
            }
        }

        // Runs the callback unless the wait was taken off its module's list in the meantime.
        internal void Elapse()
        {
            if (owner.Waits.TryGetValue(name, out Wait pending) && pending == this)
            {
                callback(this);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool isNvram, bool isShared)
        {
        }
    }

    // A module's non-volatile variables; both modules declare none, so there is nothing to keep.
    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner)
        {
        }

        public void PopulateCustomAttributeList(bool isNvram)
        {
        }
    }

    public abstract class SplusObject
    {
        internal static readonly object RuntimeLock = new object();
        private static readonly PriorityQueue<Wait, (long, long)> Due = new PriorityQueue<Wait, (long, long)>();
        private static long dueCount;
        private static Thread clock;
        internal readonly Dictionary<string, Wait> Waits = new Dictionary<string, Wait>();

        protected readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected readonly Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
        }

        public abstract object FunctionMain(object obj);

        public abstract void LogosSplusInitialize();

        public abstract void LogosSimplSharpInitialize();

        protected SplusExecutionContext SplusThreadStartCode(object eventInfo)
        {
            Monitor.Enter(RuntimeLock);
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            Monitor.Enter(RuntimeLock);
            return new SplusExecutionContext();
        }

        protected void ObjectFinallyHandler(object eventInfo = null)
        {
            Monitor.Exit(RuntimeLock);
        }

        protected void ObjectCatchHandler(Exception e)
        {
            Console.Error.WriteLine(e);
        }

        // The host calls FunctionMain once every module is initialised, so initialisation is complete here.
        protected void WaitForInitializationComplete()
        {
        }

        protected void CreateWait(string name, int time, WaitFunction callback)
        {
            lock (RuntimeLock)
            {
                if (Waits.ContainsKey(name))
                {
                    return;
                }
                Wait wait = new Wait(this, name, callback);
                Waits[name] = wait;
                Due.Enqueue(wait, (Environment.TickCount64 + time * 10, ++dueCount));
                if (clock == null)
                {
                    clock = new Thread(RunWaits) { IsBackground = true, Name = "SIMPL+ waits" };
                    clock.Start();
                }
                Monitor.PulseAll(RuntimeLock);
            }
        }

        // One thread runs every module's waits when they fall due, in the order that they fall due.
        private static void RunWaits()
        {
            lock (RuntimeLock)
            {
                while (true)
                {
                    if (!Due.TryPeek(out Wait wait, out (long At, long Count) due))
                    {
                        Monitor.Wait(RuntimeLock);
                        continue;
                    }
                    long delay = due.At - Environment.TickCount64;
                    if (delay > 0)
                    {
                        Monitor.Wait(RuntimeLock, (int)delay);
                    }
                    else
                    {
                        Due.Dequeue();
                        wait.Elapse();
                    }
                }
            }
        }

        protected void CancelAllWait()
        {
            lock (RuntimeLock)
            {
                Waits.Clear();
            }
        }

        protected int Byte(CrestronString source, int position)
        {
            string text = source;
            return position >= 1 && position <= text.Length ? text[position - 1] : 0;
        }

        protected void MakeString(CrestronString target, string format, params object[] args)
        {
            target.UpdateValue(string.Format(format, args));
        }
    }
}
