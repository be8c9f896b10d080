/*
 * Declares the viewer hooks for interactive infographics: showing and removing tooltips and
 * hyperlinks, processing hyperlinks, and drill-down. The drill-down call receives the component,
 * its interaction and the chart series interaction data. Both hyperlink methods return a bool
 * result.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Viewer;

public interface IStiInfographicsViewerControl
{
    void ShowToolTip(string str);

    void ShowHyperlink(string str);

    void RemoveToolTip();

    void RemoveHyperlink();

    bool InvokeHyperlinkProcessing(object sender, string hyperlink);

    bool ProcessHyperlinkString(string hyperlink);

    void ProcessDrillDown(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction);
}
