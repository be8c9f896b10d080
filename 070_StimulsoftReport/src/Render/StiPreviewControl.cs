/*
 * Subclasses the viewer control without adding behavior, reusing the base control's toolbox
 * bitmap, fixing a COM GUID and keeping itself out of the toolbox.
 */
using Stimulsoft.Report.Viewer;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Stimulsoft.Report.Render
{
    [ToolboxBitmap(typeof(StiViewerControl), "Toolbox.StiViewerControl.png")]
    [Guid("4493AF49-D474-4dc0-9CFF-5E993B375108")]
    [ToolboxItem(false)]
    public class StiPreviewControl : StiViewerControl
    {
        #region Methods.Obsolete
        /// <summary>
        /// A null report is passed on to the base constructor.
        /// </summary>
        public StiPreviewControl()
            : this(null)
        {
        }

        public StiPreviewControl(StiReport report)
            : base(report)
        {
        }
        #endregion
    }
}
