/*
 * Handler signature for double clicks, taking StiTreeViewDoubleClickEventArgs from
 * Stimulsoft.Controls.SL.
 */
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
	public delegate void StiMouseDoubleClickDelegate(object sender, StiTreeViewDoubleClickEventArgs e);
}
