/*
 * Provides the data-source editor entry. Each GetProperty call builds a new
 * StiDataSourceEditorProperty from the grid and the selection, and the constructor fixes ObjectId
 * to DataSourceEditor.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiDataSourceEditorPropertyObject
    public sealed class StiDataSourceEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataSourceEditorProperty(progGrid, objs);
        }

        public StiDataSourceEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.DataSourceEditor;
        }
    }
    #endregion
}
