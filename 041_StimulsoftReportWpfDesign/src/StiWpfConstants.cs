namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes constants for designer.
    /// </summary>
    public static class StiWpfConstants
    {
        /// <summary>
        /// Gets or sets default distance from report left when new component is added to report page.
        /// </summary>
        public static int DistanceFromLeft = 10;

        /// <summary>
        /// Gets or sets default distance from report top when new component is added to report page.
        /// </summary>
        public static int DistanceFromTop = 10;
    }
}
