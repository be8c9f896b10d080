/*
 * Maps the bar-code editor entry to its property. Each GetProperty call wraps the grid and
 * selected objects in a new StiBarCodeEditorProperty, and the constructor sets ObjectId to
 * BarCodeEditor.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiBarCodeEditorPropertyObject
    public sealed class StiBarCodeEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBarCodeEditorProperty(progGrid, objs);
        }

        public StiBarCodeEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.BarCodeEditor;
        }
    }
    #endregion
}
