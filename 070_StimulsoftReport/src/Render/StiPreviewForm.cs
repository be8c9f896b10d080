/*
 * Subclasses the viewer form without adding behavior; the parameterless constructor passes a null
 * report to the base.
 */
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Render
{
    public class StiPreviewForm : StiViewerForm
    {
        #region Methods.Obsolete
        public StiPreviewForm()
            : this(null)
        {
        }

        public StiPreviewForm(StiReport report)
            : base(report)
        {
        }
        #endregion
    }
}
