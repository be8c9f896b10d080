namespace Stimulsoft.Report.SL.RequestFromUser.Value
{
    /// <summary>
    /// An input of a single value requested from the user: its value and the kind of value it asks for.
    /// </summary>
    public interface IStiValueItemControl
    {
        object Value { get; }

        Stimulsoft.Report.Dictionary.StiRequestFromUserType RequestFromUserType { get; }
    }
}
