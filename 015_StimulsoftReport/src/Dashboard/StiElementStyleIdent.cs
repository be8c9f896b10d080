namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Built-in style of a dashboard element; Auto takes the dashboard's style, Custom a named style.
    /// </summary>
    public enum StiElementStyleIdent
    {
        Auto,

        Blue,

        Dark,

        Custom,

        Office2013,

        Black,

        AliceBlue,

        DarkTurquoise,

        DarkTransparent,

        VividWithShadows,

        Office2013DarkBlue,

        /// <summary>
        /// The style chosen for the element by its dashboard (another name of Auto).
        /// </summary>
        AutoStyle = Auto
    }
}
