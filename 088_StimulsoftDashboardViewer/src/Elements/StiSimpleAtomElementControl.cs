/*
 * Adds the element's dashboard interaction to atom element controls. On hover it shows an HTML
 * tooltip or a hyperlink tooltip and a hand cursor. On click it either opens a drill-down page in
 * a new tab or opens a web link. Tooltip and hyperlink expressions are parsed with the constants
 * from the overridable GetConstants. The results are cached for 400 ms, because mouse-move events
 * arrive often. Leaving the control hides both tooltips and resets the cursor, and Dispose
 * releases them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    [ToolboxItem(false)]
    public abstract class StiSimpleAtomElementControl : StiAtomElementControl
    {
        #region Fields
        private StiHyperlinkToolTip toolTipHyperlink;
        private StiInteractiveHtmlToolTip toolTipHtml;

        /// <summary>
        /// The default DateTime together with a null string makes the first read parse the
        /// expression.
        /// </summary>
        private DateTime toolTipStringCacheTime = new DateTime();
        private string toolTipString = null;

        private DateTime hyperlinkStringCacheTime = new DateTime();
        private string hyperlinkString = null;
        #endregion

        #region Properties
        /// <summary>
        /// Null when the element does not implement IStiElementInteraction or its interaction is
        /// not a StiDashboardInteraction.
        /// </summary>
        protected StiDashboardInteraction Interaction
        {
            get
            {
                return (this.Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;
            }
        }

        private string ToolTipString
        {
            get
            {
                // Reads Interaction without a null check, so callers test Interaction first;
                // IsInteractionSpecified does this through short-circuiting.
                if (string.IsNullOrEmpty(Interaction.ToolTip))
                    return string.Empty;

                // Example: text parsed at time t is returned as is when read at t+300 ms, and
                // parsed again when read at t+500 ms.
                if (this.toolTipString == null || (DateTime.Now - this.toolTipStringCacheTime).TotalMilliseconds > 400)
                {
                    this.toolTipString = StiReportParser.Parse(Interaction.ToolTip, (IStiReportComponent)this.Element, false, GetConstants(), true, false);
                    this.toolTipStringCacheTime = DateTime.Now;
                }

                return this.toolTipString;
            }
        }

        private string HyperlinkString
        {
            get
            {
                if (string.IsNullOrEmpty(Interaction.Hyperlink))
                    return string.Empty;

                if (this.hyperlinkString == null || (DateTime.Now - this.hyperlinkStringCacheTime).TotalMilliseconds > 400)
                {
                    this.hyperlinkString = StiReportParser.Parse(Interaction.Hyperlink, (IStiReportComponent)this.Element, false, GetConstants(), true, false);
                    this.hyperlinkStringCacheTime = DateTime.Now;
                }

                return this.hyperlinkString;
            }
        }

        protected bool IsInteractionSpecified
        {
            get
            {
                // False when the element has no dashboard interaction (a text element has none).
                return Interaction?.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(HyperlinkString)
                       || Interaction?.OnClick == StiInteractionOnClick.ShowDashboard;
            }
        }
        #endregion

        #region Methods.Override
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Elements without an interaction, or with both click and hover set to None, get no
            // tooltips and no cursor change.
            if (Interaction == null || (Interaction.OnClick == StiInteractionOnClick.None && Interaction.OnHover == StiInteractionOnHover.None)) return;

            if (Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                var toolTipText = ToolTipString;
                // An empty parsed text hides any tooltip that is still showing.
                if (!string.IsNullOrEmpty(toolTipText))
                {
                    if (!string.IsNullOrWhiteSpace(Interaction.ToolTip))
                    {
                        if (this.toolTipHtml == null)
                            this.toolTipHtml = new StiInteractiveHtmlToolTip();

                        // The tooltip is set again only when its text changes, so repeated mouse
                        // moves over the same text do not reset it.
                        if (this.toolTipHtml.HtmlText != toolTipText)
                            this.toolTipHtml.SetHtmlToolTip(this, toolTipText);
                    }
                }
                else
                    this.toolTipHtml?.Hide(this);
            }

            var hyperlinkText = HyperlinkString;
            if (hyperlinkText == null)
                hyperlinkText = string.Empty;

            // The cursor is only ever set to Hand here; OnMouseLeave puts it back to the default.
            if (Interaction.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(hyperlinkText))
                Cursor = Cursors.Hand;

            if (Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
                Cursor = Cursors.Hand;

            if (Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(hyperlinkText))
            {
                if (this.toolTipHyperlink == null)
                    this.toolTipHyperlink = new StiHyperlinkToolTip();

                // As with the HTML tooltip, the hyperlink tooltip is updated only when its text
                // differs.
                if (this.toolTipHyperlink.GetToolTip(this) != hyperlinkText)
                    this.toolTipHyperlink.SetToolTip(this, hyperlinkText);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (Interaction == null) return;
            switch (Interaction.OnClick)
            {
                case StiInteractionOnClick.ShowDashboard:
                    OnClick_ShowDashboard();
                    break;
                case StiInteractionOnClick.OpenHyperlink:
                    OnClick_OpenHyperlink();
                    break;
            }
        }

        private void OnClick_ShowDashboard()
        {
            if (string.IsNullOrWhiteSpace(Interaction.DrillDownPageKey)) return;

            // The target page is matched by Guid against the stored drill-down page key; an
            // unknown key does nothing.
            var drillDownPage = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey);
            if (drillDownPage == null) return;

            var constants = GetConstants();

            // Each drill-down parameter's expression is evaluated with the same constants, giving
            // a list of name and value pairs for the new tab.
            var parameters = Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, (IStiReportComponent)this.Element, false, constants, true, false))).ToList();

            var component = this.Element as StiComponent;
            // The tab title is the component's alias when that is not blank, otherwise its name.
            var pageName = string.IsNullOrWhiteSpace(component.Alias) ? component.Name : component.Alias;
            NewTab(drillDownPage, pageName, parameters);
        }

        private void OnClick_OpenHyperlink()
        {
            try
            {
                // The cached hyperlink text is parsed once more, this time with different flags
                // and no constants.
                var url = StiReportParser.Parse(HyperlinkString, (IStiReportComponent)this.Element, true, null, true, false);
                if (string.IsNullOrWhiteSpace(url)) return;

                // A global handler gets the first chance at the click. The link is started as a
                // process only when that handler returns false and the link is http, https or
                // mailto. Any exception while parsing or starting is shown in a message box.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, url) && IsWebLink(url))
                    StiProcess.Start(url);
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(this.FindForm(), ex.Message, Loc.Get("FormViewer", "title"));
            }
        }

        private static bool IsWebLink(string url)
        {
            // The text is trimmed and must parse as an absolute URI; a relative path or any other
            // scheme, such as file, returns false.
            return Uri.TryCreate(url.Trim(), UriKind.Absolute, out var uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.toolTipHtml?.Hide(this);
            this.toolTipHyperlink?.Hide(this);

            Cursor = Cursors.Default;
        }

        protected virtual Dictionary<string, object> GetConstants()
        {
            // Returns an empty dictionary by default; derived controls override it to supply
            // values for the tooltip, hyperlink and drill-down expressions.
            return new Dictionary<string, object>();
        }
        #endregion

        #region Methods.Dispose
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

        #region Constructors
        public StiSimpleAtomElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
