/*
 * Adds no members; Node adds one as a placeholder child so an unexpanded row with children has
 * something to expand.
 */
namespace Stimulsoft.Controls.SL
{
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Report;
    using Stimulsoft.Report.SLDesign.Notes;

	public class NopTreeViewItem : StiTreeViewItem
    {
    }

}
