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
    /// The interaction of a text element: a tooltip or a hyperlink, a click that opens a hyperlink or another dashboard page.
    /// </summary>
    [TypeConverter(typeof(StiTextDashboardInteractionConverter))]
    public class StiTextDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Text;

        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip | StiAvailableInteractionOnHover.ShowHyperlink;

        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ShowDashboard | StiAvailableInteractionOnClick.OpenHyperlink;

        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;

        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault;
        #endregion

        public StiTextDashboardInteraction()
        {
        }

        public StiTextDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
    }
}
