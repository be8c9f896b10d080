/*
 * Records a property object id, its string form as the property name and an optional name view
 * mode. On each GetProperty call it builds a new StiReportImageProperty for the grid and selected
 * objects, passing that mode along.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiReportImagePropertyObject : StiPropertyObject
	{

        /// <summary>
        /// Left at the enum's default value when the one-argument constructor is used.
        /// </summary>
        StiPropertyNameViewMode nameMode;
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
			return new StiReportImageProperty(progGrid, objs, this.nameMode);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiReportImagePropertyObject(StiPropertyObjectId objectId)
		{			
			this.ObjectId = objectId;
            propertyName = objectId.ToString();			
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
        public StiReportImagePropertyObject(StiPropertyObjectId objectId, StiPropertyNameViewMode nameMode)
        {
            this.ObjectId = objectId;
            this.nameMode = nameMode;
            propertyName = objectId.ToString();
        }
	}
}
