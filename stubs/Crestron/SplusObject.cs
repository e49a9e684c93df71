// Stand-in for the module base of Crestron's processor runtime (Crestron.Logos.SplusObjects): one re-entrant
// lock around all module code, waits on real timers in hundredths of a second, and the helpers that the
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
        internal Timer Timer;

        internal Wait(SplusObject owner, string name)
        {
            this.owner = owner;
            this.name = name;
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
                Wait wait = new Wait(this, name);
                Waits[name] = wait;
                wait.Timer = new Timer(state => Elapse(name, wait, callback), null, time * 10, Timeout.Infinite);
            }
        }

        private void Elapse(string name, Wait wait, WaitFunction callback)
        {
            lock (RuntimeLock)
            {
                if (Waits.TryGetValue(name, out Wait pending) && pending == wait)
                {
                    callback(wait);
                }
            }
        }

        protected void CancelAllWait()
        {
            lock (RuntimeLock)
            {
                foreach (Wait wait in Waits.Values)
                {
                    wait.Timer.Dispose();
                }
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
