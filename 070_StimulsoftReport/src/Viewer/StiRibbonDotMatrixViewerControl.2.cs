/*
 * Subclasses StiDotMatrixViewerControl with a constructor that only calls the base one.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    public class StiRibbonDotMatrixViewerControl : StiDotMatrixViewerControl
    {
        public StiRibbonDotMatrixViewerControl()
            : base()
        {
        }
    }
}
