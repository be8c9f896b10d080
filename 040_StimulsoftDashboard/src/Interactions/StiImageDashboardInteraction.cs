/*
 * Defines the image interaction type, which adds only its Image identifier to the hover, click,
 * hyperlink and drill-down behaviour inherited from StiSimpleDashboardInteraction. The
 * parameterized constructor passes every value to the base constructor unchanged, so the image
 * type does no setup of its own.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Interactions
{
    [TypeConverter(typeof(StiImageDashboardInteractionConverter))]
    public class StiImageDashboardInteraction : StiSimpleDashboardInteraction
    {
        #region Properties
        /// <summary>
        /// The identifier is the only thing that sets this type apart from the base simple
        /// interaction.
        /// </summary>
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Image;
        #endregion

        #region Methods
        public StiImageDashboardInteraction()
        {
        }

        /// <summary>
        /// Parameters keep the base constructor's order, with the hyperlink destination before the
        /// tooltip and hyperlink text.
        /// </summary>
        public StiImageDashboardInteraction(
            StiInteractionOnHover onHover,
            StiInteractionOnClick onClick,
            StiInteractionOpenHyperlinkDestination hyperlinkDestination,
            string toolTip,
            string hyperlink,
            string drillDownPageKey,
            List<StiDashboardDrillDownParameter> drillDownParameters) : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }
}
