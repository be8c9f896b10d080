/*
 * Maps the dock-style entry to its property. Every GetProperty call creates a new
 * StiDockStyleProperty for the grid and selection, and the constructor sets ObjectId to DockStyle.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiDockStylePropertyObject
    public sealed class StiDockStylePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDockStyleProperty(progGrid, objs);
        }

        public StiDockStylePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.DockStyle;
        }
    }
    #endregion
}
