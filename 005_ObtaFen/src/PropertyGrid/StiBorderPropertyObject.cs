/*
 * Connects the border entry to its property. GetProperty creates a new StiBorderProperty for the
 * given grid and selection on each call, and construction fixes ObjectId to
 * StiPropertyObjectId.Border.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiBorderPropertyObject
    public sealed class StiBorderPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBorderProperty(progGrid, objs);
        }
        
        public StiBorderPropertyObject()
		{
			this.ObjectId = StiPropertyObjectId.Border;
		}
    }
    #endregion
}
