namespace Stimulsoft.Report.SL.RequestFromUser
{
    /// <summary>
    /// A range that a variable's dialog info offers: its ends and its label.
    /// </summary>
    public class StiDialogInfoRange
    {
        public object From { get; }

        public object To { get; }

        public string Value { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Value) ? $"{From} - {To}" : Value;
        }

        public StiDialogInfoRange(object from, object to, string value)
        {
            From = from;
            To = to;
            Value = value;
        }
    }
}
