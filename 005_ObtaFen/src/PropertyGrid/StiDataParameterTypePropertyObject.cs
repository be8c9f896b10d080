/*
 * Supplies the data-parameter type entry. Every GetProperty call returns a new
 * StiDataParameterTypeProperty for the grid and the selection, and the constructor sets ObjectId
 * to DataParameterType.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiDataParameterTypePropertyObject
    public sealed class StiDataParameterTypePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataParameterTypeProperty(progGrid, objs);
        }
        
        public StiDataParameterTypePropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.DataParameterType;
		}
    }
    #endregion
}
