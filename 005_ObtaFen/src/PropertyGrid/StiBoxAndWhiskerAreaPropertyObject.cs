/*
 * Supplies the box-and-whisker area entry. GetProperty hands the grid and selected objects to a
 * new StiBoxAndWhiskerAreaProperty every time it is called, and the constructor records the
 * BoxAndWhiskerArea identifier in ObjectId.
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
    #region StiBoxAndWhiskerAreaPropertyObject
    public sealed class StiBoxAndWhiskerAreaPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBoxAndWhiskerAreaProperty(progGrid, objs);
        }

        public StiBoxAndWhiskerAreaPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.BoxAndWhiskerArea;
        }
    }
    #endregion
}
