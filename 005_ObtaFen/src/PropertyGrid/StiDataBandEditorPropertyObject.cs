/*
 * Provides the data-band editor entry. GetProperty builds a new StiDataBandEditorProperty over the
 * grid and selected objects each time, and the constructor records the DataBandEditor identifier
 * in ObjectId.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiDataBandEditorPropertyObject
    public sealed class StiDataBandEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataBandEditorProperty(progGrid, objs);
        }

        public StiDataBandEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.DataBandEditor;
        }
    }
    #endregion
}
