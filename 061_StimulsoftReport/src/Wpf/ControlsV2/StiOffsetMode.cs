namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Modes for items offset in popup.
    /// </summary>
    public enum StiOffsetMode
    {
        /// <summary>
        /// Items box will be offset against main window.
        /// </summary>
        Box,

        /// <summary>
        /// All items will be offset against main window.
        /// </summary>
        Shift,

        /// <summary>
        /// Items box will be offset against main window by bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// The shadow moves right by the offset (the pages manager's page tiles).
        /// </summary>
        Right
    }
}
