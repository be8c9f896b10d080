/*
 * Declares the handler signature for component click events, which receive
 * StiClickComponentEventArgs.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    public delegate void StiClickComponentEventHandler(object sender, StiClickComponentEventArgs e);
}
