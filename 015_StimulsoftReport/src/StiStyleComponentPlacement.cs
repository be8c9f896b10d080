#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Where a component is placed (the kind of band or container holding it), as a style
    /// condition tests it.
    /// </summary>
    [Flags]
    public enum StiStyleComponentPlacement
    {
        None = 0,

        ReportTitle = 1,

        ReportSummary = 2,

        PageHeader = 4,

        PageFooter = 8,

        GroupHeader = 16,

        GroupFooter = 32,

        Header = 64,

        Footer = 128,

        ColumnHeader = 256,

        ColumnFooter = 512,

        Data = 1024,

        /// <summary>
        /// The odd rows of a data band.
        /// </summary>
        OddStyle = 2048,

        /// <summary>
        /// The even rows of a data band.
        /// </summary>
        EvenStyle = 4096,

        Table = 8192,

        HierarchicalBand = 16384,

        Child = 32768,

        Empty = 65536,

        Overlay = 131072,

        Panel = 262144,

        Page = 524288,

        All = ReportTitle | ReportSummary | PageHeader | PageFooter | GroupHeader | GroupFooter |
              Header | Footer | ColumnHeader | ColumnFooter | Data | OddStyle | EvenStyle | Table |
              HierarchicalBand | Child | Empty | Overlay | Panel | Page
    }
}
