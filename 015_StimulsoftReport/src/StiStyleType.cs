/*
 * Nine style families, implicitly numbered from Cards (0) through Control (8).
 */
#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    public enum StiStyleType
    {
        Cards,
        Chart,
        CrossTab,
        Table,
        Gauge,
        Map,
        Indicator,
        Progress,
        Control
    }
}
