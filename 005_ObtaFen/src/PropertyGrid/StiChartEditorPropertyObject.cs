/*
 * Provides the chart-editor entry. GetProperty returns a new StiChartEditorProperty for the
 * supplied grid and selection on every call, and the constructor sets ObjectId to ChartEditor.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiChartEditorPropertyObject
    public sealed class StiChartEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartEditorProperty(progGrid, objs);
        }

        public StiChartEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartEditor;
        }
    }
    #endregion
}
