/*
 * Styling of one table section: its background color, text color and font.
 */
using System.Drawing;

namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTableSection
	{
        #region Properties
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }
        #endregion
    }
}
