namespace Stimulsoft.Report.Web
{
    #region StiLocalizationEventHandler
    /// <summary>
    /// Represents the event which is called when report viewer must load a localization dynamically.
    /// </summary>
    public delegate void StiLocalizationEventHandler(object sender, StiLocalizationEventArgs e);
    #endregion
}
