/*
 * Preview scroll viewer variant that loads the Default theme instead of Win11 and reports its own
 * V2 identity.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiPreviewScrollViewerV2 : StiPreviewScrollViewer
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiPreviewScrollViewerV2;
        }

        /// <summary>
        /// Read by the base constructor, so it replaces the Win11 theme at construction.
        /// </summary>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Default;
            }
        }
    }
}
