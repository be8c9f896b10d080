/*
 * Maps the cross-tab editor entry to its property. Each GetProperty call creates a new
 * StiCrossTabEditorProperty for the grid and selection, and the constructor sets ObjectId to
 * CrossTabEditor.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiCrossTabEditorPropertyObject
    public sealed class StiCrossTabEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCrossTabEditorProperty(progGrid, objs);
        }

        public StiCrossTabEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.CrossTabEditor;
        }
    }
    #endregion
}
