/*
 * Binds the fixed RibbonColumnArea id to an editor. The parameterless constructor sets that id,
 * and GetProperty creates a new StiRibbonColumnAreaProperty from the grid and selected objects on
 * each call.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiRibbonColumnAreaPropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
			return new StiRibbonColumnAreaProperty(progGrid, objs);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiRibbonColumnAreaPropertyObject()
		{			
			this.ObjectId = StiPropertyObjectId.RibbonColumnArea;			
		}
	}
}
