/*
 * Gauge control that tracks the cursor over the gauge and turns it into hover and click
 * interactions. Each mouse move stores the cursor point with the mouse-over helper and repaints.
 * It also evaluates the interaction's tooltip and hyperlink expressions with the hovered series,
 * target and value as constants. Depending on the interaction settings it shows an HTML or
 * hyperlink tooltip and a hand cursor. A click opens a drill-down dashboard in a new tab or opens
 * the hyperlink. Leaving the control hides the tooltips, restores the cursor and resets the
 * mouse-over state.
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
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Elements;

[ToolboxItem(false)]
public class StiGaugeControl : StiAtomElementControl
{
    #region Fields
    private Stimulsoft.Controls.StiHyperlinkToolTip toolTipHyperlink;
    private StiInteractiveHtmlToolTip toolTipHtml;
    #endregion

    #region Properties
    public StiGaugeAtom GaugeAtom => Atom as StiGaugeAtom;
    public IStiGaugeElement GaugeElement => (Atom?.Element as IStiGaugeElement);
    protected string ToolTipString { get; set; }
    protected string HyperlinkString { get; set; }

    protected StiDashboardInteraction Interaction => (Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;
    #endregion

    #region Methods.override
    /// <summary>
    /// Draws only the atom, without the base paint or the progress display, then lets the animation
    /// engine continue after each paint.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        PaintAtom(e.Graphics);
        AnimationEngine.Continue();
    }

    /// <summary>
    /// Builds nothing, so Atom stays null until the first RefreshChild and PaintAtom returns early
    /// until then.
    /// </summary>
    public override void CreateChild()
    {
    }

    public override void RefreshChild(StiDataTable dataTable)
    {
        // Does not call base.RefreshChild or set the no-result, empty-data or IsInitialized flags.
        // IsInitialized therefore stays false, and PaintAtom never draws the no-result placeholder
        // for this control.
        Atom = StiElementAtom.Get(new RectangleD(0, 0, Width, Height), Element, dataTable, AnimationEngine, false) as StiGaugeAtom;
    }
    #endregion

    #region Methods
    public void RecalculateSize(Rectangle rect)
    {
        if (Atom == null)
            return;

        var contentRect = GaugeAtom.GetContentRectangle(RectangleD.CreateFromRectangle(rect), Element);

        // Resizes the control to the gauge's content rectangle inside rect, truncating fractions;
        // for example, a content width of 120.7 becomes 120.
        Width = (int)contentRect.Width;
        Height = (int)contentRect.Height;
    }

    protected Dictionary<string, object> GetConstants()
    {
        // Without mouse-over data this returns null, and GetHyperlink and GetToolTip then return
        // null too.
        var data = StiGaugeElementMouseOverHelper.GetMouseOverData(GaugeElement);
        if (data == null)
            return null;

        // These keys are the names that interaction expressions can use.
        return new Dictionary<string, object>
        {
            { "Series", data.Series },
            { "Target", data.Target },
            { "Value", data.Value },
        };
    }

    private string GetHyperlink()
    {
        // Returns null when the element has no dashboard interaction.
        if (string.IsNullOrWhiteSpace(Interaction?.Hyperlink))
            return null;

        var constants = GetConstants();
        if (constants == null)
            return null;

        return StiReportParser.Parse(Interaction.Hyperlink, Element, constants: constants);
    }

    private string GetToolTip()
    {
        // Same steps as GetHyperlink, applied to the tooltip expression.
        if (string.IsNullOrWhiteSpace(Interaction?.ToolTip))
            return null;

        var constants = GetConstants();
        if (constants == null)
            return null;

        return StiReportParser.Parse(Interaction.ToolTip, Element, constants: constants);
    }
    #endregion

    #region Methods.event
    protected override void OnMouseMove(MouseEventArgs e)
    {
        // Both strings are evaluated before the new cursor point is stored and the gauge repainted
        // below.
        HyperlinkString = GetHyperlink();
        ToolTipString = GetToolTip();

        // The point comes from the screen cursor position mapped to client coordinates, not from
        // the event arguments.
        var pos = PointToClient(System.Windows.Forms.Cursor.Position);
        StiGaugeElementMouseOverHelper.SetMouseOverPoint(GaugeElement, new PointD(pos.X, pos.Y));
        // Refresh repaints at once instead of queueing a paint as Invalidate does.
        Refresh();

        base.OnMouseMove(e);

        // An element with no interaction, or with neither a click nor a hover action, stops here
        // after the hover update.
        if (Interaction == null ||
            (Interaction.OnClick == StiInteractionOnClick.None && Interaction.OnHover == StiInteractionOnHover.None))
            return;

        if (Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
        {
            var toolTip = !string.IsNullOrEmpty(ToolTipString) ? ToolTipString : "";

            if (!string.IsNullOrEmpty(toolTip))
            {
                if (!string.IsNullOrWhiteSpace(Interaction.ToolTip))
                {
                    if (toolTipHtml == null)
                        toolTipHtml = new StiInteractiveHtmlToolTip();

                    // The HTML tooltip is recreated only when its text changes, disposing the old
                    // one; the same text on later moves leaves the shown tooltip alone.
                    if (toolTipHtml.HtmlText != toolTip)
                    {
                        toolTipHtml.Dispose();
                        toolTipHtml = new StiInteractiveHtmlToolTip();
                        toolTipHtml.SetHtmlToolTip(this, toolTip);
                    }
                }
            }
            else
            {
                toolTipHtml?.Hide(this);
            }
        }

        var linkStr = !string.IsNullOrEmpty(HyperlinkString) ? HyperlinkString : "";
        if (Interaction.OnClick == StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(linkStr))
        {
            // A hand cursor appears only when a non-blank link was evaluated, while ShowDashboard
            // always gets one; OnMouseLeave restores the default.
            Cursor = Cursors.Hand;
        }

        if (Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
        {
            Cursor = Cursors.Hand;
        }

        if (Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(linkStr))
        {
            if (toolTipHyperlink == null)
                toolTipHyperlink = new Stimulsoft.Controls.StiHyperlinkToolTip();

            // The hyperlink tooltip is set again only when the link text differs from the current
            // one.
            if (toolTipHyperlink.GetToolTip(this) != linkStr)
            {
                toolTipHyperlink.SetToolTip(this, linkStr);
            }
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        toolTipHtml?.Hide(this);
        toolTipHyperlink?.Hide(this);
        Cursor = Cursors.Default;

        // Clearing the mouse-over state and repainting removes the hover state from the drawn
        // gauge.
        StiGaugeElementMouseOverHelper.ResetMouseOver(GaugeElement);
        Refresh();
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);

        (Element as StiComponent).InvokeClick(Element, e);

        // The component's click has already been raised above; elements without an interaction
        // stop here.
        if (Interaction == null)
            return;

        switch (Interaction.OnClick)
        {
            case StiInteractionOnClick.ShowDashboard:
                OnClick_ShowDashboard();
                break;

            case StiInteractionOnClick.OpenHyperlink:
                OnClick_OpenHyperlink();
                break;
        }

        Invalidate();
    }

    private void OnClick_ShowDashboard()
    {
        // Needs a target page key; the page is matched by Guid among the report's pages, and
        // nothing happens when none matches.
        if (string.IsNullOrWhiteSpace(Interaction.DrillDownPageKey))
            return;

        var page = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey);
        if (page == null)
            return;

        var constants = GetConstants();
        // Parameter expressions get the same hover constants as tooltips, so they can refer to
        // Series, Target and Value.
        var parameters = Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, Element, constants: constants))).ToList();

        var component = Element as StiComponent;
        // The new tab's header is the component's alias, or its name when the alias is blank.
        var headerText = string.IsNullOrWhiteSpace(component.Alias) ? component.Name : component.Alias;

        NewTab(page, headerText, parameters);
    }

    private void OnClick_OpenHyperlink()
    {
        try
        {
            var link = GetHyperlink();
            if (string.IsNullOrWhiteSpace(link))
                return;

            // The global hyperlink handler gets the link first; only when it returns false is the
            // link started as a process.
            if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(Element, link))
                StiProcess.Start(link);
        }
        catch (Exception e)
        {
            // Any exception while evaluating or opening the link is shown in a message box instead
            // of being thrown on.
            StiMessageBox.Show(FindForm(), e.Message, Loc.Get("FormViewer", "title"));
        }
    }
    #endregion

    #region IDisposable
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Both tooltips are created only on first use, so either may still be null.
            toolTipHyperlink?.Dispose();
            toolTipHtml?.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    #region Methods.constructor
    public StiGaugeControl(IStiElement element)
        : base(element)
    {
    }
    #endregion
}
