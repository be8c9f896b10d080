namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes the type of the style actions.
    /// </summary>
    public enum StiStyleToolAction
    {
        /// <summary>
        /// Reads a style from, or applies a style to, a component.
        /// </summary>
        GetStyle,
        SetStyle
    }
}
