namespace meldefen.Regiments
{
    /// <summary>
    /// An int that is either unset or set; assigning the value sets it.
    /// </summary>
    public class OptionalInt
    {
        public bool isSet { get; private set; }

        int _value;
        public int value
        {
            get => _value;
            set { _value = value; isSet = true; }
        }
    }
}
