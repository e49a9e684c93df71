// Stand-in for the SIMPL+ string type of Crestron's processor runtime (Crestron.Logos.SplusObjects):
// a string variable that holds at most its declared length.
namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII
    }

    public class CrestronString
    {
        private readonly int capacity;
        private string text = "";

        public CrestronString(CrestronStringEncoding encoding, int capacity, SplusObject owner)
        {
            this.capacity = capacity;
        }

        public virtual void UpdateValue(string value)
        {
            text = value.Length > capacity ? value.Substring(0, capacity) : value;
        }

        public override string ToString()
        {
            return text;
        }

        public static implicit operator string(CrestronString value)
        {
            return value.text;
        }

        public static string operator +(CrestronString left, CrestronString right)
        {
            return left.text + right.text;
        }
    }
}
