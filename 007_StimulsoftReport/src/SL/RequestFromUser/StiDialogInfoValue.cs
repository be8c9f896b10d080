namespace Stimulsoft.Report.SL.RequestFromUser
{
    /// <summary>
    /// A value that a variable's dialog info offers: its key, its label and the value of its binding.
    /// </summary>
    public class StiDialogInfoValue
    {
        public object Key { get; }

        public string Value { get; }

        public object ValueBinding { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Value) ? Key?.ToString() ?? string.Empty : Value;
        }

        public StiDialogInfoValue(object key, string value, object valueBinding)
        {
            Key = key;
            Value = value;
            ValueBinding = valueBinding;
        }

        public StiDialogInfoValue(object key, string value)
            : this(key, value, null)
        {
        }
    }
}
