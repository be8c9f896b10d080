/*
 * Full-screen preview form that adds only constructors over StiFullScreenViewerForm, passing an
 * optional report through.
 */
#region Using directives

using Stimulsoft.Report.Viewer;

#endregion

namespace Stimulsoft.Report.Render
{
    public class StiFullScreenPreviewForm : StiFullScreenViewerForm
    {
        public StiFullScreenPreviewForm() : this(null)
        {
        }

        public StiFullScreenPreviewForm(StiReport report) : base(report)
        {
        }
    }
}
