namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Alignment mode for message with error.
    /// </summary>
    public enum StiErrorAlignment
    {
        /// <summary>
        /// Message with error will be aligned to left side.
        /// </summary>
        Left,

        /// <summary>
        /// Message with error will be aligned to right side.
        /// </summary>
        Right,

        /// <summary>
        /// Message with error will be aligned to bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Message will be placed above the control, from its left edge.
        /// </summary>
        TopLeft
    }
}
