/*
 * Provides the chart-table entry. Each GetProperty call returns a new StiChartTableProperty built
 * from the grid and the selection, and the constructor fixes ObjectId to
 * StiPropertyObjectId.ChartTable.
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
    #region StiChartTablePropertyObject
    public sealed class StiChartTablePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTableProperty(progGrid, objs);
        }

        public StiChartTablePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTable;
        }
    }
    #endregion
}
