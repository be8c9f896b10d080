namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Which item of its list the input of a request-from-user variable selects first: the item of
    /// the value of the variable, none or the first.
    /// </summary>
    public enum StiSelectionMode
    {
        FromVariable,
        Nothing,
        First,
        // The names of another version.
        FromVariableValue = FromVariable,
        FirstItem = First
    }
}
