/*
 * Draws an indicator dashboard element inside the WPF dashboard viewer and handles its hover and
 * click interactions. On render, PaintAtom draws only a transparent fill when the painter reports
 * no result or empty data; otherwise it sizes the atom to the control and paints it. On each mouse
 * move, the pointer position is stored on the element through the mouse-over helper. Hyperlink and
 * tooltip expressions are then evaluated with constants built from that mouse-over data, and a
 * tooltip is rebuilt only when its evaluated text changes. A click either opens a drill-down page
 * in a new tab or launches the evaluated hyperlink. Leaving the control closes both tooltips,
 * clears the cached texts and resets the mouse-over state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Indicator
{
    public class StiWpfIndicatorControl : StiWpfAtomElementControl
    {
        #region Properties
        /// <summary>
        /// Uses a soft cast, so this is null whenever the atom is missing or is not an indicator
        /// atom.
        /// </summary>
        public StiWpfIndicatorAtom IndicatorAtom => Atom as StiWpfIndicatorAtom;

        /// <summary>
        /// Uses a hard cast, so it throws if the atom's element is not an indicator element.
        /// </summary>
        public IStiIndicatorElement IndicatorElement => (IStiIndicatorElement)Atom.Element;
        #endregion

        #region Fields
        private StiWpfIndicatorElementControl elementControl;
        /// <summary>
        /// Holds the plain-text tooltip used by the ShowHyperlink hover mode; it is closed and
        /// replaced whenever the shown hyperlink changes.
        /// </summary>
        private StiToolTip toolTipHyperlink;
        /// <summary>
        /// Holds the styled HTML tooltip used by the ShowToolTip hover mode, replaced in the same
        /// way as the hyperlink tooltip.
        /// </summary>
        private StiToolTip toolTipHtml;
        #endregion

        #region Methods.Paint
        public override void PaintAtom(DrawingContext dc)
        {
            if (Atom == null)
                return;

            var painter = new StiElementWpfPainter();

            // Both the no-result and empty-data cases fill the whole control with a transparent
            // brush rather than drawing nothing, so the area still takes part in WPF hit testing
            // and keeps receiving mouse events.
            if (painter.IsNoResult(Atom.Element, Atom.DataTable))
            {
                dc.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new System.Windows.Rect(0, 0, ActualWidth, ActualHeight));
                return;
            }

            if (painter.IsEmptyData(Atom.Element, Atom.DataTable))
            {
                dc.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new System.Windows.Rect(0, 0, ActualWidth, ActualHeight));
                return;
            }

            // The location is reset on every paint so the atom follows the control's current size;
            // a 200 by 80 control gives the rectangle (0, 0, 200, 80).
            Atom.Location = new RectangleD(0, 0, ActualWidth, ActualHeight);

            Atom.Paint(dc);
        }
        #endregion

        #region Methods
        public override void RefreshChild(StiDataTable dataTable)
        {
            // The atom is rebuilt from the new data table at the current size. If the factory
            // returns another atom type, the soft cast leaves Atom null and PaintAtom then draws
            // nothing.
            this.Atom = StiWpfElementAtom.Get(new RectangleD(0, 0, ActualWidth, ActualHeight), Element, dataTable) as StiWpfIndicatorAtom;
        }

        public void RecalculateSize(Rectangle rect)
        {
            if (Atom == null)
                return;

            // Width and Height become the atom's content rectangle for the given bounds, truncated
            // to whole numbers, so a width of 120.7 becomes 120.
            var contRect = IndicatorAtom.GetContentRectangle(RectangleD.CreateFromRectangle(rect));
            this.Width = (int)contRect.Width;
            this.Height = (int)contRect.Height;
        }
        #endregion

        #region IStiInteractions
        /// <summary>
        /// This is null when the element has no interaction interface or its interaction is not a
        /// StiDashboardInteraction.
        /// </summary>
        protected StiDashboardInteraction Interaction => ((this.Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction);

        private void OnClick_ShowDashboard()
        {
            if (string.IsNullOrWhiteSpace(Interaction.DrillDownPageKey))
                return;

            // The drill-down target is the report page whose Guid equals DrillDownPageKey. A blank
            // key or an unmatched page ends the click silently.
            var page = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == this.Interaction.DrillDownPageKey);
            if (page == null)
                return;

            var constants = GetConstants();

            // Each drill-down parameter pairs its name with its expression parsed against the
            // element, using the current mouse-over constants, which may be null.
            var parameters = Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, this.Element, false, constants))).ToList();

            var comp = this.Element as StiComponent;
            // The new tab is captioned with the component's alias, or with its name when the alias
            // is blank.
            var text = string.IsNullOrWhiteSpace(comp.Alias) ? comp.Name : comp.Alias;
            NewTab(page, text, parameters);
        }

        private void OnClick_OpenHyperlink()
        {
            try
            {
                var hyperlink = GetHyperlink();
                if (string.IsNullOrWhiteSpace(hyperlink))
                    return;

                // The global hyperlink event gets the first chance to handle the link. The process
                // is started only when that event returns false and the text is an http, https or
                // mailto address.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, hyperlink) && IsWebAddress(hyperlink))
                    StiProcess.Start(hyperlink);
            }
            catch (Exception e)
            {
                // Any failure, including from the event handlers or process start, is reported in
                // a message box owned by the viewer's window.
                StiMessageBox.Show(StiWindowHelper.FindWindow(this.Viewer), e.Message, Stimulsoft.Base.Localization.Loc.Get("FormViewer", "title"));
            }
        }

        private static bool IsWebAddress(string hyperlink)
        {
            // The text is trimmed and must parse as an absolute URI; relative paths fail here, and
            // other schemes such as file fail on the next line.
            if (!Uri.TryCreate(hyperlink.Trim(), UriKind.Absolute, out var uri))
                return false;

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto;
        }

        protected Dictionary<string, object> GetConstants()
        {
            // With no mouse-over data the method returns null, and the hyperlink and tooltip
            // lookups then yield null as well.
            var mouseOverData = StiIndicatorElementMouseOverHelper.GetMouseOverData(IndicatorElement);
            if (mouseOverData == null)
                return null;

            // Series, Target and Value are the names that interaction expressions can refer to
            // when they are parsed.
            var constants = new Dictionary<string, object>
            {
                { "Series", mouseOverData.Series },
                { "Target", mouseOverData.Target },
                { "Value", mouseOverData.Value }
            };
            return constants;
        }

        private string GetHyperlink()
        {
            // Returns null when no hyperlink template is set or when there is no mouse-over data
            // to evaluate it against.
            if (string.IsNullOrWhiteSpace(Interaction.Hyperlink))
                return null;

            var constants = GetConstants();
            if (constants == null)
                return null;

            var text = StiReportParser.Parse(Interaction.Hyperlink, Element, false, constants);
            return text;
        }

        private string GetToolTip()
        {
            // Follows the same rules as GetHyperlink but evaluates the tooltip template.
            if (string.IsNullOrWhiteSpace(Interaction.ToolTip))
                return null;

            var constants = GetConstants();
            if (constants == null)
                return null;

            var text = StiReportParser.Parse(Interaction.ToolTip, Element, false, constants);
            return text;
        }
        #endregion

        #region Events
        protected override void OnRender(DrawingContext drawingContext)
        {
            PaintAtom(drawingContext);
        }
        #endregion

        #region Mouse Handlers
        protected override void OnMouseMove(MouseEventArgs e)
        {
            var pos = e.GetPosition(this);
            StiIndicatorElementMouseOverHelper.SetMouseOverPoint(IndicatorElement, new PointD(pos.X, pos.Y));
            // The atom is repainted without a drawing context right after the new pointer position
            // is stored.
            Atom.Paint(null);
            base.OnMouseMove(e);

            // Because && binds tighter than ||, this returns when there is no interaction, or when
            // both OnClick and OnHover are None.
            if (Interaction == null || Interaction.OnClick == StiInteractionOnClick.None && Interaction.OnHover == StiInteractionOnHover.None)
                return;

            // Both strings are re-evaluated on every move, so they track whichever part of the
            // indicator is under the pointer.
            HyperlinkString = GetHyperlink();
            ToolTipString = GetToolTip();

            if (Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                var s = !string.IsNullOrEmpty(ToolTipString) ? ToolTipString : "";
                if (!string.IsNullOrEmpty(s))
                {
                    // The tooltip is recreated only when the evaluated text differs from the last
                    // one shown, which avoids reopening it on every pixel of movement.
                    if (!string.IsNullOrWhiteSpace(Interaction.ToolTip) && this.lastToolTipStr != s)
                    {
                        this.lastToolTipStr = s;

                        if (toolTipHtml != null)
                        {
                            toolTipHtml.IsOpen = false;
                        }

                        var style = StiDashboardStyleHelper.GetIndicatorStyle(IndicatorElement);

                        // Colours, border and padding come from the indicator's style, and only
                        // the top-right corner radius is used for the whole tooltip.
                        toolTipHtml = new StiToolTip
                        {
                            Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                            Content = new StiHtmlToolTipControl(s)
                            {
                                TextColor = StiBrush.ToColor(style.ToolTipTextBrush),
                            },
                            Background = style.ToolTipBrush.ToWpfBrush(),
                            BorderBrush = style.ToolTipBorder.Color.ToWpfSolidColorBrush(),
                            Foreground = style.ToolTipTextBrush.ToWpfBrush(),
                            StrokeThickness = style.ToolTipBorder.Size,
                            BorderStyle = style.ToolTipBorder.Style.GetStrokeDashArray(),
                            CornerRadius = style.ToolTipCornerRadius.TopRight,
                            Padding = new System.Windows.Thickness(10),
                        };

                        toolTipHtml.IsOpen = true;
                    }
                }
                else
                {
                    // Clearing the cache when the text is empty means the same text reopens the
                    // tooltip if it later reappears.
                    this.lastToolTipStr = null;

                    if (toolTipHtml != null)
                    {
                        toolTipHtml.IsOpen = false;
                    }
                }
            }

            var hyperlink = !string.IsNullOrEmpty(HyperlinkString) ? HyperlinkString : "";
            if (Interaction.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(hyperlink))
            {
                // The hand cursor appears only while an OpenHyperlink click has a non-blank
                // hyperlink; ShowDashboard always shows it.
                Cursor = Cursors.Hand;
            }

            if (Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
            {
                Cursor = Cursors.Hand;
            }

            if (Interaction.OnHover == StiInteractionOnHover.ShowHyperlink)
            {
                if (!string.IsNullOrWhiteSpace(hyperlink))
                {
                    // As with the HTML tooltip, this one is replaced only when the hyperlink text
                    // changes.
                    if (this.lastHyperlink != hyperlink)
                    {
                        this.lastHyperlink = hyperlink;

                        if (toolTipHyperlink != null)
                        {
                            toolTipHyperlink.IsOpen = false;
                        }

                        var style = StiDashboardStyleHelper.GetIndicatorStyle(IndicatorElement);

                        toolTipHyperlink = new StiToolTip
                        {
                            Foreground = StiBrush.ToColor(style.ToolTipTextBrush).ToWpfBrush(),
                            Content = hyperlink,
                            Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                        };
                        toolTipHyperlink.IsOpen = true;
                    }
                }
            }

            // Invalidation leads to OnRender and PaintAtom, redrawing the indicator with the new
            // hover state.
            InvalidateVisual();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (toolTipHtml != null)
            {
                toolTipHtml.IsOpen = false;
            }

            if (toolTipHyperlink != null)
            {
                toolTipHyperlink.IsOpen = false;
            }

            // Clearing both caches lets the same texts open their tooltips again when the pointer
            // comes back.
            this.lastToolTipStr = null;
            this.lastHyperlink = null;

            StiIndicatorElementMouseOverHelper.ResetMouseOver(IndicatorElement);
            InvalidateVisual();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // When Interaction is null the switch value is null and no case runs; any other
            // OnClick value is also ignored.
            switch (Interaction?.OnClick)
            {
                case StiInteractionOnClick.ShowDashboard:
                    OnClick_ShowDashboard();
                    break;

                case StiInteractionOnClick.OpenHyperlink:
                    OnClick_OpenHyperlink();
                    break;
            }
        }
        #endregion

        #region Properties.IStiToolTip
        /// <summary>
        /// Set on each mouse move to the last evaluated tooltip text, which may be null.
        /// </summary>
        protected string ToolTipString { get; set; }

        /// <summary>
        /// Set on each mouse move to the last evaluated hyperlink text, which may be null.
        /// </summary>
        protected string HyperlinkString { get; set; }
        #endregion
        /// <summary>
        /// The last tooltip and hyperlink texts actually shown, compared against new evaluations to
        /// decide whether to rebuild a tooltip.
        /// </summary>
        private string lastToolTipStr;
        private string lastHyperlink;

        public StiWpfIndicatorControl(StiWpfDashboardViewerControl viewer, StiWpfIndicatorElementControl elementControl, IStiElement element)
            : base(viewer, element)
        {
            this.elementControl = elementControl;
        }
    }
}
