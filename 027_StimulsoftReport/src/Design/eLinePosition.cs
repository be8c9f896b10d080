using System;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The sides of a panel on which lines are drawn, combinable (the designer's forms name it beside the controls'
    /// StiLinePosition, to which they cast it).
    /// </summary>
    [Flags]
    public enum eLinePosition
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8
    }
}
