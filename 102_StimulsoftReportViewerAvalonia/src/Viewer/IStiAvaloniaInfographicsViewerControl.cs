using Avalonia;
using Avalonia.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// What the viewer offers the visuals of charts, maps and gauges: the view they stand in, tool
    /// tips and hyperlinks shown at a point of it (each show paired with its remove), hyperlinks and
    /// drill-down.
    /// </summary>
    public interface IStiAvaloniaInfographicsViewerControl
    {
        Canvas View { get; }

        void ShowToolTip(string str, Point point);

        void ShowHyperlink(string str, Point point);

        void RemoveToolTip();

        void RemoveHyperlink();

        bool ProcessHyperlinkString(string hyperlink);

        void ProcessDrillDown(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction);
    }
}
