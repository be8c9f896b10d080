/*
 * Describes how a single column inside a cards element reacts to hover and click, with its
 * tooltip, hyperlink and drill-down settings kept in the base interaction. It restricts the click
 * actions offered to drill-down and opening a hyperlink. It reports itself as default only when
 * every setting is still empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    public class StiCardsColumnDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        /// <summary>
        /// The flags are combined with a bitwise OR, so both drill-down and hyperlink opening are
        /// offered as click choices and nothing else is.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick
        {
            get
            {
                return (StiAvailableInteractionOnClick.DrillDown | StiAvailableInteractionOnClick.OpenHyperlink);
            }
        }

        /// <summary>
        /// The column shares the table column identifier rather than having a cards-specific one.
        /// </summary>
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.TableColumn;

        /// <summary>
        /// Gets or sets a mouse event when hovering.
        /// </summary>
        [
        DefaultValue(StiInteractionOnHover.None)
        ]
        public override StiInteractionOnHover OnHover { get; set; }
        /// <summary>
        /// Returns true only when OnHover differs from None, the same value named in its
        /// DefaultValue attribute.
        /// </summary>
        protected override bool ShouldSerializeOnHover()
        {
            return OnHover != StiInteractionOnHover.None;
        }

        /// <summary>
        /// Gets or sets a mouse event when clicking.
        /// </summary>
        [
        DefaultValue(StiInteractionOnClick.None)
        ]
        public override StiInteractionOnClick OnClick { get; set; }
        /// <summary>
        /// Same rule as for hover: a click setting counts as changed only when it is not None.
        /// </summary>
        protected override bool ShouldSerializeOnClick()
        {
            return OnClick != StiInteractionOnClick.None;
        }

        [
        Browsable(false)
        ]
        public override bool IsDefault
        {
            get
            {
                // Every condition must hold, so a single changed setting makes the result false.
                // For example, ToolTip "x" gives false. A null DrillDownParameters list also gives
                // false, as does a list holding one parameter.
                return
                    !ShouldSerializeOnHover() &&
                    !ShouldSerializeOnClick() &&
                    HyperlinkDestination == StiInteractionOpenHyperlinkDestination.None &&
                    string.IsNullOrEmpty(Hyperlink) &&
                    string.IsNullOrEmpty(DrillDownPageKey) &&
                    DrillDownParameters != null && DrillDownParameters.Count == 0 &&
                    string.IsNullOrEmpty(ToolTip);
            }
        }
        #endregion

        #region Methods
        public StiCardsColumnDashboardInteraction()
        {
        }

        /// <summary>
        /// Every argument goes to the base constructor unchanged, and this class adds no state of
        /// its own.
        /// </summary>
        public StiCardsColumnDashboardInteraction(
            StiInteractionOnHover onHover,
            StiInteractionOnClick onClick,
            StiInteractionOpenHyperlinkDestination hyperlinkDestination,
            string toolTip,
            string hyperlink,
            string drillDownPageKey,
            List<StiDashboardDrillDownParameter> drillDownParameters) : 
            base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }
}
