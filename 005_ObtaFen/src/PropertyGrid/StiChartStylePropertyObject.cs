/*
 * Connects the chart-style entry to its property. GetProperty wraps the grid and selected objects
 * in a new StiChartStyleProperty each time, and the constructor writes the ChartStyle identifier
 * into ObjectId.
 */
#region Using directives
using Stimulsoft.Report.Components;
using System.ComponentModel;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiChartStylePropertyObject
    public sealed class StiChartStylePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartStyleProperty(progGrid, objs);
        }

        public StiChartStylePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartStyle;
        }
    }
    #endregion
}
