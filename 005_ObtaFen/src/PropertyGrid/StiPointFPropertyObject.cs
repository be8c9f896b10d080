/*
 * Holds a property object id and uses its string form as the property name. GetProperty passes
 * that name, the grid and the selected objects to each new StiPointFProperty it creates.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiPointFPropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
			return new StiPointFProperty(progGrid, objs, propertyName);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiPointFPropertyObject(StiPropertyObjectId objectId)
		{			
			this.ObjectId = objectId;
            propertyName = objectId.ToString();			
		}
	}
}
