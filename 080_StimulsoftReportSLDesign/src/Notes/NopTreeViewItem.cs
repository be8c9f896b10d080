/*
 * Empty placeholder item put under unexpanded nodes so their rows show an expander.
 */
#region Using
using System.Windows.Controls;
using Stimulsoft.Controls.SL;

#endregion

namespace Stimulsoft.Report.SLDesign.Notes
{
	public class NopTreeViewItem : StiTreeViewItem
	{
		#region Methods
		public NopTreeViewItem()
		{
		} 
		#endregion
	}
}
