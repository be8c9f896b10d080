/*
 * Supplies the check-box values entry. Each GetProperty call returns a new
 * StiCheckBoxValuesProperty over the grid and selection, and the constructor assigns
 * StiPropertyObjectId.CheckBoxValues to ObjectId.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiCheckBoxValuesPropertyObject
    public sealed class StiCheckBoxValuesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCheckBoxValuesProperty(progGrid, objs);
        }
        
        public StiCheckBoxValuesPropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.CheckBoxValues;
		}
    }
    #endregion
}
