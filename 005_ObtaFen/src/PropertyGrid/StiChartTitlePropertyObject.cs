/*
 * Supplies the chart-title entry. GetProperty passes the grid and the selected objects to a new
 * StiChartTitleProperty on every call, and the constructor sets ObjectId to
 * StiPropertyObjectId.ChartTitle.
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
    #region StiChartTitlePropertyObject
    public sealed class StiChartTitlePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTitleProperty(progGrid, objs);
        }

        public StiChartTitlePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTitle;
        }
    }
    #endregion
}
