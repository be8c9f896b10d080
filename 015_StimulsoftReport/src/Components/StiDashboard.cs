/*
 * Acts as a dashboard page: a page that reports its own component id, shows no properties or
 * events in the property grid, carries a serialized list of filters and reuses the page's grid
 * step as its dashboard grid. Both constructors end in the page constructor, and the parameterless
 * one passes a null report.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Events;
using System.Xml.Serialization;
using System.Windows.Forms;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.Design;
using Newtonsoft.Json;
using Stimulsoft.Report.Data;

namespace Stimulsoft.Report.Components
{
	public class StiDashboard : StiPage
	{
		#region Properties.Infographics

		/// <summary>
		/// Backing list for Filters. It starts empty, and the setter stores whatever it is given,
		/// including null.
		/// </summary>
		List<XFilter> filters = new List<XFilter>();
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public List<XFilter> Filters
        {
            get
            {
                return filters;
            }
            set
            {
                filters = value;
            }
        }			

		#endregion

		#region Methods

		public override StiComponentId ComponentId
		{
			get
			{
				return StiComponentId.StiDashboardPage;
			}
		}
		
		/// <summary>
		/// Returns an empty collection, so the property grid lists nothing for a dashboard page.
		/// GetEvents below does the same for events.
		/// </summary>
		public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
		{
			return new StiPropertyCollection();
		}
		
		public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
		{
			return new StiEventCollection();
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public override string LocalizedName
		{
			get
			{
				// Under the English culture the name is a fixed literal. Any other culture reads
				// it from the localization table.
				if (StiLocalization.CultureName == "en")
					return "Dashboard";

				return StiLocalization.Get("Components", "StiInfographicsPage");
			}
		}

		/// <summary>
		/// The step of the dashboard's grid in the page's units (the report's grid size).
		/// </summary>
		[Browsable(false)]
		public double DashboardGridSize => GridSize;

		#endregion

		public StiDashboard()
			: this(null)
		{
		}

		public StiDashboard(StiReport report)
			: base(report)
		{
		}
	}
}
