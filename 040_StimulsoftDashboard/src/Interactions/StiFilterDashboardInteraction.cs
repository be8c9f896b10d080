/*
 * Defines the filter interaction for dashboard elements. It identifies itself as Filter, offers a
 * tooltip on hover and filter application on click, and applies the filter on click by default. It
 * offers no data-manipulation options. The second constructor fills the hover action, click
 * action, tooltip and drill-down parameters in one call.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Stimulsoft.Dashboard.Interactions
{
    [TypeConverter(typeof(StiFilterDashboardInteractionConverter))]
    public class StiFilterDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Filter;

        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip;

        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ApplyFilter;

        /// <summary>
        /// Used as the click action when none has been chosen, and matches the only click option
        /// offered above.
        /// </summary>
        protected override StiInteractionOnClick DefaultOnClick => StiInteractionOnClick.ApplyFilter;

        /// <summary>
        /// Hidden from property browsing because this interaction offers no data-manipulation
        /// choices.
        /// </summary>
        [Browsable(false)]
        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;
        #endregion

        #region Methods

        public StiFilterDashboardInteraction()
        {
        }

        /// <summary>
        /// Values are assigned to the inherited properties as given, with no checks against the
        /// available hover and click options.
        /// </summary>
        public StiFilterDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, string toolTip, List<StiDashboardDrillDownParameter> drillDownParameters)
        {
            OnHover = onHover;
            OnClick = onClick;
            ToolTip = toolTip;
            DrillDownParameters = drillDownParameters;
        }
        #endregion
    }
}
