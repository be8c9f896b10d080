/*
 * Connects the clone editor entry. GetProperty builds a new StiCloneEditorProperty from the grid
 * and selected objects on each call, and the constructor sets ObjectId to CloneContainer.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiCloneEditorPropertyObject
    public sealed class StiCloneEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCloneEditorProperty(progGrid, objs);
        }

        public StiCloneEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.CloneContainer;
        }
    }
    #endregion
}
