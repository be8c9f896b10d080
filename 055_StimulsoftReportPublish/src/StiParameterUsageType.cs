namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// How the published application sets one parameter (variable) of the report.
    /// </summary>
    public enum StiParameterUsageType
    {
        /// <summary>
        /// The value stored in the report is used.
        /// </summary>
        Report,
        /// <summary>
        /// The application sets the value of the publish settings.
        /// </summary>
        Replace
    }
}
