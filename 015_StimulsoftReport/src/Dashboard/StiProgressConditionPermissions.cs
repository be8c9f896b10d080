namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Parts of a progress element that a progress condition may change (its Font, TextColor, Color
    /// and TrackColor).
    /// </summary>
    [System.Flags]
    public enum StiProgressConditionPermissions
    {
        None = 0,

        Font = 1,

        TextColor = 2,

        Color = 4,

        TrackColor = 8,

        All = Font | TextColor | Color | TrackColor,

        /// <summary>The names other versions give to Font (a condition's font takes its name and styles).</summary>
        FontName = Font,
        FontBold = Font,
        FontItalic = Font,
        FontUnderline = Font,
        FontStrikeout = Font
    }
}
