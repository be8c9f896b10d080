/*
 * Records a property object id with its string form as the property name. On each call,
 * GetProperty builds a new StiRichTextProperty from the grid, the selected objects and that name,
 * plus three fixed flags.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiRichTextPropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
            return new StiRichTextProperty(progGrid, objs, this.propertyName, false, true, false);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiRichTextPropertyObject(StiPropertyObjectId objectId)
		{			
			this.ObjectId = objectId;
            propertyName = objectId.ToString();			
		}
	}
}
