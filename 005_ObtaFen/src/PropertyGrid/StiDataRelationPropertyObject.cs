/*
 * Connects the data-relation entry to its property. GetProperty wraps the grid and selected
 * objects in a new StiDataRelationProperty on each call, and the constructor assigns
 * StiPropertyObjectId.DataRelation to ObjectId.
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
    #region StiDataRelationPropertyObject
    public sealed class StiDataRelationPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataRelationProperty(progGrid, objs);
        }
        
        public StiDataRelationPropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.DataRelation;
		}
    }
    #endregion
}
