/*
 * Provides the chart trend-line entry. GetProperty constructs a new StiChartTrendLineProperty from
 * the grid and the selected objects each time it runs, and the constructor stamps this object with
 * the ChartTrendLine identifier.
 */
#region Using directives
using Stimulsoft.Report.Components;
using System.ComponentModel;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiChartTrendLinePropertyObject
    public sealed class StiChartTrendLinePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTrendLineProperty(progGrid, objs);
        }

        public StiChartTrendLinePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTrendLine;
        }
    }
    #endregion
}
