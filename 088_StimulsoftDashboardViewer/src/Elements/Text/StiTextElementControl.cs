/*
 * Hosts a dashboard text element in a WinForms control, applying its report style, refreshing
 * time-based text every second, and turning hyperlinks inside the rendered text into hover and
 * click behavior. CreateChild resolves the style name, applies it only when it differs from the
 * last one applied, and starts a one-second timer when the text is a time expression; each tick
 * re-renders the atom and repaints. Hover and click ask the StiTextAtom which hyperlink lies under
 * the pointer, so only linked text gets the hand cursor, tooltip and launch. Dispose unhooks and
 * releases the timer and tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Data.Helpers;
using Timer = System.Windows.Forms.Timer;
using StiTextElement = Stimulsoft.Dashboard.Components.Text.StiTextElement;

namespace Stimulsoft.Dashboard.Viewer.Elements.Text
{
    [ToolboxItem(false)]
    public class StiTextElementControl : StiSimpleAtomElementControl
    {
        #region Fields
        private Timer timer;
        private StiHyperlinkToolTip toolTipTextHyperlink;

        /// <summary>
        /// Style name last applied by CreateChild; lets repeated CreateChild calls skip an
        /// unchanged style.
        /// </summary>
        private string oldStyleName;
        #endregion

        #region Methods
        public override void CreateChild()
        {
            base.CreateChild();

            string styleName = this.GetStyleName();
            // For example, if the name resolves to "Blue" on two calls in a row, the first call
            // applies it and the second skips it; a blank name applies nothing and leaves
            // oldStyleName unchanged.
            if (!string.IsNullOrWhiteSpace(styleName) && this.oldStyleName != styleName)
            {
                this.RefreshStyle(styleName);
                this.oldStyleName = styleName;
            }

            if (this.TextElement != null)
                this.CreateTimeExpressionTimer(this.TextElement);
        }

        private void RefreshStyle(string styleName)
        {
            // Without a report there is no style collection to search, so nothing is applied; a
            // name missing from Report.Styles is likewise ignored.
            if ((this.Element as StiComponent).Report != null)
            {
                StiBaseStyle style = (this.Element as StiComponent).Report.Styles[styleName];
                if (style != null)
                    style.SetStyleToComponent(this.Element as StiComponent);
            }
        }

        private string GetStyleName()
        {
            var component = this.Element as StiComponent;

            // The name comes from StiAppParser evaluating the component's Style expression, with
            // ComponentStyle passed in as well.
            return StiAppParser.ParseStringExpressionOrDefault(component, "Style", component.ComponentStyle, true);
        }

        public override void DisposeChild()
        {
            base.DisposeChild();
            this.toolTipTextHyperlink?.Dispose();
            // Only the Tick handler is removed here; the timer object itself is disposed and
            // cleared in Dispose.
            if (this.timer != null)
            {
                this.timer.Tick -= new EventHandler(this.TimeExpressionTimer_Tick);
            }
        }

        private void CreateTimeExpressionTimer(IStiTextElement textElement)
        {
            // An existing timer blocks a second one, so repeated CreateChild calls never stack
            // Tick handlers; text that is not a time expression gets no timer.
            if (!StiExpressionHelper.IsTimeExpression(textElement.Text) || timer != null)
            {
                return;
            }

            this.timer = new Timer();
            // 1000 ms, so time-based text is re-rendered once per second.
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.TimeExpressionTimer_Tick);
            this.timer.Start();
        }

        public override void RefreshStatus(bool checkProgressStatus)
        {
            // Report-parser expressions bypass the base status refresh and are re-rendered through
            // RefreshChild(null), but only once the element is defined.
            if (this.TextElement.IsReportParserExpression)
            {
                if (!this.Element.IsDefined) return;

                this.RefreshChild(null);
            }
            else
            {
                base.RefreshStatus(checkProgressStatus);
            }
        }

        protected override Dictionary<string, object> GetConstants()
        {
            string szText = (this.Atom as StiTextAtom).Text;

            // The atom's text is reduced to plain text, with the element's dashboard foreground
            // color passed to the helper, and returned as the single constant "Value".
            string simpleText = new StiHtmlTextHelper()?.GetSimpleText(szText, StiDashboardStyleHelper.GetForeColor(this.Element, null, true, true));

            return new Dictionary<string, object>() { { "Value", simpleText} };
        }
        #endregion

        #region Properties
        private StiTextElement TextElement => this.Element as StiTextElement;
        #endregion

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!this.IsInteractionSpecified)
            {
                var cursor = Cursors.Default;
                // Unlike a shape, the link depends on pointer position, so moving across the text
                // switches the cursor and tooltip between linked and plain parts.
                string hyperlink = (this.Atom as StiTextAtom).GetHyperlinkUnderMouse(e.Location);
                if (hyperlink != null)
                {
                    cursor = Cursors.Hand;
                    if (this.toolTipTextHyperlink == null)
                    {
                        this.toolTipTextHyperlink = new StiHyperlinkToolTip();
                    }
                    // Comparing first avoids resetting the tooltip on every mouse move while the
                    // pointer stays over the same link.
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

            if (this.IsInteractionSpecified)
                return;

            try
            {
                // The click arguments carry no position, so the current cursor position is
                // converted to client coordinates to find the link under it.
                Point p = this.PointToClient(Cursor.Position);
                string hyperlink = (this.Atom as StiTextAtom).GetHyperlinkUnderMouse(p);
                // Clicks on plain text, or on a link that is blank, stop here.
                if (string.IsNullOrWhiteSpace(hyperlink))
                    return;

                // A true result means the global hyperlink event handled the link; otherwise it is
                // started as a process.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, hyperlink))
                {
                    StiProcess.Start(hyperlink);
                }
            }
            catch (Exception exception)
            {
                // Any exception from handling the link is reported in a warning box titled from
                // the FormViewer localization.
                StiMessageBox.Show(this.FindForm(), exception.Message, Loc.Get("FormViewer", "title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void TimeExpressionTimer_Tick(object sender, EventArgs e)
        {
            // Rebuilds the atom's content and invalidates the control so it repaints with the
            // refreshed text.
            this.Atom?.Render();
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeChild();
                this.timer?.Dispose();
                // Clearing the field means a later CreateTimeExpressionTimer call would build a
                // fresh timer rather than finding the disposed one.
                this.timer = null;
            }
            base.Dispose(disposing);
        }

        public StiTextElementControl(IStiElement element) : base(element)
        {
        }
    }
}
