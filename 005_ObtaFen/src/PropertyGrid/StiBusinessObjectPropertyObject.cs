/*
 * Maps the business-object entry to its property. Each GetProperty call builds a new
 * StiBusinessObjectProperty over the grid and the selected objects, and the constructor assigns
 * StiPropertyObjectId.BusinessObject to ObjectId.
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
    #region StiBusinessObjectPropertyObject
    public sealed class StiBusinessObjectPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBusinessObjectProperty(progGrid, objs);
        }
        
        public StiBusinessObjectPropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.BusinessObject;
		}
    }
    #endregion
}
