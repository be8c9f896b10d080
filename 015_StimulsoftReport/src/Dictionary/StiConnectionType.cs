namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the kind of connection of a database (the group in which the connection is offered).
    /// </summary>
    public enum StiConnectionType
    {
        SQL,
        NoSQL,
        Azure,
        Google,
        OnlineServices,
        File,
        Rest
    }
}
