namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Represents the method that handles a click on the header of a table element.
    /// </summary>
    public delegate void StiTableElementClickEventHandler(object sender, StiTableElementClickEventArgs e);
}
