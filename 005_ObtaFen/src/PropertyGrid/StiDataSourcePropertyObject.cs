/*
 * Supplies the data-source entry. GetProperty returns a new StiDataSourceProperty over the grid
 * and the selected objects every time, and the constructor sets ObjectId to
 * StiPropertyObjectId.DataSource.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiDataSourcePropertyObject
    public sealed class StiDataSourcePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataSourceProperty(progGrid, objs);
        }
        
        public StiDataSourcePropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.DataSource;
		}
    }
    #endregion
}
