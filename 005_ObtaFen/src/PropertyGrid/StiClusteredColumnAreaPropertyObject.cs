/*
 * Provides the clustered-column area entry. Every GetProperty call wraps the grid and the selected
 * objects in a new StiClusteredColumnAreaProperty, and the constructor writes
 * StiPropertyObjectId.ClusteredColumnArea into ObjectId.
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
    #region StiClusteredColumnAreaPropertyObject
    public sealed class StiClusteredColumnAreaPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiClusteredColumnAreaProperty(progGrid, objs);
        }

        public StiClusteredColumnAreaPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ClusteredColumnArea;
        }
    }
    #endregion
}
