/*
 * Draws a progress element as an atom and turns mouse movement and clicks into its dashboard
 * interactions. Mouse moves record the hover point in StiProgressElementMouseOverHelper and
 * repaint. The hover data read back from that helper supplies the Series, Target and Value
 * constants used to parse tooltip, hyperlink and drill-down expressions. Clicks either open a
 * drill-down page in a new tab or launch a hyperlink. Resizing goes through SetBoundsCore, which
 * shrinks the control to the atom's content rectangle under a re-entrancy flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Elements.Progress
{
    [ToolboxItem(false)]
    public class StiProgressControl : StiAtomElementControl
    {
        #region Properties
        public StiProgressAtom ProgressAtom => this.Atom as StiProgressAtom;

        public IStiProgressElement ProgressElement => this.Atom.Element as IStiProgressElement;

        protected string ToolTipString { get; set; }

        protected string HyperlinkString { get; set; }

        /// <summary>
        /// Null when the element has no interaction or it is not a StiDashboardInteraction; the
        /// mouse and click handlers then stop after hover tracking and the component click.
        /// </summary>
        protected StiDashboardInteraction Interaction => (this.Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;

        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            this.PaintAtom(e.Graphics);
        }

        /// <summary>
        /// Set while RecalculateSize assigns Width and Height, because those assignments call
        /// SetBoundsCore and so RecalculateSize again; the flag stops that second pass.
        /// </summary>
        private bool lockResize;

        /// <summary>
        /// Both tooltips are created lazily on first hover and are disposed in Dispose.
        /// </summary>
        private StiInteractiveHtmlToolTip toolTipHtml;
        private StiHyperlinkToolTip toolTipHyperlink;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Both texts are parsed against the hover constants from GetConstants, so they are
            // null while no hover data exists.
            this.HyperlinkString = this.GetHyperlink();
            this.ToolTipString = this.GetToolTip();

            var position = PointToClient(Cursor.Position);
            // The cursor is converted to client coordinates and stored per element, so the atom
            // can paint the hovered part and GetConstants can read it back; Refresh repaints
            // immediately.
            StiProgressElementMouseOverHelper.SetMouseOverPoint(this.ProgressElement, new PointD(position.X, position.Y));

            this.Refresh();

            base.OnMouseMove(e);

            // Only hover tracking runs when there is no interaction, or when both click and hover
            // actions are None.
            if (this.Interaction == null || (this.Interaction.OnClick == StiInteractionOnClick.None && this.Interaction.OnHover == StiInteractionOnHover.None)) return;

            if (this.Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                var toolTipString = !string.IsNullOrEmpty(this.ToolTipString) ? this.ToolTipString : "";

                // An empty parsed tooltip hides any tooltip already shown instead of showing a
                // blank one.
                if (string.IsNullOrEmpty(toolTipString))
                {
                    this.toolTipHtml?.Hide(this);
                }
                else if (!string.IsNullOrWhiteSpace(this.Interaction.ToolTip))
                {
                    if (this.toolTipHtml == null)
                    {
                        this.toolTipHtml = new StiInteractiveHtmlToolTip();
                    }

                    // A changed text replaces the HTML tooltip: the old instance is disposed and a
                    // new one is bound to this control. Unchanged text keeps the current instance,
                    // so repeated moves do not rebuild it.
                    if (this.toolTipHtml.HtmlText != toolTipString)
                    {
                        this.toolTipHtml.Dispose();
                        this.toolTipHtml = new StiInteractiveHtmlToolTip();
                        this.toolTipHtml.SetHtmlToolTip(this, toolTipString);
                    }

                    // Colors, corner radius and border come from the element's progress style and
                    // are reapplied on every move.
                    var style = StiDashboardStyleHelper.GetProgressStyle(this.ProgressElement);

                    this.toolTipHtml.Brush = style.ToolTipBrush;
                    this.toolTipHtml.TextBrush = style.ToolTipTextBrush;
                    this.toolTipHtml.CornerRadius = style.ToolTipCornerRadius;
                    this.toolTipHtml.Border = style.ToolTipBorder;
                }
            }

            string hyperlink = !string.IsNullOrEmpty(this.HyperlinkString) ? this.HyperlinkString : "";

            // The hand cursor is only set here; OnMouseLeave puts back the default cursor.
            if (this.Interaction.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(hyperlink))
            {
                this.Cursor = Cursors.Hand;
            }

            if (this.Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
            {
                this.Cursor = Cursors.Hand;
            }

            if (this.Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(hyperlink))
            {
                if (this.toolTipHyperlink == null)
                {
                    this.toolTipHyperlink = new StiHyperlinkToolTip();
                }
                // The hyperlink tooltip is reset only when its text differs from what is already
                // attached.
                if (this.toolTipHyperlink.GetToolTip(this) != hyperlink)
                {
                    this.toolTipHyperlink.SetToolTip(this, hyperlink);
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving hides both tooltips, restores the cursor and clears the stored hover point,
            // so the repaint drops the hover highlight and GetConstants returns null.
            base.OnMouseLeave(e);

            this.toolTipHtml?.Hide(this);
            this.toolTipHyperlink?.Hide((IWin32Window)this);
            this.Cursor = Cursors.Default;

            StiProgressElementMouseOverHelper.ResetMouseOver(this.ProgressElement);
            this.Refresh();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            (this.Element as StiComponent).InvokeClick(this.Element, e);

            if (this.Interaction == null)
                return;

            switch (this.Interaction.OnClick)
            {
                case StiInteractionOnClick.ShowDashboard:
                    this.OnClick_ShowDashboard();
                    break;

                case StiInteractionOnClick.OpenHyperlink:
                    this.OnClick_OpenHyperlink();
                    break;
            }

            this.Invalidate();
        }

        private void OnClick_ShowDashboard()
        {
            // The drill-down key must match a report page's Guid; a blank key or no matching page
            // makes the click do nothing.
            if (string.IsNullOrWhiteSpace(this.Interaction.DrillDownPageKey))
                return;

            var page = this.Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == this.Interaction.DrillDownPageKey);

            if (page == null)
                return;

            var constants = this.GetConstants();
            // Each drill-down parameter becomes a name/value pair whose value is its expression
            // parsed with the current hover constants, for example an expression that uses Value.
            var parameters = this.Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, this.Element, false, constants))).ToList();
            var component = this.Element as StiComponent;
            // The new tab is titled with the component's Alias, falling back to Name when the
            // alias is blank.
            var name = string.IsNullOrWhiteSpace(component.Alias) ? component.Name : component.Alias;

            this.NewTab(page, name, parameters);
        }

        private void OnClick_OpenHyperlink()
        {
            try
            {
                // The hyperlink is parsed again at click time from the current hover data; a blank
                // result ends the click.
                var hyperlink = this.GetHyperlink();
                if (string.IsNullOrWhiteSpace(hyperlink))
                    return;

                // The global hyperlink event handles the link first; the process is started only
                // when it returns false. Any exception is shown in a message box with the
                // localized viewer title.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, hyperlink))
                    StiProcess.Start(hyperlink);
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(this.FindForm(), ex.Message, Loc.Get("FormViewer", "title"));
            }
        }

        public override void PaintAtom(Graphics g)
        {
            if (this.Atom == null) return;

            var painter = new StiElementGdiPainter();
            // Nothing is drawn when the painter reports a no-result or empty-data state for the
            // atom's table.
            if (painter.IsNoResult(this.Atom.Element, this.Atom.DataTable)) return;
            if (painter.IsEmptyData(this.Atom.Element, this.Atom.DataTable)) return;

            // The atom is placed at the control's full client size before each paint.
            this.Atom.Location = new RectangleD(0, 0, this.Width, this.Height);
            this.Atom.Paint(g);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            // Rebuilds the atom from the new table at the current control size; the container
            // reads its Iterations right after this call.
            this.Atom = StiElementAtom.Get(new RectangleD(0, 0, this.Width, this.Height), this.Element, dataTable) as StiProgressAtom;
        }

        /// <summary>
        /// Asks the atom for its content rectangle inside the given bounds and takes its size,
        /// truncated to whole pixels, e.g. 250.7 by 80.2 becomes 250 by 80.
        /// </summary>
        public void RecalculateSize(Rectangle rect)
        {
            if (this.Atom == null) return;

            if (!this.lockResize)
            {
                this.lockResize = true;

                var rectF = this.ProgressAtom.GetContentRectangle(RectangleD.CreateFromRectangle(rect), this.Element);

                Width = (int)rectF.Width;
                Height = (int)rectF.Height;

                this.lockResize = false;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);

            // Every bounds change is immediately replaced by the atom's content size.
            this.RecalculateSize(new Rectangle(x, y, width, height));
        }

        protected Dictionary<string, object> GetConstants()
        {
            var mouseOverData = StiProgressElementMouseOverHelper.GetMouseOverData(this.ProgressElement);
            // Returns null when nothing is hovered, which makes GetHyperlink and GetToolTip return
            // null too.
            if (mouseOverData == null) return null;

            return new Dictionary<string, object>
            {
                ["Series"] = mouseOverData.Series,
                ["Target"] = mouseOverData.Target,
                ["Value"] = mouseOverData.Value
            };
        }

        private string GetHyperlink()
        {
            // Returns null when no hyperlink expression is set or there is no hover data;
            // otherwise the parsed expression.
            if (string.IsNullOrWhiteSpace(this.Interaction?.Hyperlink))
                return null;

            var constants = this.GetConstants();
            if (constants == null)
                return null;

            return StiReportParser.Parse(this.Interaction.Hyperlink, this.Element, false, constants);
        }

        private string GetToolTip()
        {
            // Follows the same rules as GetHyperlink, but for the tooltip expression.
            if (string.IsNullOrWhiteSpace(this.Interaction?.ToolTip))
                return null;

            var constants = this.GetConstants();
            if (constants == null)
                return null;

            return StiReportParser.Parse(this.Interaction.ToolTip, this.Element, false, constants);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.toolTipHyperlink?.Dispose();
                this.toolTipHtml?.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        public StiProgressControl(IStiElement element) : base(element)
        {
        }
    }
}
