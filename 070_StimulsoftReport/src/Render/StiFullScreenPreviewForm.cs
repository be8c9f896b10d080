/*
 * Subclasses the full-screen viewer form without adding behavior; the parameterless constructor
 * passes a null report to the base constructor.
 */
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Render
{
    public class StiFullScreenPreviewForm : StiFullScreenViewerForm
    {
        #region Methods.Obsolete
        public StiFullScreenPreviewForm()
            : this(null)
        {
        }

        public StiFullScreenPreviewForm(StiReport report)
            : base(report)
        {
        }
        #endregion
    }
}
