/*
 * Supplies the interaction settings of shape widgets through a small abstract base,
 * StiSimpleDashboardInteraction. That base limits clicks to opening a hyperlink or drilling down,
 * and judges defaults only from the inherited click, hover, hyperlink, drill-down and tooltip
 * settings. StiShapeDashboardInteraction adds nothing but its identifier and forwards its
 * constructor arguments. Neither class adds JSON properties of its own.
 */
using Color = System.Drawing.Color;
using ColorConverter = System.Drawing.ColorConverter;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data;
using Stimulsoft.Dashboard.Interactions.Design;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using System.Collections.Generic;

namespace Stimulsoft.Dashboard.Interactions
{
	/// <summary>
	/// Represents the interaction of the widget of the StiShapeWidget.
	/// </summary>
    [TypeConverter(typeof(StiShapeDashboardInteractionConverter))]
    public class StiShapeDashboardInteraction : StiSimpleDashboardInteraction
    {
        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Shape;
        #endregion

        #region Constructor
        public StiShapeDashboardInteraction()
        {
        }

        /// <summary>
        /// Forwards all seven arguments unchanged through StiSimpleDashboardInteraction to
        /// StiDashboardInteraction.
        /// </summary>
        public StiShapeDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters) : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }

    /// <summary>
    /// Has no layout or button settings, so IsDefault has no layout part; subclasses supply only
    /// Ident.
    /// </summary>
    public abstract class StiSimpleDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.DrillDown;
        
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnClick.None)]
        public override StiInteractionOnClick OnClick { get; set; }
        /// <summary>
        /// True only when OnClick is not None, and IsDefault negates it.
        /// </summary>
        protected override bool ShouldSerializeOnClick()
        {
            return this.OnClick != StiInteractionOnClick.None;
        }

        /// <summary>
        /// A null DrillDownParameters list makes the result false, as does any item in it; the
        /// string settings pass when null or empty.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            !this.ShouldSerializeOnHover() &&
            !this.ShouldSerializeOnClick() &&
            this.HyperlinkDestination == StiInteractionOpenHyperlinkDestination.Local &&
            string.IsNullOrEmpty(this.Hyperlink) &&
            string.IsNullOrEmpty(this.DrillDownPageKey) &&
            this.DrillDownParameters != null && this.DrillDownParameters.Count == 0 &&
            string.IsNullOrEmpty(this.ToolTip);
        #endregion

        #region Constructor
        public StiSimpleDashboardInteraction()
        {
        }

        public StiSimpleDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters) : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }
}
