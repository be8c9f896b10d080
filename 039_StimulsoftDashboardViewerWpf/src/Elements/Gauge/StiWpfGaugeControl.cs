/*
 * Renders a gauge dashboard element in WPF by handing the drawing to an atom, and turns the
 * element's interaction settings into hover popups and a hand cursor. OnRender calls PaintAtom,
 * which clears the hosted canvas and then does one of three things: draws an empty-data
 * placeholder, draws a no-result placeholder, or gives the canvas, bounds and drawing context to
 * the atom. RefreshChild rebuilds the atom from a new data table, and setting Atom schedules a
 * repaint. On mouse move, the hyperlink and tooltip templates are parsed with the Series, Target
 * and Value constants, and the pointer is then stored on the gauge element. Mouse leave closes
 * both popups and resets that mouse-over state.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Gauge
{
    #region Using

    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Controls.Wpf;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
    using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
    using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
    using Stimulsoft.Dashboard.Interactions;
    using Stimulsoft.Report.Dashboard;
    using Stimulsoft.Report.Dashboard.Helpers;
    using Stimulsoft.Report.Dashboard.Styles;
    using Stimulsoft.Report.Gauge;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    #endregion Using

    public class StiWpfGaugeControl : StiWpfBaseElementControl
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and set as Content; it is cleared on every paint and passed
        /// to the atom before the atom draws.
        /// </summary>
        private Canvas canvas;
        /// <summary>
        /// Kept so that the previous hyperlink popup can be closed before a new one opens.
        /// </summary>
        private StiToolTip toolTipHyperlink;
        /// <summary>
        /// Kept so that the previous HTML tooltip can be closed before a new one opens, which keeps
        /// at most one open.
        /// </summary>
        private StiToolTip toolTipHtml;
        private string lastToolTipStr;
        /// <summary>
        /// Last hyperlink shown in a popup; the popup is rebuilt only when the parsed link differs
        /// from this value.
        /// </summary>
        private string lastHyperlink;
        private StiWpfGaugeAtom atom;

        #endregion Fields

        #region Properties
        /// <summary>
        /// The setter compares references and invalidates only on a real change, so assigning the
        /// same atom again does not repaint.
        /// </summary>
        public StiWpfGaugeAtom Atom
        {
            get { return this.atom; }
            set
            {
                if (this.atom != value)
                {
                    this.atom = value;
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Reads the element from the current atom, so Atom must be set first.
        /// </summary>
        public IStiGaugeElement GaugeElement => (IStiGaugeElement)(Atom as StiWpfGaugeAtom).Element;

        protected string ToolTipString { get; set; }

        protected string HyperlinkString { get; set; }

        /// <summary>
        /// Null when the element does not implement IStiElementInteraction or its interaction is
        /// not a StiDashboardInteraction; the mouse handlers treat null as "no interaction".
        /// </summary>
        protected StiDashboardInteraction Interaction => (Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Draws nothing when there is no atom.
        /// </summary>
        protected virtual void PaintAtom(DrawingContext dc)
        {
            if (this.Atom == null)
            {
                return;
            }

            // Clears the canvas children and makes the background transparent, so nothing left on
            // the canvas from the previous paint stays visible.
            if (this.canvas != null)
            {
                this.canvas.Children.Clear();
                this.canvas.Background = new StiSolidBrush(System.Drawing.Color.Transparent).ToWpfBrush();
            }

            var painter = new StiGaugeElementWpfPainter();

            // The bounds always start at the origin and take the control's current rendered size.
            var rect = new RectangleD(0, 0, ActualWidth, ActualHeight);
            // Empty data is checked before no-result, so a table that fits both cases gets the
            // empty-data placeholder.
            if (painter.IsEmptyData(Atom.Element, Atom.DataTable))
            {
                painter.PaintEmptyData(dc, rect, Element, null);
            }
            else if (painter.IsNoResult(Atom.Element, Atom.DataTable))
            {
                painter.PaintNoResult(dc, rect, Element, null);
            }
            else
            {
                // The atom needs its canvas and location set before Paint.
                this.Atom.Canvas = this.canvas;
                this.Atom.Location = rect;
                (this.Atom as StiWpfGaugeAtom).Paint(dc);
            }
        }

        /// <summary>
        /// Builds a new atom that matches the current size. If the factory returns something other
        /// than a gauge atom, Atom becomes null and PaintAtom draws nothing.
        /// </summary>
        public void RefreshChild(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            var atom = StiWpfElementAtom.Get(new RectangleD(0, 0, ActualWidth, ActualHeight), Element, dataTable);
            Atom = atom as StiWpfGaugeAtom;
        }

        /// <summary>
        /// Sizes the control to the atom's content rectangle, cutting off fractions; for example,
        /// 120.7 by 80.2 becomes 120 by 80. Does nothing when there is no atom.
        /// </summary>
        public void RecalculateSize(System.Drawing.Rectangle rect)
        {
            if (this.Atom == null) { return; }

            var constraints = this.Atom.GetContentRectangle(RectangleD.CreateFromRectangle(rect), this.Element);

            this.Width = (int)constraints.Width;
            this.Height = (int)constraints.Height;
        }

        /// <summary>
        /// Returns null when the helper has no mouse-over data. Otherwise it exposes Series, Target
        /// and Value as named constants for the parser.
        /// </summary>
        protected Dictionary<string, object> GetConstants()
        {
            var data = StiGaugeElementMouseOverHelper.GetMouseOverData(GaugeElement);
            if (data == null)
                return null;
            return new Dictionary<string, object>
            {
                { "Series", data.Series },
                { "Target", data.Target },
                { "Value", data.Value }
            };
        }

        /// <summary>
        /// Returns null when the hyperlink template is null, empty or whitespace, or when there is
        /// no mouse-over data; otherwise it returns the parsed template.
        /// </summary>
        private string GetHyperlink()
        {
            if (string.IsNullOrWhiteSpace(Interaction?.Hyperlink)) return null;

            var constants = GetConstants();
            if (constants == null)
                return null;

            return Stimulsoft.Report.Dashboard.StiReportParser.Parse(Interaction.Hyperlink, Element, false, constants, true, false);
        }

        /// <summary>
        /// Works like GetHyperlink but uses the tooltip template.
        /// </summary>
        private string GetToolTip()
        {
            if (string.IsNullOrWhiteSpace(Interaction?.ToolTip)) return null;

            var constants = GetConstants();
            if (constants == null)
                return null;

            return Stimulsoft.Report.Dashboard.StiReportParser.Parse(Interaction.ToolTip, Element, false, constants, true, false);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            this.PaintAtom(drawingContext);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Both strings are parsed from mouse-over data before this move's point is stored on
            // the element.
            this.HyperlinkString = this.GetHyperlink();
            this.ToolTipString = this.GetToolTip();

            var point = e.GetPosition(this);

            StiGaugeElementMouseOverHelper.SetMouseOverPoint(GaugeElement, new PointD(point.X, point.Y));

            base.OnMouseMove(e);
            // With no interaction, or with both click and hover set to None, the method stops
            // after storing the point, so the cursor, the popups and the repaint are left alone.
            if (this.Interaction == null || (this.Interaction.OnClick == StiInteractionOnClick.None && this.Interaction.OnHover == StiInteractionOnHover.None))
            {
                return;
            }

            if (this.Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                // Null becomes an empty string, so one emptiness test covers both.
                string tt = !string.IsNullOrEmpty(ToolTipString) ? ToolTipString : "";

                if (!string.IsNullOrEmpty(tt))
                {
                    if (!string.IsNullOrWhiteSpace(this.Interaction.ToolTip))
                    {
                        lastToolTipStr = tt;

                        // A new styled tooltip is built on every move while the text is non-empty,
                        // and the old one is closed first.
                        if (this.toolTipHtml != null) this.toolTipHtml.IsOpen = false;

                        var style = StiDashboardStyleHelper.GetGaugeStyle(GaugeElement);

                        this.toolTipHtml = new StiToolTip
                        {
                            Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                            Content = new StiHtmlToolTipControl(tt) { TextColor = style.Core.ForeColor },
                            Background = style.Core.Brush.ToWpfBrush(),
                            BorderBrush = style.Core.BorderColor.ToWpfBrush(),
                            Foreground = style.Core.ForeColor.ToWpfBrush(),
                            StrokeThickness = style.Core.BorderWidth,
                            Padding = new System.Windows.Thickness(10)
                        };
                        this.toolTipHtml.IsOpen = true;
                    }
                }
                else
                {
                    // Empty tooltip text closes any open tooltip.
                    this.lastToolTipStr = null;
                    if (this.toolTipHtml != null) this.toolTipHtml.IsOpen = false;
                }
            }

            var hlink = !string.IsNullOrEmpty(this.HyperlinkString) ? this.HyperlinkString : "";

            // Drill-down shows the hand cursor only when a non-blank hyperlink exists;
            // ShowDashboard always shows it.
            if (this.Interaction.OnClick == StiInteractionOnClick.DrillDown && !string.IsNullOrWhiteSpace(hlink))
            {
                this.Cursor = Cursors.Hand;
            }
            if (this.Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
            {
                this.Cursor = Cursors.Hand;
            }
            // Checking against lastHyperlink stops the popup from flickering as the mouse moves
            // over the same link.
            if (this.Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(hlink) && this.lastHyperlink != hlink)
            {
                this.lastHyperlink = hlink;

                if (this.toolTipHyperlink != null) this.toolTipHyperlink.IsOpen = false;

                var style = StiDashboardStyleHelper.GetGaugeStyle(GaugeElement);
                this.toolTipHyperlink = new StiToolTip()
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Foreground = style.Core.ForeColor.ToWpfBrush(),
                    Content = hlink
                };
                this.toolTipHyperlink.IsOpen = true;
            }

            // Repaints so that the gauge can reflect the new mouse-over point.
            this.InvalidateVisual();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.toolTipHtml != null) this.toolTipHtml.IsOpen = false;
            if (this.toolTipHyperlink != null) this.toolTipHyperlink.IsOpen = false;
            // Clearing the last hyperlink lets the same link open a popup again when the mouse
            // comes back.
            this.lastHyperlink = null;
            StiGaugeElementMouseOverHelper.ResetMouseOver(GaugeElement);
        }
        #endregion Methods

        /// <summary>
        /// The canvas becomes the content at once, so PaintAtom always has a surface to clear and
        /// hand to the atom.
        /// </summary>
        public StiWpfGaugeControl(StiWpfDashboardViewerControl viewer, Stimulsoft.Report.Dashboard.IStiElement element) : base(viewer, element)
        {
            this.canvas = new Canvas();
            this.Content = this.canvas;
        }
    }
}
