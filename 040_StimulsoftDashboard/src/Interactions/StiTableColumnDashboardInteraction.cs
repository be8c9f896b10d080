using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// The interaction of a column of a table element: a tooltip or a hyperlink of a cell, a click that opens a hyperlink, drills down or opens a page.
    /// </summary>
    public class StiTableColumnDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.TableColumn;

        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip | StiAvailableInteractionOnHover.ShowHyperlink;

        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ShowDashboard | StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.DrillDown;

        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;

        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault;
        #endregion

        public StiTableColumnDashboardInteraction()
        {
        }

        public StiTableColumnDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
    }
}
