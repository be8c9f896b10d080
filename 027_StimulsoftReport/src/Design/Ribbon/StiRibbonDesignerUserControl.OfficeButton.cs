/*
 * Sets up the ribbon's office start button for the current UI scale, choosing vertical image
 * padding by scale factor and fixing the image width to the renderer's default start-button image.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar.Rendering;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
    {
        private void InitScaledOfficeButton()
        {
            this.OfficeStartButton.Office2007StartButton = false;
            this.OfficeStartButton.ImagePaddingHorizontal = this.GetOfficeStartPadding();

            // A factor of exactly 1 gets I8 and exactly 2 gets I4 plus one; any other factor below
            // 2 (such as 1.5) gets I5, and any above 2 gets I4.
            if (StiScaleUI.Factor == 1)
                this.OfficeStartButton.ImagePaddingVertical = StiScaleUI.I8;

            else if (StiScaleUI.Factor < 2)
                this.OfficeStartButton.ImagePaddingVertical = StiScaleUI.I5;

            else if (StiScaleUI.Factor == 2)
                this.OfficeStartButton.ImagePaddingVertical = StiScaleUI.I4 + 1;
            
            else
                this.OfficeStartButton.ImagePaddingVertical = StiScaleUI.I4;

            this.OfficeStartButton.Image = null;

            var image = (GlobalManager.Renderer as Office2007Renderer).ColorTable.RibbonControl.StartButtonDefault;

            // The width is taken from the renderer's default start-button image.
            this.OfficeStartButton.ImageFixedSize = new Size(image.Width, 0);
            this.OfficeStartButton.LockImageState = true;
        }
    }
}
