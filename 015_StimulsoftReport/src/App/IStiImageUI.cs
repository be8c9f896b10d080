namespace Stimulsoft.Report.App
{
    /// <summary>
    /// A picture of an application screen; its source is an address or the name of the variable or
    /// column that holds it (a dropped item of the dictionary sets it).
    /// </summary>
    public interface IStiImageUI : IStiElementUI
    {
        #region Properties
        string SourceURL { get; set; }
        #endregion
    }
}
