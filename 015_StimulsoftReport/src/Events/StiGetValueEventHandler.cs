namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Represents the method that handles the GetValue events.
    /// </summary>
    public delegate void StiGetValueEventHandler(object sender, StiGetValueEventArgs e);
}
