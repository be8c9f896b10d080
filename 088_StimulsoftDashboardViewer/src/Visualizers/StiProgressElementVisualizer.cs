/*
 * Wraps a dashboard element in a new StiProgressElementContainer. Every Render call builds a fresh
 * container from the element as given, with no caching and no type check.
 */
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Elements.Progress;
using Stimulsoft.Report.Dashboard;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiProgressElementVisualizer : StiAtomElementVisualizer
    {
        public override Control Render(IStiElement element)
        {
            return new StiProgressElementContainer(element);
        }
    }
}
