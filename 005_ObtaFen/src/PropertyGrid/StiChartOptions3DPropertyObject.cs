/*
 * Supplies the 3D chart options entry. Every GetProperty call constructs a new
 * StiChartOptions3DProperty from the grid and the selected objects, and the constructor tags this
 * object with StiPropertyObjectId.ChartOptions3D.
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
    #region StiChartOptions3DPropertyObject
    public sealed class StiChartOptions3DPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartOptions3DProperty(progGrid, objs);
        }

        public StiChartOptions3DPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartOptions3D;
        }
    }
    #endregion
}
