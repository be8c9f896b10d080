/*
 * Internal kinds of style item; None comes first, so the default value is None.
 */
using System;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    internal enum StiRibbonStyleItemType
    {
        None,
        Component,
        Chart,
        Gauge,
        Map,
        CrossTab,
        Table,
        Indicator,
        Progress
    }
}
