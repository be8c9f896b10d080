using System;

namespace Stimulsoft.Report.Components
{
    [Flags]
    public enum StiConditionBorderSides
    {
        None = 0,
        All = 15,
        Top = 0x01,
		Left = 0x02,
        Right = 0x04,
        Bottom = 0x08,
        NotAssigned = 16,
    }
}
