/*
 * Preview control, hidden from the toolbox, that only forwards an optional report to
 * StiViewerControl; the parameterless constructor passes null.
 */
#region Using directives

using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Resources;

using Stimulsoft.Base;
using Stimulsoft.Report.Viewer;

#endregion

namespace Stimulsoft.Report.Render
{
	/// <summary>
	/// Represents a control for reports preview.
	/// </summary>
	[ToolboxBitmap(typeof(StiViewerControl), "Toolbox.StiViewerControl.png")]
	[ToolboxItem(false)]
    [Guid("4493AF49-D474-4dc0-9CFF-5E993B375108")]
    public class StiPreviewControl : StiViewerControl
    {
        public StiPreviewControl() : this(null)
        {
        }

        /// <summary>
        /// All viewing behavior comes from the base class, and this constructor adds no state.
        /// </summary>
        public StiPreviewControl(StiReport report) : base(report)
        {
        }
    }
}
