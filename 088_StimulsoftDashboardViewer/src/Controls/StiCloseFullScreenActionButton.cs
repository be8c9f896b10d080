/*
 * Defines two action buttons with identical setup and only their type differing. Each shows the
 * CloseFullScreen image on the left and a localized "Close" caption on the right, with a localized
 * FormViewer tooltip.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiCloseFullScreenActionButton : StiActionButton
    {
        public override void RefreshImageOrIcon()
        {
            // Loads the same image as StiCloseViewerFullScreenActionButton below.
            this.SetImageOrIcon(StiDashboardViewerImages.Actions.CloseFullScreen);
        }

        public StiCloseFullScreenActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            // Image and caption are placed at opposite ends of the button.
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TextAlign = ContentAlignment.MiddleRight;
            this.Text = Loc.Get("Buttons", "Close");
            this.ToolTip = Loc.Get("FormViewer", "Close");
        }
    }

    [ToolboxItem(false)]
    public class StiCloseViewerFullScreenActionButton : StiActionButton
    {
        public override void RefreshImageOrIcon()
        {
            this.SetImageOrIcon(StiDashboardViewerImages.Actions.CloseFullScreen);
        }

        public StiCloseViewerFullScreenActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TextAlign = ContentAlignment.MiddleRight;
            this.Text = Loc.Get("Buttons", "Close");
            this.ToolTip = Loc.Get("FormViewer", "Close");
        }
    }
}
