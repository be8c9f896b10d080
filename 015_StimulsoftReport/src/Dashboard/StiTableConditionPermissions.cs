namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Parts of a table cell that a table condition may change.
    /// </summary>
    [System.Flags]
    public enum StiTableConditionPermissions
    {
        None = 0,

        Bold = 1,

        Italic = 2,

        Underline = 4,

        Strikeout = 8,

        ForeColor = 16,

        BackColor = 32,

        All = Bold | Italic | Underline | Strikeout | ForeColor | BackColor
    }
}
