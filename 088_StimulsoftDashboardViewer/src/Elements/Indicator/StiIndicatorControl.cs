/*
 * Hosts an indicator atom in a WinForms control, paints it to fill the client area, and rebuilds
 * it from a data table when the element refreshes. A mouse move stores the cursor point in the
 * element's mouse-over helper and repaints. It also evaluates the interaction's hyperlink and
 * tooltip expressions, using the hovered Series, Target and Value as constants. Depending on the
 * interaction's hover and click modes, it then shows an HTML tooltip or a hyperlink tooltip and
 * may switch to a hand cursor. A click raises the component's Click event and then opens a
 * drill-down dashboard tab or a hyperlink. Leaving the control hides both tooltips and clears the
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
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Elements.Indicator;

/// <summary>
/// Represents the control for component StiIndicatorElement.
/// </summary>
[ToolboxItem(false)]
public class StiIndicatorControl : StiAtomElementControl
{
    #region Fields
    /// <summary>
    /// Created on the first hover that has a hyperlink to show, then reused while the text stays
    /// the same; disposed with the control.
    /// </summary>
    private StiHyperlinkToolTip toolTipHyperlink;

    /// <summary>
    /// Created on the first tooltip hover and replaced by a new instance whenever the evaluated
    /// tooltip text changes; disposed with the control.
    /// </summary>
    private StiInteractiveHtmlToolTip toolTipHtml;
    #endregion

    #region Properties
    /// <summary>
    /// Gets an element atom.
    /// </summary>
    public StiIndicatorAtom IndicatorAtom => Atom as StiIndicatorAtom;

    /// <summary>
    /// Gets an element.
    /// </summary>
    public IStiIndicatorElement IndicatorElement => Atom.Element as IStiIndicatorElement;

    /// <summary>
    /// Tooltip text evaluated on the latest mouse move; null when no tooltip expression is set or
    /// the helper has no mouse-over data.
    /// </summary>
    protected string ToolTipString { get; set; }

    /// <summary>
    /// Hyperlink evaluated on the latest mouse move, with the same null cases as the tooltip.
    /// </summary>
    protected string HyperlinkString { get; set; }

    /// <summary>
    /// Null when the element exposes no interaction or its interaction is not a
    /// StiDashboardInteraction; the handlers check for null before reading its modes.
    /// </summary>
    protected StiDashboardInteraction Interaction => (this.Element as IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;
    #endregion
    /// <summary>
    /// Creates a new object of type StiIndicatorControl.
    /// </summary>
    public StiIndicatorControl(IStiElement element) : base(element)
    {
    }

    #region Methods
    protected override void OnPaint(PaintEventArgs e)
    {
        this.PaintAtom(e.Graphics);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // Both strings are evaluated before the new cursor point is stored below, so they are
        // parsed against the mouse-over data the helper already holds.
        this.HyperlinkString = this.GetHyperlink();
        this.ToolTipString = this.GetToolTip();

        // The point comes from the cursor rather than the event arguments and is converted to
        // client coordinates; Refresh then repaints synchronously, before the rest of this handler
        // runs.
        var pos = this.PointToClient(Cursor.Position);
        StiIndicatorElementMouseOverHelper.SetMouseOverPoint(this.IndicatorElement, new PointD(pos.X, pos.Y));
        this.Refresh();

        base.OnMouseMove(e);

        // With no interaction, or with both click and hover set to None, no tooltip or cursor
        // change is made.
        if (this.Interaction == null || (this.Interaction.OnClick == StiInteractionOnClick.None && this.Interaction.OnHover == StiInteractionOnHover.None))
            return;

        if (this.Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
        {
            var text = !string.IsNullOrEmpty(this.ToolTipString) ? this.ToolTipString : string.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                // The HTML tooltip is built only when the interaction defines a tooltip
                // expression.
                if (!string.IsNullOrWhiteSpace(this.Interaction.ToolTip))
                {
                    if (this.toolTipHtml == null)
                        this.toolTipHtml = new StiInteractiveHtmlToolTip();

                    // A move that yields the same text keeps the existing tooltip; a new text
                    // disposes the old instance and attaches a fresh one.
                    if (this.toolTipHtml.HtmlText != text)
                    {
                        this.toolTipHtml.Dispose();
                        this.toolTipHtml = new StiInteractiveHtmlToolTip();
                        this.toolTipHtml.SetHtmlToolTip(this, text);
                    }

                    // Style colours, border and corner radius are reapplied on every move, even
                    // when the text did not change.
                    var style = StiDashboardStyleHelper.GetIndicatorStyle(this.IndicatorElement);
                    this.toolTipHtml.Brush = style.ToolTipBrush;
                    this.toolTipHtml.TextBrush = style.ToolTipTextBrush;
                    this.toolTipHtml.CornerRadius = style.ToolTipCornerRadius;
                    this.toolTipHtml.Border = style.ToolTipBorder;
                }
            }
            else
            {
                // With no evaluated text, for example when the helper has no mouse-over data, any
                // tooltip already shown is hidden.
                this.toolTipHtml?.Hide(this);
            }
        }

        string text2 = !string.IsNullOrEmpty(this.HyperlinkString) ? this.HyperlinkString : string.Empty;
        // The cursor becomes a hand only for a hyperlink click with a non-blank link or for a
        // dashboard drill-down; it is set back only on mouse leave.
        if ((this.Interaction.OnClick == StiInteractionOnClick.OpenHyperlink) && !string.IsNullOrWhiteSpace(text2))
            this.Cursor = Cursors.Hand;
        if (this.Interaction.OnClick == StiInteractionOnClick.ShowDashboard)
            this.Cursor = Cursors.Hand;
        if (this.Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(text2))
        {
            if (this.toolTipHyperlink == null)
                this.toolTipHyperlink = new StiHyperlinkToolTip();

            // SetToolTip is called only when the text differs from the one already attached, so
            // repeated moves over the same target do not reset the tooltip.
            if (this.toolTipHyperlink.GetToolTip(this) != text2)
                this.toolTipHyperlink.SetToolTip(this, text2);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        // Clears everything the hover path set: both tooltips, the hand cursor and the helper's
        // mouse-over point, then repaints without the hover state.
        this.toolTipHtml?.Hide(this);
        this.toolTipHyperlink?.Hide(this);
        this.Cursor = Cursors.Default;
        StiIndicatorElementMouseOverHelper.ResetMouseOver(this.IndicatorElement);
        this.Refresh();
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);

        ((StiComponent)this.Element).InvokeClick(this.Element, e);

        // The component's Click event above fires even without an interaction; only the actions
        // below need one.
        if (this.Interaction == null)
            return;

        // Each click mode maps to one action; any other mode only raises the Click event and
        // repaints.
        switch (this.Interaction.OnClick)
        {
            case StiInteractionOnClick.ApplyFilter:
                this.OnClick_ApplyFilter();
                break;

            case StiInteractionOnClick.ShowDashboard:
                this.OnClick_ShowDashboard();
                break;

            case StiInteractionOnClick.OpenHyperlink:
                this.OnClick_OpenHyperlink();
                break;
        }

        this.Invalidate();
    }

    private void OnClick_ApplyFilter()
    {
    }

    private void OnClick_ShowDashboard()
    {
        // Drill-down needs a page key that matches a page Guid in the report; a blank key or no
        // match ends the click without any message.
        if (string.IsNullOrWhiteSpace(this.Interaction.DrillDownPageKey))
            return;

        var page = this.Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == this.Interaction.DrillDownPageKey);
        if (page == null)
            return;

        var constants = this.GetConstants();
        // Each drill-down parameter expression is parsed with the hovered Series, Target and Value
        // as constants; constants is null when the helper holds no mouse-over data.
        var prms = this.Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, this.Element, false, constants))).ToList();
        var component = this.Element as StiComponent;
        // The new tab is titled with the component's alias, or with its name when the alias is
        // blank.
        var newPageName = string.IsNullOrWhiteSpace(component.Alias)
            ? component.Name
            : component.Alias;
        this.NewTab(page, newPageName, prms);
    }

    private void OnClick_OpenHyperlink()
    {
        try
        {
            var hyperlink = this.GetHyperlink();
            if (string.IsNullOrWhiteSpace(hyperlink))
                return;

            // A global hyperlink handler gets the first chance; the link is started as a process
            // only when that call returns false.
            if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, hyperlink))
                StiProcess.Start(hyperlink);
        }
        catch (Exception ex)
        {
            // Any failure, whether from evaluation or from starting the process, is shown in a
            // message box owned by the form instead of propagating from the click.
            StiMessageBox.Show(this.FindForm(), ex.Message, Loc.Get("FormViewer", "title"));
        }
    }

    /// <summary>
    /// Draws an atom.
    /// </summary>
    public override void PaintAtom(Graphics g)
    {
        // Nothing is drawn without an atom, when the painter reports no result, or when the data
        // is empty.
        if (this.Atom == null)
            return;

        if (new StiElementGdiPainter().IsNoResult(this.Atom.Element, this.Atom.DataTable))
            return;

        if (new StiElementGdiPainter().IsEmptyData(this.Atom.Element, this.Atom.DataTable))
            return;

        // The atom is stretched to the whole client area before each paint, so size changes made
        // since the last refresh are honoured.
        this.Atom.Location = new RectangleD(0, 0, this.Width, this.Height);
        this.Atom.Paint(g);
    }

    /// <summary>
    /// Refreshes an element atom.
    /// </summary>
    public override void RefreshChild(StiDataTable dataTable)
    {
        // The cast yields null if the factory returns another atom type, and PaintAtom then treats
        // that as no atom.
        this.Atom = StiElementAtom.Get(new RectangleD(0, 0, this.Width, this.Height), this.Element, dataTable, null, false) as StiIndicatorAtom;
    }

    /// <summary>
    /// Recalculates size of control after calculation in rect.
    /// </summary>
    /// <param name="rect"></param>
    public void RecalculateSize(Rectangle rect)
    {
        if (this.Atom == null)
            return;

        // The control is resized to the atom's content rectangle within rect, dropping fractions;
        // for example, a content width of 120.7 gives a Width of 120.
        var result = this.IndicatorAtom.GetContentRectangle(RectangleD.CreateFromRectangle(rect));
        this.Width = (int)result.Width;
        this.Height = (int)result.Height;
    }

    protected Dictionary<string, object> GetConstants()
    {
        // Constants exist only while the helper has mouse-over data; the three keys name the
        // values that tooltip, hyperlink and drill-down expressions can use.
        var data = StiIndicatorElementMouseOverHelper.GetMouseOverData(this.IndicatorElement);
        if (data == null)
            return null;

        return new Dictionary<string, object>
        {
            { "Series", data.Series },
            { "Target", data.Target },
            { "Value", data.Value }
        };
    }

    private string GetHyperlink()
    {
        // Null when there is no interaction, the hyperlink expression is blank, or there is no
        // mouse-over data; otherwise the expression is parsed with the hovered values.
        if (string.IsNullOrWhiteSpace(this.Interaction?.Hyperlink))
            return null;

        var constants = this.GetConstants();
        if (constants == null)
            return null;

        return StiReportParser.Parse(this.Interaction.Hyperlink, this.Element, false, constants);
    }

    private string GetToolTip()
    {
        // Follows the same rules as GetHyperlink, applied to the tooltip expression.
        if (string.IsNullOrWhiteSpace(this.Interaction?.ToolTip))
            return null;

        var constants = this.GetConstants();
        if (constants == null)
            return null;

        return StiReportParser.Parse(this.Interaction.ToolTip, this.Element, false, constants);
    }

    protected override void Dispose(bool disposing)
    {
        // Tooltips are disposed only on an explicit dispose, not from a finalizer.
        if (disposing)
        {
            this.toolTipHyperlink?.Dispose();
            this.toolTipHtml?.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion
}
