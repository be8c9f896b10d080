/*
 * Holds a property object id, and on each GetProperty call creates a new StiReportCultureProperty
 * from the grid and the selected objects.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiReportCulturePropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
			return new StiReportCultureProperty(progGrid, objs);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiReportCulturePropertyObject(StiPropertyObjectId objectId)
		{			            
			// Unlike most constructors in these files, this one does not set propertyName from the
			// id.
			this.ObjectId = objectId;						
		}
	}
}
