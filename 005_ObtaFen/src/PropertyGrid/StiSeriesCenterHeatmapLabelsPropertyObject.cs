/*
 * Ties the fixed SeriesCenterHeatmapLabels id, set by the parameterless constructor, to a new
 * StiSeriesCenterHeatmapLabelsProperty that GetProperty builds from the grid and selected objects
 * on every call.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.ComponentModel;


namespace ObtaFen.PropertyGrid
{	
	public sealed class StiSeriesCenterHeatmapLabelsPropertyObject : StiPropertyObject
	{

		public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
		{
			return new StiSeriesCenterHeatmapLabelsProperty(progGrid, objs);
		}

        /// <summary>
        /// Creates a new object
        /// </summary>
		public StiSeriesCenterHeatmapLabelsPropertyObject()
		{
            this.ObjectId = StiPropertyObjectId.SeriesCenterHeatmapLabels;
		}
	}
}
