/*
 * Hosts a dashboard shape element in a WinForms control and turns the element's configured
 * hyperlink into hover and click behavior. While IsInteractionSpecified is false, a mouse move
 * over the control shows a hand cursor and a tooltip holding the hyperlink, leaving the control
 * hides the tooltip, and a click offers the hyperlink to the global hyperlink event before
 * starting it as a process. The tooltip is created on first use, shared by these handlers, and
 * released through DisposeChild, which Dispose calls for managed disposal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Timer = System.Windows.Forms.Timer;

namespace Stimulsoft.Dashboard.Viewer.Elements.Shape
{
    [ToolboxItem(false)]
    public class StiShapeElementControl : StiSimpleAtomElementControl
    {
        #region Fields
        /// <summary>
        /// Stays null until the first hover over a shape that has a hyperlink, then is reused,
        /// which is why the hide and dispose calls are null-conditional.
        /// </summary>
        private StiHyperlinkToolTip toolTipTextHyperlink;
        #endregion

        public override void DisposeChild()
        {
            base.DisposeChild();
            this.toolTipTextHyperlink?.Dispose();
        }

        private StiShapeElement ShapeElement => this.Element as StiShapeElement;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hyperlink cursor and tooltip are applied only when IsInteractionSpecified is false;
            // otherwise only the base handling runs.
            if (!this.IsInteractionSpecified)
            {
                var cursor = Cursors.Default;
                var hyperlink = this.ShapeElement.DashboardInteraction.Hyperlink;

                if (!string.IsNullOrEmpty(hyperlink))
                {
                    cursor = Cursors.Hand;
                    if (this.toolTipTextHyperlink == null)
                    {
                        this.toolTipTextHyperlink = new StiHyperlinkToolTip();
                    }
                    // Comparing first avoids resetting the tooltip on every mouse move event while
                    // the pointer travels over the shape.
                    if (this.toolTipTextHyperlink.GetToolTip(this) != hyperlink)
                    {
                        this.toolTipTextHyperlink.SetToolTip(this, hyperlink);
                    }
                }
                else
                {
                    this.toolTipTextHyperlink?.Hide(this);
                    cursor = Cursors.Default;
                }
                this.Cursor = cursor;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (!this.IsInteractionSpecified)
            {
                this.toolTipTextHyperlink?.Hide(this);
                this.Cursor = Cursors.Default;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            (this.Element as StiComponent).InvokeClick(this.Element, e);

            // The element's click event has already been raised at this point, so it fires even
            // when hyperlink handling is skipped.
            if (this.IsInteractionSpecified)
                return;

            try
            {
                Point p = this.PointToClient(Cursor.Position);
                var hyperlink = this.ShapeElement.DashboardInteraction.Hyperlink;

                if (!string.IsNullOrWhiteSpace(hyperlink))
                {
                    // A true result means a global handler took the link; only a false result
                    // starts the hyperlink with StiProcess.
                    if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, hyperlink))
                        StiProcess.Start(hyperlink);
                }
            }
            catch (Exception exception)
            {
                // Any exception from handling the link is shown in a warning box titled from the
                // FormViewer localization instead of propagating.
                StiMessageBox.Show(this.FindForm(), exception.Message, Loc.Get("FormViewer", "title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void TimeExpressionTimer_Tick(object sender, EventArgs e)
        {
            this.Atom?.Render();
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DisposeChild runs only on managed disposal, releasing the tooltip before the
                // base control is disposed.
                this.DisposeChild();
            }
            base.Dispose(disposing);
        }

        public StiShapeElementControl(IStiElement element) : base(element)
        {
        }

    }
}
