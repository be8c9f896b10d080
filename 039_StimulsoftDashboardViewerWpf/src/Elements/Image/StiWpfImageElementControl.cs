/*
 * Declares a dashboard viewer image element control, hidden from the toolbox, that adds nothing to
 * its simple atom element base.
 */
using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Image
{
	[ToolboxItem(false)]
	public class StiWpfImageElementControl : StiWpfSimpleAtomElementControl
	{
		public StiWpfImageElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
		{
		}
	}
}
