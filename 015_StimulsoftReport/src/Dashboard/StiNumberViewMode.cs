namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a number box element shows its value.
    /// </summary>
    public enum StiNumberViewMode
    {
        Normal,

        Slider,

        NumberBox,

        /// <summary>A small box without padding.</summary>
        Small
    }
}
