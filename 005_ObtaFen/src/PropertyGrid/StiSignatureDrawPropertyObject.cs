using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	/// <summary>
	/// Ties the fixed SignatureDraw id, set by the parameterless constructor, to a new
	/// StiSignatureDrawProperty that GetProperty builds from the grid and selected objects on every
	/// call.
	/// </summary>
	public sealed class StiSignatureDrawPropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{			
			return new StiSignatureDrawProperty(progGrid, objs);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiSignatureDrawPropertyObject()
		{			
			this.ObjectId = StiPropertyObjectId.SignatureDraw;			
		}
	}
}
