/*
 * Supplies the property grid's anchor-mode entry. GetProperty builds a new StiAnchorModeProperty
 * from the grid and the selected objects on every call, and the constructor stamps the object with
 * StiPropertyObjectId.AnchorMode.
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
    #region StiAnchorModePropertyObject
    public sealed class StiAnchorModePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiAnchorModeProperty(progGrid, objs);
        }

        public StiAnchorModePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.AnchorMode;
        }
    }
    #endregion
}
