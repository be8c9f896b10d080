/*
 * Maps the chart top-N entry to its property. Every GetProperty call builds a new
 * StiChartTopNProperty for the grid and selection, and the constructor records
 * StiPropertyObjectId.ChartTopN in ObjectId.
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
    #region StiChartTopNPropertyObject
    public sealed class StiChartTopNPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTopNProperty(progGrid, objs);
        }

        public StiChartTopNPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTopN;
        }
    }
    #endregion
}
