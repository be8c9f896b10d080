namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Represents the method that handles events which carry a value.
    /// </summary>
    public delegate void StiValueEventHandler(object sender, StiValueEventArgs e);
}
