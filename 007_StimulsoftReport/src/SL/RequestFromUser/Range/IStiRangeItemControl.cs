namespace Stimulsoft.Report.SL.RequestFromUser.Range
{
    /// <summary>
    /// An input of a range requested from the user: the range and the kind of range it asks for.
    /// </summary>
    public interface IStiRangeItemControl
    {
        object Value { get; }

        Stimulsoft.Report.Dictionary.StiRequestFromUserType RequestFromUserType { get; }
    }
}
