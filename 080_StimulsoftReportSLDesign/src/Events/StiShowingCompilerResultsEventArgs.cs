/*
 * Declares the handler signature for events that carry StiShowingCompilerResultsArgs data.
 */
namespace Stimulsoft.Report.SLDesign.Events
{
    public delegate void StiShowingCompilerResultsHandler(object sender, StiShowingCompilerResultsArgs e);
}
