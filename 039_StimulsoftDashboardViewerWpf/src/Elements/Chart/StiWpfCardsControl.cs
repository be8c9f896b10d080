/*
 * Draws a cards dashboard element through its atom and turns pointer input into the element's
 * configured interactions. RefreshChild rebuilds the atom from a data table. PaintAtom draws the
 * atom at the control's full size, or a no-result placeholder when the painter finds nothing to
 * show. On each mouse move, the pointer position is recorded against the element, and the
 * interaction's hyperlink and tooltip expressions are parsed again. The parsed text then drives
 * the hover popup and the cursor. A single lazily created StiToolTip serves both the HTML tooltip
 * and the hyperlink popup, and it is discarded on mouse leave. A left click either drills down
 * into another report page opened in a new tab or opens the parsed hyperlink.
 */
#region Usings
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    public class StiWpfCardsControl : StiWpfAtomElementControl
    {
        #region Properties

        /// <summary>
        /// Null when the current atom is not a StiWpfCardsAtom.
        /// </summary>
        public StiWpfCardsAtom CardsAtom => this.Atom as StiWpfCardsAtom;


        public IStiCardsElement CardsElement => this.Atom.Element as IStiCardsElement;

        protected string ToolTipString { get; set; }
        protected string HyperlinkString { get; set; }

        /// <summary>
        /// Null when the element has no interaction or its interaction is not a
        /// StiDashboardInteraction, so callers check it before use.
        /// </summary>
        protected StiDashboardInteraction Interaction => (this.Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;

        #endregion

        #region Methods

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);
            this.PaintAtom(dc);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mousePosition = e.GetPosition(this);
            // The position is stored against the element itself; OnMouseLeave clears it with
            // ResetMouseOver.
            StiCardsElementMouseOverHelper.SetMouseOverPoint(this.CardsElement, new PointD(mousePosition.X, mousePosition.Y));

            // Both strings are null when the matching interaction expression is blank, and
            // otherwise hold the expression parsed in the element's context.
            this.HyperlinkString = this.GetHyperlink();
            this.ToolTipString = this.GetToolTip();

            base.OnMouseMove(e);

            // Because && binds tighter than ||, this returns when there is no interaction, or when
            // click and hover are both None.
            if (this.Interaction == null || this.Interaction.OnClick == StiInteractionOnClick.None && this.Interaction.OnHover == StiInteractionOnHover.None) {
                return;
            }

            if (this.Interaction.OnHover == StiInteractionOnHover.ShowToolTip) {
                var text = !string.IsNullOrEmpty(this.ToolTipString) ? this.ToolTipString : "";

                if (!string.IsNullOrEmpty(text)) {
                    // The HTML content is rebuilt only when the parsed text differs from the text
                    // already shown, so moving within the same card does not recreate it.
                    if (!string.IsNullOrWhiteSpace(this.Interaction.ToolTip) && this.htmlTooltipText != text) {
                        var colors = StiControlColorCollection.GetActionColors(Element);
                        // The tool tip is created once and then reused; its brushes follow the
                        // dark-mode flag of the element's action colors.
                        if (this.toolTip == null) {
                            this.toolTip = new StiToolTip() {
                                Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                                BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                                Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush()
                            };
                        }

                        this.htmlTooltipText = text;
                        this.toolTip.Content = new StiHtmlToolTipControl(text) { TextColor = colors.IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333") };
                        this.toolTip.Placement = PlacementMode.Relative;
                        this.toolTip.IsOpen = true;
                    }
                } else {
                    // Empty parsed text closes and drops the tool tip and forgets the shown text,
                    // so the next non-empty text builds a fresh one.
                    if (toolTip != null) {
                        toolTip.IsOpen = false;
                        this.toolTip = null;
                        this.htmlTooltipText = null;
                    }
                }
            }

            var _Hyperlink = !string.IsNullOrEmpty(this.HyperlinkString) ? this.HyperlinkString : "";

            // A link click gets a hand cursor only when the parsed link is non-blank, while
            // drill-down always gets one; the cursor goes back to Arrow only in OnMouseLeave.
            if (this.Interaction.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(_Hyperlink)) {
                this.Cursor = System.Windows.Input.Cursors.Hand;
            }
            if (this.Interaction.OnClick == StiInteractionOnClick.DrillDown) {
                this.Cursor = System.Windows.Input.Cursors.Hand;
            }

            // The hyperlink popup shares the toolTip field with the HTML tooltip and shows the
            // link as plain content.
            if (this.Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(_Hyperlink)) {
                var colors = StiControlColorCollection.GetActionColors(this.Element);
                if (this.toolTip == null) {
                    this.toolTip = new StiToolTip() {
                        Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                        BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                        Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush()
                    };

                    this.toolTip.Placement = PlacementMode.Relative;
                }

                // The popup is refreshed when the link differs from the last one shown or the
                // popup is closed; hovering the same link again changes nothing.
                if (this.hyperlinkTooltipText != _Hyperlink || !toolTip.IsOpen) {
                    this.hyperlinkTooltipText = _Hyperlink;
                    this.toolTip.Content = _Hyperlink;
                    this.toolTip.IsOpen = true;
                }

            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.toolTip != null) {
                this.toolTip.IsOpen = false;
                this.toolTip = null;
            }
            this.htmlTooltipText = null;

            this.Cursor = System.Windows.Input.Cursors.Arrow;

            StiCardsElementMouseOverHelper.ResetMouseOver(this.CardsElement);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (this.Interaction == null) {
                return;
            }

            // Only DrillDown and OpenHyperlink react to a click; every other OnClick value is
            // ignored.
            switch (this.Interaction.OnClick) {
                case StiInteractionOnClick.DrillDown:
                    this.OnClick_ShowDashboard();
                    break;

                case StiInteractionOnClick.OpenHyperlink:
                    this.OnClick_OpenHyperlink();
                    break;
            }
        }

        private void OnClick_ShowDashboard()
        {
            // Drill-down needs a page key that matches the Guid of a report page; otherwise
            // nothing happens.
            if (string.IsNullOrWhiteSpace(this.Interaction.DrillDownPageKey)) {
                return;
            }

            var page = this.Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == this.Interaction.DrillDownPageKey);
            if (page == null) {
                return;
            }

            // Each drill-down parameter becomes a name/value pair, with its expression parsed
            // against this element, and is handed to the new tab.
            var parameters = this.Interaction.DrillDownParameters.Select(d =>
                new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, (Stimulsoft.Base.IStiReportComponent)this.Element))
            ).ToList();

            var component = this.Element as StiComponent;
            // The tab is titled with the component's alias, or with its name when the alias is
            // blank.
            var name = string.IsNullOrWhiteSpace(component.Alias) ? component.Name : component.Alias;

            this.NewTab(page, name, parameters);
        }

        private void OnClick_OpenHyperlink()
        {
            // Any exception from parsing or launching is shown in a message box instead of
            // propagating.
            try {
                var url = this.GetHyperlink();

                if (string.IsNullOrWhiteSpace(url)) {
                    return;
                }

                // The global hyperlink-click event is tried first, and the process is started only
                // when it returns false.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, url)) {
                    StiProcess.Start(url);
                }
            } catch (Exception e) {
                StiMessageBox.Show(Window.GetWindow(this), e.Message, Loc.Get("FormViewer", "title"));
            }
        }

        public override void PaintAtom(DrawingContext dc)
        {
            if (this.Atom == null) {
                return;
            }

            var painter = new StiElementWpfPainter();
            // Setting Location on every paint makes the atom follow the control's current
            // ActualWidth and ActualHeight.
            if (painter.IsNoResult(this.Atom.Element, this.Atom.DataTable)) {
                painter.PaintNoResult(dc, new RectangleD(0, 0, this.ActualWidth, this.ActualHeight), this.Atom.Element, 1);

            } else {
                this.Atom.Location = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
                this.Atom.Paint(dc);
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            // The atom is recreated at the current size; if the factory returns another atom type,
            // Atom becomes null and PaintAtom draws nothing.
            this.Atom = StiWpfElementAtom.Get(new RectangleD(0, 0, ActualWidth, ActualHeight), this.Element, dataTable) as StiWpfCardsAtom;
        }

        public void RecalculateSize(System.Drawing.Rectangle rect)
        {
            if (this.Atom == null) {
                return;
            }

            // lockResize stops this method from running again while it is setting Width and
            // Height.
            if (!this.lockResize) {
                this.lockResize = true;

                var rectF = this.CardsAtom.GetContentRectangle(RectangleD.CreateFromRectangle(rect));

                // Width is used as computed, but Height is divided by the UI scale factor; for
                // example, a content height of 300 with a factor of 1.5 gives 200. Both values are
                // truncated to whole numbers.
                this.Width = (int)rectF.Width;
                this.Height = (int)(rectF.Height / StiScaleUI.Factor);

                this.lockResize = false;
            }
        }

        private string GetHyperlink()
        {
            if (string.IsNullOrWhiteSpace(this.Interaction?.Hyperlink)) {
                return null;
            }

            return StiReportParser.Parse(this.Interaction.Hyperlink, (Stimulsoft.Base.IStiReportComponent)this.Element);
        }

        private string GetToolTip()
        {
            if (string.IsNullOrWhiteSpace(this.Interaction?.ToolTip)) {
                return null;
            }

            return StiReportParser.Parse(this.Interaction.ToolTip, (Stimulsoft.Base.IStiReportComponent)this.Element);
        }

        #endregion

        #region Fields

        /// <summary>
        /// The HTML text currently shown, compared in OnMouseMove to skip redundant rebuilds.
        /// </summary>
        private string htmlTooltipText;
        /// <summary>
        /// The hyperlink currently shown in the popup.
        /// </summary>
        private string hyperlinkTooltipText;
        private bool lockResize;
        /// <summary>
        /// Shared by the tooltip and hyperlink modes; null whenever no popup exists.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip toolTip;

        #endregion

        public StiWpfCardsControl(StiWpfDashboardViewerControl viewer, Stimulsoft.Report.Dashboard.IStiElement element)
            : base(viewer, element)
        {
        }
    }
}
