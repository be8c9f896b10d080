using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// What a condition may change on the component when it is true.
    /// </summary>
    [Flags]
    public enum StiConditionPermissions
    {
        None = 0,
        FontName = 1,
        FontSize = 2,
        FontStyleBold = 4,
        FontStyleItalic = 8,
        FontStyleUnderline = 16,
        FontStyleStrikeout = 32,
        Font = FontName | FontSize | FontStyleBold | FontStyleItalic | FontStyleUnderline | FontStyleStrikeout,
        TextColor = 64,
        BackColor = 128,
        Borders = 256,
        All = Font | TextColor | BackColor | Borders,
        Enabled = 512
    }
}
