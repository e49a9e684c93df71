// Stand-in for the signals of Crestron's processor runtime (Crestron.Logos.SplusObjects): a module's inputs,
// outputs and parameters, raising their events as SIMPL+ does. Drive, Changed and the parameters' setters are
// the host's side, which a SIMPL program holds on a real processor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Crestron.Logos.SplusObjects
{
    public class SignalEventArgs
    {
        internal readonly int ArrayIndex;

        internal SignalEventArgs(int arrayIndex)
        {
            ArrayIndex = arrayIndex;
        }
    }

    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool runOnNewThread)
        {
            this.handler = handler;
        }

        internal static void Raise(List<InputChangeHandlerWrapper> handlers, int arrayIndex)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
            {
                wrapper.handler(new SignalEventArgs(arrayIndex));
            }
        }
    }

    public class DigitalInput
    {
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public readonly List<InputChangeHandlerWrapper> OnDigitalRelease = new List<InputChangeHandlerWrapper>();
        private readonly int arrayIndex;
        private ushort value;

        public DigitalInput(uint index, SplusObject owner) : this(index, index, owner)
        {
        }

        public DigitalInput(uint index, uint firstIndex, SplusObject owner)
        {
            arrayIndex = (int)(index - firstIndex) + 1;
        }

        public void Drive(ushort level)
        {
            lock (SplusObject.RuntimeLock)
            {
                ushort previous = value;
                value = (ushort)(level != 0 ? 1 : 0);
                if (value != previous)
                {
                    InputChangeHandlerWrapper.Raise(value == 1 ? OnDigitalPush : OnDigitalRelease, arrayIndex);
                }
            }
        }
    }

    public class AnalogInput
    {
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

        public AnalogInput(uint index, SplusObject owner)
        {
        }

        public ushort UshortValue { get; private set; }

        public void Drive(ushort value)
        {
            lock (SplusObject.RuntimeLock)
            {
                UshortValue = value;
                InputChangeHandlerWrapper.Raise(OnAnalogChange, 1);
            }
        }
    }

    public class StringInput : CrestronString
    {
        public readonly List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();

        public StringInput(uint index, int capacity, SplusObject owner)
            : base(CrestronStringEncoding.eEncodingASCII, capacity, owner)
        {
        }

        public void Drive(string value)
        {
            lock (SplusObject.RuntimeLock)
            {
                UpdateValue(Received(value));
                InputChangeHandlerWrapper.Raise(OnSerialChange, 1);
            }
        }

        protected virtual string Received(string value)
        {
            return value;
        }
    }

    public class BufferInput : StringInput
    {
        public BufferInput(uint index, int capacity, SplusObject owner) : base(index, capacity, owner)
        {
        }

        protected override string Received(string value)
        {
            return ToString() + value;
        }
    }

    // What a digital and an analog output share: a value that tells the host each time it is driven.
    public abstract class NumericOutput
    {
        private ushort value;

        public event Action<ushort> Changed;

        public ushort Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Changed?.Invoke(value);
            }
        }
    }

    public class DigitalOutput : NumericOutput
    {
        public DigitalOutput(uint index, SplusObject owner)
        {
        }
    }

    public class AnalogOutput : NumericOutput
    {
        public AnalogOutput(uint index, SplusObject owner)
        {
        }
    }

    public class StringOutput : CrestronString
    {
        public StringOutput(uint index, SplusObject owner)
            : base(CrestronStringEncoding.eEncodingASCII, int.MaxValue, owner)
        {
        }

        public event Action<string> Changed;

        public override void UpdateValue(string value)
        {
            base.UpdateValue(value);
            Changed?.Invoke(value);
        }
    }

    public class UShortParameter
    {
        public UShortParameter(uint index, SplusObject owner)
        {
        }

        public ushort Value { get; set; }
    }

    public class StringParameter
    {
        public StringParameter(uint index, SplusObject owner)
        {
        }

        public string Value { get; set; } = "";

        public static implicit operator string(StringParameter parameter)
        {
            return parameter.Value;
        }
    }

    public class InOutArray<T> : IEnumerable<T>
    {
        private readonly T[] items;

        public InOutArray(int size, SplusObject owner)
        {
            items = new T[size + 1];
        }

        public T this[uint index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 1; i < items.Length; i++)
            {
                yield return items[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
