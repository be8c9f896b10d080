/*
 * Preview form that adds nothing to StiViewerForm beyond constructors; the parameterless one
 * passes a null report to the base.
 */
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Render
{
    /// <summary>Reportsstandardansichtsformular.</summary>
    public class StiPreviewForm : StiViewerForm
    {
        public StiPreviewForm() : this(null)
        {
        }

        public StiPreviewForm(StiReport report) : base(report)
        {
        }
    }
}
